// Stand-in for the maker's native helpers: the data-log reader (DataLog_*, plain managed code) and a text "crash dump".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Console.Shared
{
    public static class ConsoleNativeUtil
    {
        public enum MINIDUMP_TYPE { MiniDumpNormal = 0 }

        // On an unhandled exception its text goes to <exe>.crash.txt beside the executable.
        public static void MiniDumper2_Init(string sExePath, bool bShowDialog, MINIDUMP_TYPE type)
        {
            string sDump = Path.ChangeExtension(sExePath, ".crash.txt");
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                try { File.WriteAllText(sDump, DateTime.Now.ToString("s") + Environment.NewLine + e.ExceptionObject); }
                catch (Exception) { }
            };
        }

        #region Data-log files
        class DataLog
        {
            public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
            public List<string[]> HeaderRows = new List<string[]>();
            public List<string[]> Rows = new List<string[]>();
            public int Cols, Col = -1, Row = -1;
        }

        static readonly Dictionary<IntPtr, DataLog> _dictLogs = new Dictionary<IntPtr, DataLog>();
        static long _lastHandle;

        static DataLog Get(IntPtr h)
        {
            lock (_dictLogs)
            {
                DataLog d;
                return _dictLogs.TryGetValue(h, out d) ? d : null;
            }
        }

        static int Put(StringBuilder sb, int iCap, string s)
        {
            s = s ?? "";
            sb.Clear().Append(s.Length > iCap - 1 ? s.Substring(0, Math.Max(0, iCap - 1)) : s);
            return 0;
        }

        static string Cell(string[] row, int c)
        {
            return c >= 0 && c < row.Length ? row[c] : "";
        }

        public static IntPtr DataLog_Load(string sPath, bool bReadOnly, string sArg1, string sArg2)
        {
            var d = new DataLog();
            try
            {
                foreach (string sLine in File.ReadLines(sPath))
                {
                    if (sLine.IndexOf('\t') < 0)
                    {
                        if (d.Rows.Count + d.HeaderRows.Count > 0 || sLine.Trim().Length == 0) continue;
                        int i = sLine.IndexOf('=');
                        d.Headers.Add(i < 0 ? new KeyValuePair<string, string>(sLine, "")
                            : new KeyValuePair<string, string>(sLine.Substring(0, i), sLine.Substring(i + 1)));
                        continue;
                    }
                    string[] row = sLine.Split('\t');
                    d.Cols = Math.Max(d.Cols, row.Length);
                    (Cell(row, 4) == "DATA" ? d.Rows : d.HeaderRows).Add(row);
                }
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
            lock (_dictLogs)
            {
                IntPtr h = new IntPtr(++_lastHandle);
                _dictLogs[h] = d;
                return h;
            }
        }

        public static int DataLog_GetInfo(IntPtr h, ref int nRows, ref int nCols)
        {
            DataLog d = Get(h);
            if (d == null) return -1;
            nRows = d.Rows.Count;
            nCols = d.Cols;
            return 0;
        }

        public static int DataLog_GetHeader(IntPtr h, int i, StringBuilder sbKey, int iKeyCap, StringBuilder sbValue, int iValueCap)
        {
            DataLog d = Get(h);
            if (d == null || i < 0 || i >= d.Headers.Count) return -1;
            Put(sbKey, iKeyCap, d.Headers[i].Key);
            return Put(sbValue, iValueCap, d.Headers[i].Value);
        }

        public static int DataLog_GetColumn(IntPtr h, int c, StringBuilder sb, int iCap)
        {
            DataLog d = Get(h);
            if (d == null || c < 0 || c >= d.Cols) return -1;
            return Put(sb, iCap, string.Join("\n", d.HeaderRows.Select(r => Cell(r, c))));
        }

        public static int DataLog_ColumnOpen(IntPtr h, int c)
        {
            DataLog d = Get(h);
            if (d == null || c < 0 || c >= d.Cols) return -1;
            d.Col = c;
            d.Row = -1;
            return 0;
        }

        // Skips iSkip data rows, then reads the next row's value; non-zero after the last row.
        public static int DataLog_ColumnReadNextValue(IntPtr h, StringBuilder sb, int iCap, int iSkip)
        {
            DataLog d = Get(h);
            if (d == null || d.Col < 0) return -1;
            d.Row = (int)Math.Min((long)d.Row + Math.Max(iSkip, 0) + 1, d.Rows.Count);
            if (d.Row >= d.Rows.Count) return 1;
            return Put(sb, iCap, Cell(d.Rows[d.Row], d.Col));
        }

        public static int DataLog_ColumnRowGetValue(IntPtr h, int c, StringBuilder sb, int iCap)
        {
            DataLog d = Get(h);
            if (d == null || d.Row < 0 || d.Row >= d.Rows.Count) return -1;
            return Put(sb, iCap, Cell(d.Rows[d.Row], c));
        }

        public static int DataLog_ColumnClose(IntPtr h)
        {
            DataLog d = Get(h);
            if (d == null) return -1;
            d.Col = d.Row = -1;
            return 0;
        }

        public static int DataLog_Unload(IntPtr h)
        {
            lock (_dictLogs) return _dictLogs.Remove(h) ? 0 : -1;
        }

        static readonly string[] _aTimeFormats = Enumerable.Range(0, 8)
            .Select(n => "yyyy/MM/dd HH:mm:ss" + (n == 0 ? "" : "." + new string('f', n))).ToArray();

        // Local time "yyyy/MM/dd HH:mm:ss[.f-fffffff]" to whole seconds since 1970 UTC and the fraction in 100 us units.
        public static bool DataLog_TimeStampFromString(string s, ref uint uSeconds, ref uint uX100us)
        {
            DateTime dt;
            if (!DateTime.TryParseExact(s, _aTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out dt))
                return false;
            long lTicks = (dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
            if (lTicks < 0 || lTicks / TimeSpan.TicksPerSecond > uint.MaxValue) return false;
            uSeconds = (uint)(lTicks / TimeSpan.TicksPerSecond);
            uX100us = (uint)(lTicks % TimeSpan.TicksPerSecond / 1000);
            return true;
        }
        #endregion
    }
}
