// Stand-in for the maker's runtime database client (variables are NAME=value lines of the text file that config's SysFile names) and app helper.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Console.Shared
{
    public static class RDB_Const
    {
        public const int RDB_OK = 0;
        public const int RDB_ERROR = -1;
    }

    public static class RDB
    {
        static readonly object _lock = new object();
        static readonly List<string> _listNames = new List<string>();
        static string _sFile;

        static string FilePath(string sPath)
        {
            sPath = (sPath ?? "").Replace('\\', '/');
            return sPath.Length == 0 ? "" : Path.Combine(INI.ConfigDir, sPath);
        }

        static string Lookup(string sName)
        {
            if (_sFile == null || !File.Exists(_sFile)) return null;
            foreach (string sLine in File.ReadAllLines(_sFile))
            {
                int i = sLine.IndexOf('=');
                if (i > 0 && string.Equals(sLine.Substring(0, i).Trim(), sName, StringComparison.OrdinalIgnoreCase))
                    return sLine.Substring(i + 1).Trim();
            }
            return null;
        }

        static int Handle(string sName)
        {
            if (Lookup(sName) == null) return -1;
            int i = _listNames.IndexOf(sName);
            if (i < 0) { _listNames.Add(sName); i = _listNames.Count - 1; }
            return i;
        }

        public static int RDBConnect(string sNode)
        {
            lock (_lock)
            {
                _sFile = FilePath(INI.Read("SysFile", ""));
                return File.Exists(_sFile) ? RDB_Const.RDB_OK : RDB_Const.RDB_ERROR;
            }
        }

        public static int RDBInitialize(string sPath)
        {
            lock (_lock)
            {
                _sFile = FilePath(sPath);
                return Handle("CRS_CONTROL");
            }
        }

        public static int RDBGetHandle(string sName, string sType, ref short sOutLen, ref int iHandle)
        {
            lock (_lock)
            {
                int i = Handle(sName);
                if (i < 0) return RDB_Const.RDB_ERROR;
                iHandle = i;
                sOutLen = (short)RDBGetMaxStrLength();
                return RDB_Const.RDB_OK;
            }
        }

        public static int RDBReadDouble(int iHandle, ref double dValue)
        {
            lock (_lock)
            {
                string v = (iHandle >= 0 && iHandle < _listNames.Count) ? Lookup(_listNames[iHandle]) : null;
                double d;
                if (v == null || !double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return RDB_Const.RDB_ERROR;
                dValue = d;
                return RDB_Const.RDB_OK;
            }
        }

        public static int RDBClose(int iHandle)
        {
            return RDB_Const.RDB_OK;
        }

        public static int RDBDisconnect()
        {
            lock (_lock) _sFile = null;
            return RDB_Const.RDB_OK;
        }

        public static int RDBGetMaxStrLength()
        {
            return 1023;
        }
    }

    // Stand-in for the maker's app helper: the config's GUILanguage, when set, becomes the UI culture.
    public static class ConsoleAppHelper
    {
        public static void SetGUILanguage()
        {
            string s = INI.Read("GUILanguage", "");
            if (!string.IsNullOrEmpty(s))
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(s);
        }
    }
}
