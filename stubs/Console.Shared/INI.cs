// Stand-in for the maker's INI config reader: NAME=value lines of config.ini beside the executable, $NAME expansion.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Console.Shared
{
    public static class INI
    {
        internal static string ConfigDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        // A file other than "" is taken from the config's folder (backslashes are separators, a leading one dropped).
        static string FilePath(string sFile)
        {
            if (string.IsNullOrEmpty(sFile)) return Path.Combine(ConfigDir, "config.ini");
            return Path.Combine(ConfigDir, sFile.Replace('\\', '/').TrimStart('/'));
        }

        static Dictionary<string, string> Load(string sFile)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string sPath = FilePath(sFile);
            if (!File.Exists(sPath)) return d;
            foreach (string sLine in File.ReadAllLines(sPath))
            {
                string s = sLine.Trim();
                int i = s.IndexOf('=');
                if (s.StartsWith(";") || s.StartsWith("[") || i <= 0) continue;
                d[s.Substring(0, i).Trim()] = s.Substring(i + 1).Trim();
            }
            return d;
        }

        // $NAME becomes NAME's value in config.ini (itself expanded; a relative path is taken from the config's folder).
        static string Expand(string s, Dictionary<string, string> d, int iDepth)
        {
            return Regex.Replace(s, @"\$(\w+)", m =>
            {
                string v;
                if (iDepth > 8 || !d.TryGetValue(m.Groups[1].Value, out v)) return m.Value;
                v = Expand(v, d, iDepth + 1).Replace('\\', '/');
                return Path.IsPathRooted(v) ? v : Path.GetFullPath(Path.Combine(ConfigDir, v));
            });
        }

        public static string Read(string sKey, string sDefault, string sFile = "")
        {
            var dMain = Load("");
            var d = string.IsNullOrEmpty(sFile) ? dMain : Load(sFile);
            string v;
            if (sKey == null || !d.TryGetValue(sKey, out v)) v = sDefault;
            return v == null ? null : Expand(v, dMain, 0).Replace('\\', '/');
        }

        public static bool ReadBOOL(string sKey, bool bDefault, string sFile = "")
        {
            string v = Read(sKey, null, sFile);
            bool b;
            int i;
            if (bool.TryParse(v, out b)) return b;
            if (int.TryParse(v, out i)) return i != 0;
            return bDefault;
        }

        public static int INIRead(string sSection, string sKey, string sDefault, StringBuilder sb, int iSize)
        {
            string v = Read(sKey, sDefault) ?? "";
            if (v.Length > iSize - 1) v = v.Substring(0, Math.Max(0, iSize - 1));
            sb.Clear().Append(v);
            return v.Length;
        }

        public static string GetSystemType(string sFile = "")
        {
            return Read("SystemType", "", sFile);
        }

        public static bool IsSystemDistributed(string sSystemType)
        {
            return string.Equals(sSystemType, "Distributed", StringComparison.OrdinalIgnoreCase);
        }
    }
}
