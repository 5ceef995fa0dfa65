/*
 * Starts the browser with invariant culture, a minidump handler and visual styles, then obtains a
 * handle to the CRS_CONTROL variable, either through a live RDB connection or, failing that, by
 * initializing RDB from the system file named in the INI settings. The handle is kept in a shared
 * static field that the main form later reads to tell whether recording is active. The main form
 * runs only if its Init succeeds; otherwise the handle is closed here. RDBDisconnect is called
 * only when the initial connect succeeded.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Console.Shared;

namespace DataLogBrowser
{
    static class Program
    {
        /// <summary>
        /// Value -1 means no handle was obtained, and frmMain skips the recording check in that
        /// case.
        /// </summary>
        public static int s_iCRSControlHandle = -1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Make sure that the application thread use InvariantCulture instead of the computer culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            ConsoleNativeUtil.MiniDumper2_Init(Application.ExecutablePath, false,
                ConsoleNativeUtil.MINIDUMP_TYPE.MiniDumpNormal);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ConsoleAppHelper.SetGUILanguage();

            // The connect result decides both how the handle is obtained and whether RDBDisconnect
            // runs at exit.
            bool bIsRDBConnect = (RDB.RDBConnect(".") == RDB_Const.RDB_OK);

            if(bIsRDBConnect == true)
            {
                short sOutLen = -1;
                RDB.RDBGetHandle("CRS_CONTROL", "dE", ref sOutLen, ref s_iCRSControlHandle);
            }
            else
            {
                // Fallback when no RDB connection is available.
                InitRDBVar();
            }

            using (frmMain frmMain = new frmMain())
            {
                // Init returns false when another instance already owns the mailslot or when the
                // settings file fails to load.
                if(frmMain.Init() == true)
                {
                    Application.Run(frmMain);
                }
                else
                {
                    // Close control handle;
                    if (s_iCRSControlHandle != -1)
                    {
                        RDB.RDBClose(s_iCRSControlHandle);
                    }
                }
            }

            if(bIsRDBConnect == true)
                RDB.RDBDisconnect();

        }

        static void InitRDBVar()
        {
            string sSystemPath = INI.Read("SysFile", string.Empty);
            if (!string.IsNullOrEmpty(sSystemPath))
            {
                // If SysFile is empty the handle stays at -1.
                s_iCRSControlHandle = RDB.RDBInitialize(sSystemPath);
            }
        }
    }
}
