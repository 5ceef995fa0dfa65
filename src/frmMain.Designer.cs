namespace DataLogBrowser
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.menuFile = new DevExpress.XtraBars.BarSubItem();
            this.menuExport = new DevExpress.XtraBars.BarButtonItem();
            this.menuExit = new DevExpress.XtraBars.BarButtonItem();
            this.menuTools = new DevExpress.XtraBars.BarSubItem();
            this.menuSettings = new DevExpress.XtraBars.BarButtonItem();
            this.menuHelp = new DevExpress.XtraBars.BarSubItem();
            this.menuHelpAbout = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.statusCurrentFileName = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.statusCurrentFileDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.statusCurrentFileSize = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.statusCurrentFileRows = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem7 = new DevExpress.XtraBars.BarStaticItem();
            this.statusCurrentFileCols = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barHeaderItem1 = new DevExpress.XtraBars.BarHeaderItem();
            this.barHeaderItem2 = new DevExpress.XtraBars.BarHeaderItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barHeaderItem4 = new DevExpress.XtraBars.BarHeaderItem();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.menuGenerateBlackboxDAT = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.menuFile,
            this.menuExit,
            this.menuSettings,
            this.menuTools,
            this.barSubItem1,
            this.barHeaderItem1,
            this.barHeaderItem2,
            this.statusCurrentFileName,
            this.menuHelp,
            this.menuHelpAbout,
            this.barStaticItem1,
            this.statusCurrentFileDate,
            this.statusCurrentFileSize,
            this.barHeaderItem4,
            this.barStaticItem2,
            this.barStaticItem3,
            this.barStaticItem4,
            this.barStaticItem5,
            this.statusCurrentFileRows,
            this.barStaticItem7,
            this.statusCurrentFileCols,
            this.menuExport,
            this.menuGenerateBlackboxDAT});
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 31;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuTools),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuHelp)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // menuFile
            // 
            resources.ApplyResources(this.menuFile, "menuFile");
            this.menuFile.Id = 3;
            this.menuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuGenerateBlackboxDAT),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuExit)});
            this.menuFile.Name = "menuFile";
            this.menuFile.Popup += new System.EventHandler(this.menuFile_Popup);
            // 
            // menuExport
            // 
            resources.ApplyResources(this.menuExport, "menuExport");
            this.menuExport.Id = 29;
            this.menuExport.Name = "menuExport";
            this.menuExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuExport_ItemClick);
            // 
            // menuExit
            // 
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Id = 4;
            this.menuExit.Name = "menuExit";
            this.menuExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuExit_ItemClick);
            // 
            // menuTools
            // 
            resources.ApplyResources(this.menuTools, "menuTools");
            this.menuTools.Id = 8;
            this.menuTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuSettings)});
            this.menuTools.Name = "menuTools";
            // 
            // menuSettings
            // 
            resources.ApplyResources(this.menuSettings, "menuSettings");
            this.menuSettings.Id = 7;
            this.menuSettings.Name = "menuSettings";
            this.menuSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuSettings_ItemClick);
            // 
            // menuHelp
            // 
            resources.ApplyResources(this.menuHelp, "menuHelp");
            this.menuHelp.Id = 14;
            this.menuHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuHelpAbout)});
            this.menuHelp.Name = "menuHelp";
            // 
            // menuHelpAbout
            // 
            resources.ApplyResources(this.menuHelpAbout, "menuHelpAbout");
            this.menuHelpAbout.Id = 15;
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuHelpAbout_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusCurrentFileName),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusCurrentFileDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusCurrentFileSize),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusCurrentFileRows),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem7),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusCurrentFileCols)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 22;
            this.barStaticItem2.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItem2.ItemAppearance.Normal.Font")));
            this.barStaticItem2.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // statusCurrentFileName
            // 
            resources.ApplyResources(this.statusCurrentFileName, "statusCurrentFileName");
            this.statusCurrentFileName.Id = 13;
            this.statusCurrentFileName.Name = "statusCurrentFileName";
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem3, "barStaticItem3");
            this.barStaticItem3.Id = 23;
            this.barStaticItem3.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItem3.ItemAppearance.Normal.Font")));
            this.barStaticItem3.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // statusCurrentFileDate
            // 
            this.statusCurrentFileDate.Id = 17;
            this.statusCurrentFileDate.Name = "statusCurrentFileDate";
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem4, "barStaticItem4");
            this.barStaticItem4.Id = 24;
            this.barStaticItem4.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItem4.ItemAppearance.Normal.Font")));
            this.barStaticItem4.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItem4.Name = "barStaticItem4";
            // 
            // statusCurrentFileSize
            // 
            resources.ApplyResources(this.statusCurrentFileSize, "statusCurrentFileSize");
            this.statusCurrentFileSize.Id = 18;
            this.statusCurrentFileSize.Name = "statusCurrentFileSize";
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem5, "barStaticItem5");
            this.barStaticItem5.Id = 25;
            this.barStaticItem5.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItem5.ItemAppearance.Normal.Font")));
            this.barStaticItem5.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItem5.Name = "barStaticItem5";
            // 
            // statusCurrentFileRows
            // 
            resources.ApplyResources(this.statusCurrentFileRows, "statusCurrentFileRows");
            this.statusCurrentFileRows.Id = 26;
            this.statusCurrentFileRows.Name = "statusCurrentFileRows";
            // 
            // barStaticItem7
            // 
            this.barStaticItem7.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem7, "barStaticItem7");
            this.barStaticItem7.Id = 27;
            this.barStaticItem7.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItem7.ItemAppearance.Normal.Font")));
            this.barStaticItem7.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItem7.Name = "barStaticItem7";
            // 
            // statusCurrentFileCols
            // 
            resources.ApplyResources(this.statusCurrentFileCols, "statusCurrentFileCols");
            this.statusCurrentFileCols.Id = 28;
            this.statusCurrentFileCols.Name = "statusCurrentFileCols";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 9;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barHeaderItem1
            // 
            resources.ApplyResources(this.barHeaderItem1, "barHeaderItem1");
            this.barHeaderItem1.Id = 10;
            this.barHeaderItem1.Name = "barHeaderItem1";
            // 
            // barHeaderItem2
            // 
            resources.ApplyResources(this.barHeaderItem2, "barHeaderItem2");
            this.barHeaderItem2.Id = 11;
            this.barHeaderItem2.Name = "barHeaderItem2";
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 16;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barHeaderItem4
            // 
            resources.ApplyResources(this.barHeaderItem4, "barHeaderItem4");
            this.barHeaderItem4.Id = 21;
            this.barHeaderItem4.Name = "barHeaderItem4";
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.AllowRibbonQATMenu = false;
            this.applicationMenu1.Name = "applicationMenu1";
            // 
            // menuGenerateBlackboxDAT
            // 
            resources.ApplyResources(this.menuGenerateBlackboxDAT, "menuGenerateBlackboxDAT");
            this.menuGenerateBlackboxDAT.Id = 30;
            this.menuGenerateBlackboxDAT.Name = "menuGenerateBlackboxDAT";
            this.menuGenerateBlackboxDAT.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuGenerateBlackboxDAT_ItemClick);
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmMain";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem menuSettings;
        private DevExpress.XtraBars.BarSubItem menuFile;
        private DevExpress.XtraBars.BarButtonItem menuExit;
        private DevExpress.XtraBars.BarSubItem menuTools;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem2;
        private DevExpress.XtraBars.BarStaticItem statusCurrentFileName;
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem1;
        private DevExpress.XtraBars.BarSubItem menuHelp;
        private DevExpress.XtraBars.BarButtonItem menuHelpAbout;
        private DevExpress.XtraBars.BarStaticItem statusCurrentFileDate;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem4;
        private DevExpress.XtraBars.BarStaticItem statusCurrentFileSize;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarStaticItem statusCurrentFileRows;
        private DevExpress.XtraBars.BarStaticItem barStaticItem7;
        private DevExpress.XtraBars.BarStaticItem statusCurrentFileCols;
        private DevExpress.XtraBars.BarButtonItem menuExport;
        private DevExpress.XtraBars.BarButtonItem menuGenerateBlackboxDAT;
    }
}
