using System;
using System.Windows.Forms;
using System.Globalization;
using Console.Shared;
using Console.Shared.Dialogs;
using Console.Shared.General;


namespace DataLogBrowser
{
    static class Program
    {
        public static int s_iCRSControlHandle = -1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Make sure that the application thread use InvariantCulture instead of the computer culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Unhandled UI thread exceptions are rethrown instead of showing the default dialog,
            // so the minidumper below can catch them.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            ConsoleNativeUtil.MiniDumper2_Init(System.Windows.Forms.Application.ExecutablePath, false,
                ConsoleNativeUtil.MINIDUMP_TYPE.MiniDumpNormal);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ConsoleAppHelper.SetGUILanguage();

            // Connects to the runtime database on the local node; a failed connection does not
            // stop the viewer, only the handle lookup and the disconnect are skipped.
            bool bIsRDBConnect = (RDB.RDBConnect(".") == RDB_Const.RDB_OK);

            if(bIsRDBConnect == true)
            {
                short sOutLen = -1;
                // On failure the handle keeps its initial value of -1, so later users must check
                // it before use.
                RDB.RDBGetHandle("CRS_CONTROL", "dE", ref sOutLen, ref s_iCRSControlHandle);
            }

            frmMain frmMain = new frmMain();
            if(frmMain.Init() == true)
            {
                Application.Run(frmMain);
            }

            // Runs after the main window closes, or when Init fails and no window is shown.
            if(bIsRDBConnect == true)
                RDB.RDBDisconnect();

        }
    }
}
