/*
 * Hosts a DatFileBrowserPanel in the main window and mirrors its current file details in the
 * status bar. Window bounds and panel settings are kept in an XML file beside the executable, and
 * a mailslot enforces a single instance. Init opens the mailslot, or asks the running instance to
 * show itself and fails. It then starts a worker thread that polls for messages and loads the
 * settings, which OnLoad applies to the window. Closing saves the settings, signals the stop event
 * and joins the worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using Console.Shared;

using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;



namespace DataLogBrowser
{
    public partial class frmMain : XtraForm
    {
        /// <summary>
        /// Only one instance can open this mailslot, so a second launch fails to open it and
        /// messages the first instead.
        /// </summary>
        internal static string MAILSLOT_NAME = @"\\.\mailslot\DataLogBrowser";


        private DatFileBrowserPanel _browser;
        private XtraForm formPropertyManager = null;

        /// <summary>
        /// Passed to the worker thread as its argument and set in OnFormClosing to end the
        /// ProcessMail loop.
        /// </summary>
        ManualResetEvent _eventMailStop = new ManualResetEvent(false);
        private string _ExportFolderLast = "";

        private MailslotHelper _Mailslot;
        private Thread _MailslotThread;
        /// <summary>
        /// Filled by LoadFromXml; a width of 0 means no saved bounds, so OnLoad keeps the default
        /// placement.
        /// </summary>
        System.Drawing.Rectangle _PositionLoad;
        bool _MaximizedLoad = false;

        public frmMain()
        {
            InitializeComponent();
            Icon = global::DataLogBrowser.Properties.Resources.Chart_5;
            _browser = new DatFileBrowserPanel();
            _browser.Dock = DockStyle.Fill;
            panel1.Controls.Add(_browser);

            _browser.PropertyChanged += new PropertyChangedEventHandler(_browser_PropertyChanged);

            _Mailslot = new MailslotHelper(frmMain.MAILSLOT_NAME, 1);
        }

        /// <summary>
        /// Keeps the status bar in step with the panel whenever its CurrentFileInfo changes.
        /// </summary>
        private void _browser_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentFileInfo")
            {
                // A null FileInfo means no file is shown, so every caption is reset instead of
                // filled.
                if (_browser.CurrentFileInfo.fi != null)
                {
                    statusCurrentFileName.Caption = _browser.CurrentFileInfo.fi.FullName;
                    statusCurrentFileDate.Caption = _browser.CurrentFileInfo.fi.LastWriteTime.ToString();
                    statusCurrentFileSize.Caption = _browser.CurrentFileInfo.fi.Length.ToString();

                    statusCurrentFileRows.Caption = _browser.CurrentFileInfo.nRows.ToString();
                    statusCurrentFileCols.Caption = _browser.CurrentFileInfo.nCols.ToString();
                }
                else
                {
                    statusCurrentFileName.Reset();
                    statusCurrentFileDate.Reset();
                    statusCurrentFileSize.Reset();

                    statusCurrentFileRows.Reset();
                    statusCurrentFileCols.Reset();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Bounds are applied here rather than in LoadFromXml because Init runs before the form
            // is shown.
            if (_PositionLoad.Width != 0)
            {
                SetDesktopBounds(_PositionLoad.X, _PositionLoad.Y, _PositionLoad.Width, _PositionLoad.Height);
            }
            if (_MaximizedLoad)
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Returns true when the file does not exist or loads fully, and false only when loading or
        /// applying it throws, after telling the user.
        /// </summary>
        private bool LoadFromXml(string sFilePath)
        {
            bool bRet = true;
            if (File.Exists(sFilePath))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(sFilePath);
                    Xml.RestoreFormBounds(doc.SelectSingleNode(@"/DataLogBrowser/Position"), ref _PositionLoad, ref _MaximizedLoad, true);

                    XmlNode node = doc.SelectSingleNode(@"/DataLogBrowser/DatFileBrowserPanel");
                    _browser.ReadWrite(true, node);
                }
                catch (Exception)
                {
                    MessageBox.Show(String.Format("Failed to load settings from {0}", sFilePath));
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Writes a DataLogBrowser root with Position and DatFileBrowserPanel children, the same
        /// paths LoadFromXml reads back.
        /// </summary>
        private bool SaveToXml(string sFilePath)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement nodeRoot = doc.CreateElement("DataLogBrowser");
            doc.AppendChild(nodeRoot);

            XmlNode nodePosition = Xml.SaveFormBounds(this, doc);
            nodeRoot.AppendChild(nodePosition);

            XmlElement nodeBrowser = doc.CreateElement("DatFileBrowserPanel");
            nodeRoot.AppendChild(nodeBrowser);
            try
            {
                _browser.ReadWrite(false, nodeBrowser);
                doc.Save(sFilePath);
            }
            catch (Exception)
            {
                MessageBox.Show(String.Format("Failed to save settings to {0}", sFilePath));
                return false;
            }
            return true;
        }

        string SettingsFilePath
        {
            // For example, a program at C:\x\DataLogBrowser.exe gets the path
            // C:\x\DataLogBrowser.xml.
            get { return Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, "xml"); }
        }


        /// <summary>
        /// Settings are saved before the worker stops, and Join waits for the worker. The worker
        /// uses BeginInvoke rather than Invoke, so it never blocks on this UI thread and Join can
        /// return.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            this.SaveToXml(this.SettingsFilePath);
            _eventMailStop.Set();
            _MailslotThread.Join();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Must run before Application.Run; the mailslot, the worker thread and the settings are
        /// set up in that order.
        /// </summary>
        public bool Init()
        {
            if (!_Mailslot.Open())
            {
                // If we failed to open the mailslot, probably another instance ofthe tool is already running.
                // Notify that instance to show itself (this is harmless if an instance of the tool is NOT running).
                _Mailslot.Send(_Mailslot.Name, "$SHOWTOOL;DatFileBrowserPanel");
                return false;
            }
            // Let the new instance know the current instance is running.
            _Mailslot.Send(@"\\.\mailslot\softpanel", String.Format("RUNNING@{0}", _Mailslot.Name));

            _MailslotThread = new Thread(new ParameterizedThreadStart(ProcessMail));
            _MailslotThread.Start(_eventMailStop);

            // The result of loading settings decides whether Program runs the form.
            return this.LoadFromXml(this.SettingsFilePath);
        }
        void ProcessMail(object oEventStop)
        {
            ManualResetEvent eventStop = (ManualResetEvent)oEventStop;
            // WaitOne(1) waits about one millisecond on each pass and returns true once the stop
            // event is set.
            while (!eventStop.WaitOne(1))
            {
                // Mail is left unread until both window handles exist, because BeginInvoke needs a
                // created handle.
                if (this.IsHandleCreated && _browser.IsHandleCreated)
                {
                    String sender = "";
                    String msg = "";
                    if (_Mailslot.Check(ref sender, ref msg))
                    {
                        if (msg.Equals("DIE", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // An InvalidOperationException, raised when the handle is already
                                // gone during closing, is ignored.
                                this.BeginInvoke(new Action(this.Close));
                            }
                            catch (InvalidOperationException)
                            {
                            }
                        }
                        else
                        if (msg.Equals("$SHOWTOOL;DatFileBrowserPanel", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                this.BeginInvoke(new Action(this.EnsureVisible));
                            }
                            catch (InvalidOperationException)
                            {
                            }
                        }
                        else
                        if (msg.StartsWith("$LoadFile", StringComparison.OrdinalIgnoreCase))
                        {
                            // Called directly on the worker thread, not marshalled to the UI
                            // thread.
                            _browser.OnMessage(msg);
                        }
                    }
                }
            }
        }

        void ShowProperties()
        {
            // A single properties window is reused, and a new one is built only after the previous
            // one has been closed and disposed.
            if (formPropertyManager == null || formPropertyManager.IsDisposed)
            {
                formPropertyManager = new XtraForm();

                formPropertyManager.LookAndFeel.UseDefaultLookAndFeel = false;
                formPropertyManager.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;

                formPropertyManager.Text = Console.Shared.Resources.PropertyManager;
                formPropertyManager.StartPosition = FormStartPosition.Manual;
                formPropertyManager.MaximizeBox = false;
                formPropertyManager.MinimizeBox = false;
                formPropertyManager.Owner = this;
                Point pt = this.DesktopLocation;
                pt.Offset(50, 50);
                // Opens 50 pixels right of and below this window, at 720 by 480.
                formPropertyManager.Bounds = new System.Drawing.Rectangle(pt, new System.Drawing.Size(720, 480));

                Console.Shared.PropertyManager mgr = new Console.Shared.PropertyManager(null);
                mgr.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                formPropertyManager.Controls.Add(mgr);
                mgr.Bounds = formPropertyManager.ClientRectangle;

                // The property grid edits the browser panel itself, so changes made there apply to
                // the live panel.
                mgr.ShowProperties(_browser, null);

            }
            formPropertyManager.Show();
        }

        private void menuExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Close();
        }

        private void menuSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowProperties();
        }

        void EnsureVisible()
        {
            this.Restore();
            this.Activate();
        }

        private void menuHelpAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PTLIBUtil.ShowAboutDialog(Assembly.GetExecutingAssembly().Location, this.Text);
        }

        private void menuExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The INI default folder is read only while no export folder has been remembered.
            if (string.IsNullOrEmpty(_ExportFolderLast))
            {
                _ExportFolderLast = INI.Read("DRHoldForReviewDir", @"$SUPPORTDIR\Data\HoldForReview", "");
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.InitialDirectory = _ExportFolderLast;
            sfd.DefaultExt = ".dat";
            sfd.Filter = global::DataLogBrowser.Properties.Resources.DAT_EXPORT_FILTER;
            sfd.SupportMultiDottedExtensions = true;
            sfd.OverwritePrompt = true;
            if (DialogResult.OK == sfd.ShowDialog())
            {
                // Writing the file is left to the panel.
                _browser.ExportDataFile(sfd.FileName);
            }
        }

        private void menuGenerateBlackboxDAT_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Conversion itself is done by the panel.
            if (_browser != null) _browser.OnBlackboxConvert();
        }

        /// <summary>
        /// Recomputes the state of the Blackbox item each time the File menu opens, so it reflects
        /// the current file and recording state.
        /// </summary>
        private void menuFile_Popup(object sender, EventArgs e)
        {
            bool bEnable = true;
            // On distributed systems bEnable stays true and the file checks are skipped.
            if (!INI.IsSystemDistributed(INI.GetSystemType(null))) //only enable it for non-distrubuted systems
            {
                FileInfo fi = new FileInfo(_browser.BlackBoxFilePathBinary);
                bEnable = fi.Exists && fi.Length > 0;
                if (bEnable)
                {
                    try
                    {
                        // A trial open for reading; any failure, such as the file being locked,
                        // disables the item.
                        File.Open(_browser.BlackBoxFilePathBinary, FileMode.Open, FileAccess.Read).Close();
                    }catch
                    {
                        bEnable = false;
                    }
                }
            }

            bool bIsRecording = false;
            if (-1 != Program.s_iCRSControlHandle)
            {
                double dIsRecording = 0;
                RDB.RDBReadDouble(Program.s_iCRSControlHandle, ref dIsRecording);
                // A value above 0.5 counts as recording, so 1.0 is recording and 0.0 is not.
                bIsRecording = dIsRecording > 0.5;
            }

            // The item is enabled only when the file checks pass and no recording is in progress.
            menuGenerateBlackboxDAT.Enabled = bEnable && !bIsRecording;
        }
    }
}
