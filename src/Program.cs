using System;
using System.Windows.Forms;

namespace DataLogBrowser
{
    static class Program
    {
        /// <summary>
        /// Set once at startup by InitRDBVar; -1 means no RDB connection, and readers must check
        /// for it before any RDB call.
        /// </summary>
        public static int s_iCRSControlHandle = -1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The control handle stays -1 when no SysFile entry is configured; later code checks
            // for -1 before using it.
            InitRDBVar();
            using (frmMain main = new frmMain())
            {
                // Init returns false when another instance already owns the mailslot or settings
                // fail to load; then the form is never run.
                if (main.Init())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Application.Run(main);
                }
                else
                {
                    // Close control handle;
                    if (s_iCRSControlHandle != -1)
                    {
                        // The handle is only closed here on the failed-start path; the normal run
                        // path does not close it in this method.
                        Console.Shared.RDB.RDBClose(s_iCRSControlHandle);
                    }
                }
            }
        }

        static void InitRDBVar()
        {
            string sSystemPath = Console.Shared.INI.Read("SysFile", string.Empty);
            if (!string.IsNullOrEmpty(sSystemPath))
            {
                s_iCRSControlHandle = Console.Shared.RDB.RDBInitialize(sSystemPath);
            }
        }
    }
}
