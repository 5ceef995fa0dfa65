/*
 * Browses a data-log directory, opens a selected log through the native ConsoleNativeUtil reader,
 * and shows the chosen parameters as chart series, virtual grid columns and an optional
 * synchronized video. Selecting a tree node runs OpenLogProgress, which opens the file on a worker
 * thread (converting .mf4 first), fills the header and parameter grids, and reselects the previous
 * parameters by name. Checking a parameter row goes through AddParam, which reads the column,
 * thins it to at most _nMaxPlotPoints rows and plots it on its own Y axis. A parameter is
 * identified by its row index in the parameter DataTable, kept in each series Tag and grid column
 * Tag, and by name in _mapParamToSettings, which carries color, visibility and axis merges across
 * reloads. The X axis is the timestamp by default; AssignParamX rebuilds all series against
 * another parameter and back, while cursors, grid row and video position follow each other through
 * UpdateCursorResult, the poll timer and the trackbar.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml;
using Console.Shared;
using System.Windows.Forms;
using System.IO;
using Arction.WinForms.Charting;
using Arction.WinForms.Charting.Axes;
using Arction.WinForms.Charting.SeriesXY;
using Arction.WinForms.Charting.LegendBoxes;
using Arction.WinForms.Charting.Markers;
using Arction.WinForms.Charting.Views.ViewXY;
using Arction.WinForms.Charting.Views.ViewLinear;
using Console;
using System.Data;
using DevExpress.Data;
using Arction.WinForms.Charting.SeriesXY.ErrorBars;
using Arction.WinForms.Charting.Annotations;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.Threading;

namespace DataLogBrowser
{
  [ConsolePanel]
  [DisplayNameLocalized(typeof(Properties.Resources), "DAT_FILE_BROWSER_PANEL")]
  [Image(typeof(Properties.Resources), "DatFileBrowser")]
  public class DatFileBrowserPanel : DevExpress.XtraEditors.XtraUserControl, IConsoleToolPanel, IXmlNodeSerialize
  {
    /// <summary>
    /// Tag payload for the generated Y-axis submenu items. Param is the param index of the series
    /// whose axis the target should join, or -1 to ask for a separate axis.
    /// popupMenuColumn_BeforePopup also uses this tag type to find and remove the previous set of
    /// generated items.
    /// </summary>
    private class YAxisInfo
    {
      private int _Param;
      public YAxisInfo(int iParam)
      {
        _Param = iParam;
      }

      public int Param
      {
        get
        {
          return _Param;
        }
      }
    }

    /// <summary>
    /// Carries a log path to OnLoadFile, either posted from OnMessage or passed directly from
    /// ReadWrite.
    /// </summary>
    private class LoadFileEventArgs : EventArgs
    {
      public string FilePath;
      public LoadFileEventArgs(string FilePathIn)
      {
        FilePath = FilePathIn;
      }
    }

    /// <summary>
    /// Player drawing into panelVideo's window; its position in seconds maps to the chart's time
    /// axis through m_dtVideoStart.
    /// </summary>
    CPlayer m_Player;
    /// <summary>
    /// UI-thread timer ticking every 100 ms so the trackbar and cursor follow the player while it
    /// plays.
    /// </summary>
    System.Windows.Forms.Timer m_Timer; 
    /// <summary>
    /// Time taken as video second zero. ReadStartTime sets it from the row where the trigger
    /// channel first exceeds 0.5, or from the first row when there is no such row.
    /// </summary>
    DateTime m_dtVideoStart;

    public event PropertyChangedEventHandler PropertyChanged;

    #region Public Properties
    
    /// <summary>
    /// Builds a new snapshot on each read from the last successfully selected file and the row and
    /// column counts that OpenLog read. treeViewDataDir_AfterSelect raises PropertyChanged for it
    /// after a successful load.
    /// </summary>
    public DataLogInfo CurrentFileInfo
    {
      get
      {
        DataLogInfo dli = new DataLogInfo();
        dli.fi = _fiCurrent;
        dli.nRows = m_nDataRows;
        dli.nCols = m_nDataCols;
        return dli;
      }
    } // CurrentFileInfo
    #endregion // Public Propertues
    #region Constants

    /// <summary>
    /// An .mf4 log is converted to a .tmp file next to it. CloseLog deletes any open file with this
    /// extension, so the extension marks a file as disposable.
    /// </summary>
    const string Mdf4FileExtension = ".mf4";
    const string ConvertedFileExtension = ".tmp";
    /// <summary>
    /// This file name is never added to the tree, and AfterSelect refuses to open it.
    /// </summary>
    const string LogSetupFileName = "logsetup.dat";
    /// <summary>
    /// Name of the time channel: the PARAMS value that sets m_iParamTimestamp, the fixed name given
    /// to native column 1, and the column skipped by name during export.
    /// </summary>
    const string TimestampChannelName = "Timestamp";
    const string BlackboxFileNameBinary = "block1";
    const string BlackboxFileNameDAT = "Blackbox.dat";

    /// <summary>
    /// Root of the tree and of both watchers, read once from the $DATADIR setting with any trailing
    /// backslash removed.
    /// </summary>
    string _DataDir;
    /// <summary>
    /// Kept so DatFileBrowserPanel_Disposed can unsubscribe. Each constructor loop pass replaces
    /// them, but delegates to the same method on the same instance compare equal, so one stored
    /// delegate removes the subscription from every watcher.
    /// </summary>
    System.IO.FileSystemEventHandler _fsEventCreated;
    System.IO.FileSystemEventHandler _fsEventDeleted;
    System.IO.RenamedEventHandler _fsEventRenamed;

    /// <summary>
    /// Maximum number of rows to draw on the chart.
    /// If the file contains more rows than this, rows
    /// are skipped evenly to stay within the target.
    /// </summary>
    const int _nMaxPlotPoints = 1000000;
    #endregion

    #region Private Data
    /// <summary>
    /// Native handle of the open log; IntPtr.Zero means no file is open. OpenLog writes it on the
    /// worker thread, and the UI thread reads it only after joining that thread.
    /// </summary>
    private IntPtr _hDatFile = IntPtr.Zero;
    /// <summary>
    /// Time-axis values of the thinned timestamp column. The first AddParam after a load fills it,
    /// and ClearData resets it. Its length sets the virtual grid row count, and every time series
    /// uses it as X, so each plotted column must be thinned the same way.
    /// </summary>
    private double[] _aTimestamps = null;
    /// <summary>
    /// Values of the X parameter when X is not time. That parameter has no series of its own;
    /// CreateSeriesXY and the grid read its values from here.
    /// </summary>
    private double[] _aValuesX = null;
    /// <summary>
    /// Next index into _listSeriesColors. It advances for every series created, even when saved
    /// settings supply the color.
    /// </summary>
    private int m_iNextColor = 0;
    private List<FileSystemWatcher> _DataDirWatchers = new List<FileSystemWatcher>();
    /// <summary>
    /// Row index of the Timestamp channel in the param DataTable, set by LoadParams; it stays -1
    /// until a file supplies such a row.
    /// </summary>
    private int m_iParamTimestamp = -1;
    private int m_nDataRows = 0;
    private int m_nDataCols = 0;

    /// <summary>
    /// Annotation listing each series value at the main cursor. It is created together with the
    /// cursor, and the field keeps the object after the cursor is turned off.
    /// </summary>
    private AnnotationXY cursorValueDisplay;
    private LineSeriesCursor cursor;
    private LineSeriesCursor cursorRef;
    /// <summary>
    /// Single delegate instance shared by both cursors, so either one can be detached with -=.
    /// </summary>
    private LineSeriesCursor.PositionChangedEventHandler _LineSeriesCursor_PositionChangedHandler;
    /// <summary>
    /// Shown while a worker thread opens or converts a file. Its Visible state also stops a second
    /// load or conversion from starting.
    /// </summary>
    private DevExpress.XtraEditors.ProgressWindow _progress;


    /// <summary>
    /// Palette cycled by GetNextSeriesSettings; it has 32 entries, the same number as _nMaxSeries.
    /// </summary>
    private Color[] _listSeriesColors = new Color[] {
      Color.Orange,
      Color.DodgerBlue,
      Color.Red,
      Color.Green,
      Color.Gray,
      Color.Yellow,
      Color.Teal,
      Color.Magenta,
      Color.Honeydew,
      Color.LightBlue,
      Color.PaleVioletRed,
      Color.LightGreen,
      Color.LightGray,
      Color.LightYellow,
      Color.LightSeaGreen,
      Color.LightPink,
      Color.OrangeRed,
      Color.CadetBlue,
      Color.Coral,
      Color.LightSeaGreen,
      Color.SlateGray,
      Color.PaleGoldenrod,
      Color.PaleTurquoise,
      Color.Orchid,
      Color.DarkOrange,
      Color.SlateBlue,
      Color.DarkRed,
      Color.DarkGreen,
      Color.DarkGray,
      Color.DarkGoldenrod,
      Color.DarkSeaGreen,
      Color.DarkMagenta,
    };

    /// <summary>
    /// Data-grid column under the last right-click on a header. Every column-menu handler acts on
    /// the param in this column's Tag.
    /// </summary>
    private int _colTarget = -1;
    /// <summary>
    /// Path actually opened: the selected file, or the converted .tmp file for an .mf4 source.
    /// Export reopens this path, and CloseLog checks its extension.
    /// </summary>
    private string _sDatFilePath = "";

    /// <summary>
    /// When true, a param with empty units may share a Y axis with a param of any units; this is
    /// used in the Y-axis submenu and in RestoreMergedAxes. It is read once per panel from an INI
    /// setting, default false.
    /// </summary>
    bool _bAxisMixEmptyUnits = INI.ReadBOOL("DLBAxisMixEmptyUnits", false, "\\zenrelia.app\\config.ini");

    /// <summary>
    /// Limit the number of series to what we can visually differentiate
    /// </summary>
    const int _nMaxSeries = 32;

    /// <summary>
    /// Node comparer for the tree; its ByLastWrite flag selects date order or name order.
    /// </summary>
    MyTreeSort _Sort = new MyTreeSort();
    #endregion
    #region Public Interface

    /// <summary>
    /// Builds the tree, starts one watcher each for .dat and .mf4 over the whole data directory,
    /// sets the X axis to time, hooks the handlers, creates the player bound to panelVideo and
    /// starts the poll timer. The video pane starts hidden until VideoFile opens a video.
    /// </summary>
    public DatFileBrowserPanel()
    {
      InitializeComponent();
      _DataDir = GetDataDir();
      FillDataDirTree();
      // Start by expanding the top node of the directory tree.
      // The machine name.
      treeViewDataDir.Nodes[0].Expand();

      treeViewDataDir.AfterSelect += treeViewDataDir_AfterSelect;

      // Create the directory tree file watchers.
      FileSystemWatcher w;
      // One watcher per pattern, because a FileSystemWatcher takes a single filter. Only file-name
      // changes are reported, across all subdirectories.
      foreach (string filter in new string[] { "*.dat", "*" + Mdf4FileExtension })
      {
        w = new FileSystemWatcher(_DataDir, filter);
        w.NotifyFilter = NotifyFilters.FileName;
        w.IncludeSubdirectories = true;
        w.EnableRaisingEvents = true;
        _fsEventCreated = new FileSystemEventHandler(DataDirWatcher_Created);
        _fsEventDeleted = new FileSystemEventHandler(DataDirWatcher_Deleted);
        _fsEventRenamed = new RenamedEventHandler(_DataDirWatcher_Renamed);
        w.Created += _fsEventCreated;
        w.Deleted += _fsEventDeleted;
        w.Renamed += _fsEventRenamed;
        _DataDirWatchers.Add(w);
      }

      // Setup the Time axis.
      AxisX axX = chartData.ViewXY.XAxes[0];
      axX.Tag = 1;
      axX.ValueType = AxisValueType.DateTime;

      _aTimestamps = null;
      _aValuesX = null;

      this.Disposed += new System.EventHandler(this.DatFileBrowserPanel_Disposed);
      this.dataGridView1.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dataGridView1_CellValueNeeded);
      this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
      this.popupMenuColumn.BeforePopup += this.popupMenuColumn_BeforePopup;
      this.popupMenuActions.BeforePopup += this.popupMenuActions_BeforePopup;
      this.chartData.MouseDoubleClick += this.chartData_MouseDoubleClick;
      // Created once so both cursors attach and later detach the same delegate.
      _LineSeriesCursor_PositionChangedHandler = new Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor.PositionChangedEventHandler(cursor_PositionChanged);

      this.gridViewParams.BeforeLeaveRow += this.gridViewParams_BeforeLeaveRow;
      this.gridViewParams.MouseDown += gridViewParams_MouseDown;
      
      _progress = new DevExpress.XtraEditors.ProgressWindow();

      // video player
      m_Player = new CPlayer(panelVideo.Handle, this.Handle);
      m_Player.SetStretch(false);
      panelVideo.SizeChanged += new System.EventHandler(this.panelVideo_SizeChanged);
      panelVideo.HandleDestroyed += new System.EventHandler(this.panelVideo_HandleDestroyed);
      // Panel2 alone shows only the chart; the VideoFile setter switches to Both when a video
      // opens.
      splitVideoChart.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

      m_Timer = new System.Windows.Forms.Timer();
      m_Timer.Enabled = true;
      m_Timer.Interval = 100;
      m_Timer.Tick += new System.EventHandler(M_Timer_Tick);

      this.zoomTrackBarVideo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZoomTrackBarVideo_MouseDown);
      this.zoomTrackBarVideo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZoomTrackBarVideo_MouseUp);
      this.zoomTrackBarVideo.EditValueChanged += new System.EventHandler(this.zoomTrackBarVideo_EditValueChanged);
      this.gridParams.ProcessGridKey += this.GridParams_ProcessGridKey;
      this.dataGridView1.RowEnter += new DataGridViewCellEventHandler(DataGridView1_RowEnter);
      this.treeViewDataDir.MouseClick += new MouseEventHandler(TreeViewDataDir_MouseClick);

      this.btnSortByName.Checked = true;
      this.btnSortByName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnSort_ItemClick);
      this.btnSortByDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnSort_ItemClick);
      this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnFind_ItemClick);
      this.chartData.Resize += chartData_Resize;
    }

    /// <summary>
    /// Holds the real chart title while CheckChartSize shows the too-small message; an empty value
    /// means no title is being held.
    /// </summary>
    private string _chartTitleHold = "";

    /// <summary>
    /// When the plot area has zero width or height, the title is replaced by an error text and the
    /// original is kept in _chartTitleHold. The empty check stops a second pass from saving the
    /// error text over the real title. Once the area is nonzero again, the held title returns and
    /// the holder is cleared.
    /// </summary>
    void CheckChartSize()
    {
      var chartMargins = chartData.ViewXY.GetMarginsRect();
      if (chartMargins.Width == 0 || chartMargins.Height == 0)
      {
        if (String.IsNullOrEmpty(_chartTitleHold))
        {
          _chartTitleHold = chartData.Title.Text;
          chartData.Title.Text = Properties.Resources.ERROR_CHART_TOO_SMALL;
        }
      }
      else if ((chartMargins.Width != 0) && (chartMargins.Height != 0) && (!String.IsNullOrEmpty(_chartTitleHold)))
      {
        chartData.Title.Text = _chartTitleHold;
        _chartTitleHold = "";
      }
    }

    void chartData_Resize(object sender, EventArgs e)
    {
      CheckChartSize();
    }

    /// <summary>
    /// Opens the tree search dialog modally, 200 pixels right and 100 down from the panel location
    /// converted to screen coordinates.
    /// </summary>
    void btnFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DlgTreeFind dlg = new DlgTreeFind(treeViewDataDir);
      dlg.StartPosition = FormStartPosition.Manual;
      Point pt = this.PointToScreen(this.Location);
      pt.X += 200;
      pt.Y += 100;
      dlg.Location = pt;
      dlg.ShowDialog(this);
    }

    /// <summary>
    /// A right-click first selects the node under the pointer, which raises AfterSelect and so
    /// loads a file node, and then shows the sort and find menu.
    /// </summary>
    void TreeViewDataDir_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        var hitinfo = treeViewDataDir.HitTest(e.Location);
        if (hitinfo != null)
        {
          if (hitinfo.Node != null)
          {
            treeViewDataDir.SelectedNode = hitinfo.Node;
          }
        }
        popupMenuTree.ShowPopup(treeViewDataDir.PointToScreen(e.Location));
      }
    }

    /// <summary>
    /// Name order and date order are check items kept opposite by hand.
    /// </summary>
    void btnSort_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      if (e.Item == btnSortByName)
      {
        _Sort.ByLastWrite = false;
      }
      else
      {
        _Sort.ByLastWrite = true;
        _Sort.Current = DateTime.Now;
      }

      this.btnSortByDate.Checked = _Sort.ByLastWrite;
      this.btnSortByName.Checked = !_Sort.ByLastWrite;

      // The first click installs the comparer, and assigning it sorts the tree; later clicks call
      // Sort so the changed flag takes effect.
      if (treeViewDataDir.TreeViewNodeSorter == null)
      {
        treeViewDataDir.TreeViewNodeSorter = _Sort;
      }
      else
      {
        treeViewDataDir.Sort();
      }
    }

    /// <summary>
    /// Only runs for navigation inside the focused grid, on a time X axis, with the video paused.
    /// With the main cursor on, the cursor moves to the row's timestamp. Without a cursor but with
    /// the video pane visible, the video seeks instead. Example: a row 2.5 s after m_dtVideoStart
    /// gives 25,000,000 ticks / 10,000,000 = 2.5 s.
    /// </summary>
    void DataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      if (dataGridView1.Focused && IsTimeAxisX && !IsVideoPlaying)
      {
        if (menuShowCursorX.Checked)
        {
          chartData.BeginUpdate();
          cursor.ValueAtXAxis = _aTimestamps[e.RowIndex];
          chartData.EndUpdate();
        }
        else if (this.panelVideo.Visible)
        {
          double dValue = _aTimestamps[e.RowIndex];
          TimeSpan tsOffset = chartData.ViewXY.XAxes[0].AxisValueToDateTime(dValue) - m_dtVideoStart;
          double dVideoPos = (double)tsOffset.Ticks / TimeSpan.TicksPerSecond;

          UpdateTrackerPosition(dVideoPos);
          m_Player.SetPosition(dVideoPos);
        }
      }
    }

    /// <summary>
    /// Marks Ctrl+A as handled, so the param grid does not act on it.
    /// </summary>
    void GridParams_ProcessGridKey(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.A) && e.Modifiers.HasFlag(Keys.Control))
      {
        e.Handled = true;
      }
    }

    private DevExpress.XtraBars.BarCheckItem btnSortByName;
    private DevExpress.XtraBars.BarCheckItem btnSortByDate;

    private DevExpress.XtraBars.BarButtonItem btnFind;
    /// <summary>
    /// Last mouse-down point in the param grid. BeforeLeaveRow hit-tests this point because its
    /// event carries no location.
    /// </summary>
    Point _ptMouseDown = new Point(0,0);
    /// <summary>
    /// Header lines as key=value from the last LoadHeaders, written unchanged at the top of an
    /// export.
    /// </summary>
    List<string> lHeaders = new List<string>();
    void gridViewParams_MouseDown(object sender, MouseEventArgs e)
    {
      _ptMouseDown = e.Location;
    }

    /// <summary>
    /// With more than one row, the hit test of the last mouse-down decides. Leaving the focused row
    /// is allowed from the column header panel or the checkbox selector column, or with Ctrl or
    /// Shift held. For a plain click on another row's cells, e.Allow is false.
    /// </summary>
    void gridViewParams_BeforeLeaveRow(object sender, RowAllowEventArgs e)
    {
      if (gridViewParams.RowCount > 1)
      {
        // This is the step to allow multi-selection without using Control or Shift.
        // Allow deselect of a param if the thumb is clicked on the visual row
        // or if user clicks on the header or used [Ctrl] or [Shift]
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gridViewParams.CalcHitInfo(_ptMouseDown);
        bool bCheckColumn = info.Column != null ? info.Column.Name == "DX$CheckboxSelectorColumn" : false;
        e.Allow = info.InColumnPanel || (Control.ModifierKeys.HasFlag(Keys.Control)) || (Control.ModifierKeys.HasFlag(Keys.Shift)) || bCheckColumn;
      }
    }

    /// <summary>
    /// File of the last successful load; ReadWrite saves its path and CurrentFileInfo reports it.
    /// </summary>
    System.IO.FileInfo _fiCurrent;
     
    /// <summary>
    /// Chart point of the last double-click. A cursor turned on from the menu starts at this
    /// point's X.
    /// </summary>
    Point _ptPopup;

    private void chartData_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      _ptPopup = e.Location;
      popupMenuActions.ShowPopup(chartData.PointToScreen(_ptPopup));
    }

    /// <summary>
    /// Cursors need a time X axis with loaded timestamps.
    /// </summary>
    private void popupMenuActions_BeforePopup(object sender, CancelEventArgs e)
    {
      bool bXAxisRanged = this.IsTimeAxisX && (this._aTimestamps != null);
      this.menuShowCursorX.Enabled = this.menuShowCursorRefX.Enabled = bXAxisRanged;
    }

    /// <summary>
    /// Finds the series whose Tag equals the param index, across both time and XY series. Returns
    /// null when the param is not plotted, as for the X param in XY mode or for the timestamp.
    /// </summary>
    PointLineSeriesBase GetSeries(int iParam)
    {
      foreach (var pls in chartData.ViewXY.GetAllLineSeries())
      {
        if ((int)pls.Tag == iParam)
        {
          return pls;
        }
      }
      return null;
    }

    /// <summary>
    /// Sets up the column menu for the param under _colTarget. Color, X/Y axis and point/line
    /// options apply to series only, so they are off for the timestamp and for the current X param.
    /// </summary>
    private void popupMenuColumn_BeforePopup(object sender, CancelEventArgs e)
    {
      int iParam = (int)this.dataGridView1.Columns[_colTarget].Tag;
      PointLineSeriesBase plsTarget = GetSeries(iParam);
      this.menuCheckAxisX.Checked = (iParam == _iParamX);
      // Choosing a param as X needs another plotted column besides itself and the timestamp.
      // Example: columns timestamp and A give 2 < 3, so the item is disabled; timestamp, A and B
      // give 3, so it is enabled; A and B without the timestamp give 2 ≥ 2.
      int minCount = 2;
      if (gridViewParams.IsRowSelected(this.m_iParamTimestamp))
      {
        minCount++;
      }
      
      this.menuParamColor.Enabled = !IsTime(iParam) && (_iParamX != iParam);
      // Disabled only when both the target and the current X are the timestamp, or when there are
      // too few columns.
      this.menuCheckAxisX.Enabled = (!IsTime(iParam) || !IsTimeAxisX) && (this.dataGridView1.Columns.Count >= minCount); // NOT ( BOTH _iParamX and iParam are TIME )
      this.menuSubYAxis.Enabled = !menuCheckAxisX.Checked && this.menuCheckAxisX.Enabled && !IsTime(iParam);
      this.menuShowPoints.Enabled = this.menuShowLines.Enabled = !IsTime(iParam) && !this.menuCheckAxisX.Checked;
      this.menuShowPoints.Checked = (plsTarget != null) ? plsTarget.PointsVisible : false;
      this.menuShowLines.Checked = (plsTarget != null) ? plsTarget.LineVisible : true;

      // The submenu is rebuilt on each opening. Items from the previous opening, found by their
      // YAxisInfo tag, are removed from the bar manager and not only unlinked, so they do not pile
      // up.
      if (this.menuSubYAxis.Enabled)
      {
          // Axis Y Options
          // - Clear sub items
          this.menuSubYAxis.ClearLinks();
          for (int i = this.barManager1.Items.Count - 1; i >= 0; --i)
          {
            var item = this.barManager1.Items[i];
            if (item.Tag != null)
            {
              if (item.Tag.GetType() != typeof(YAxisInfo))
              {
                continue;
              }
              this.barManager1.Items.Remove(item);
            }
          }
          // - add sub items according to units (plus additional item for separate axis)
          string sUnits = GetParamUnits(iParam);
          var ps = _mapParamToSettings[plsTarget.Title.Text];
          string sAxisParam = (ps != null) ? ps.yaxis_param : null;
          // Candidates are the other series whose units match, or any series when the target has
          // empty units and mixing is on. A match on a different axis becomes an item to join that
          // axis, unless that series is itself merged under another param. Matches on the target's
          // own axis are only counted.
          int nFoundUnitsMatch = 0;
          if (plsTarget != null)
          {
            foreach (var pls in this.chartData.ViewXY.GetAllLineSeries())
            {
              int iParamOption = (int)pls.Tag;
              string sUnitsOption = GetParamUnits(iParamOption);
              bool bUnitsMatch = (sUnitsOption == sUnits) || (_bAxisMixEmptyUnits && String.IsNullOrEmpty(sUnits));
              if (pls != plsTarget && bUnitsMatch)
              {
                string sAxisParamOption = null;
                if (_mapParamToSettings.ContainsKey(pls.Title.Text))
                {
                  sAxisParamOption = _mapParamToSettings[pls.Title.Text].yaxis_param;
                }
                if (plsTarget.AssignYAxisIndex != pls.AssignYAxisIndex)
                {
                  if (String.IsNullOrEmpty(sAxisParamOption) || (sAxisParamOption == pls.Title.Text))
                  {
                    var newitem = new DevExpress.XtraBars.BarButtonItem(this.barManager1, pls.Title.Text);
                    newitem.ItemClick += btnAxisY_ItemClick;
                    newitem.Tag = new YAxisInfo((int)pls.Tag);
                    this.menuSubYAxis.AddItem(newitem);
                  }
                }
                else
                {
                  nFoundUnitsMatch++;
                }
              }
            }
            // - if there were units matching on the axis we're on, then this param is a candidate for separate axis.
            if (nFoundUnitsMatch > 0)
            {
              // The new-axis item, tagged -1, appears only when the target shares its axis with at
              // least one matching series; a series alone on its axis already has one.
              var newitem = new DevExpress.XtraBars.BarButtonItem(this.barManager1, Properties.Resources.DAT_FILE_NEW_AXIS);
              newitem.ItemClick += btnAxisY_ItemClick;
              newitem.Tag = new YAxisInfo(-1);
              this.menuSubYAxis.AddItem(newitem);
            }
          }
      }
    }

    /// <summary>
    /// Ensures the target has a settings entry. Then it either splits the target onto a fresh axis
    /// or moves it onto the chosen series' axis, drops axes left empty, and records the chosen
    /// param name as yaxis_param so a reload can repeat the merge.
    /// </summary>
    void btnAxisY_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      int iParamTarget = (int)this.dataGridView1.Columns[_colTarget].Tag;
      YAxisInfo yai = e.Item.Tag as YAxisInfo;
      PointLineSeriesBase plsTarget = GetSeries(iParamTarget);
      string sParamTargetTitle = GetParamName(iParamTarget);
      ParamSettings ps = null;
      if (_mapParamToSettings.ContainsKey(sParamTargetTitle) == false)
      {
        _mapParamToSettings.Add(sParamTargetTitle, new ParamSettings());
      }
      ps = _mapParamToSettings[sParamTargetTitle];
      if ((plsTarget != null) && (yai != null))
      {
        // A separate axis is made by RemoveParamFromAxis, which gives the target series a new axis
        // and also separates series merged under it.
        if (-1 == yai.Param)
        { 
          // Employ a new Y Axis...
          RemoveParamFromAxis(sParamTargetTitle, plsTarget.AssignYAxisIndex );
        }
        else
        {
          // Reorganize Axes...
          var plsDest = GetSeries(yai.Param);
          plsTarget.AssignYAxisIndex = plsDest.AssignYAxisIndex;
          RemoveEmptyAxes();
          string sParamDestTitle = GetParamName(yai.Param);
          ps.yaxis_param = sParamDestTitle;
        }
        chartData.ViewXY.ZoomToFit();
      }
    }

    /// <summary>
    /// Stores the column in _colTarget and opens the column menu at the click point. e.X and e.Y
    /// are relative to the header cell, so the column rectangle's location is added before
    /// converting to screen coordinates.
    /// </summary>
    void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        _colTarget = e.ColumnIndex;
        Point ptLocation = this.dataGridView1.GetColumnDisplayRectangle(_colTarget, false).Location;
        ptLocation.X += e.X;
        ptLocation.Y += e.Y;
        ptLocation = this.dataGridView1.PointToScreen(ptLocation);
        popupMenuColumn.ShowPopup(ptLocation);
      }
    }

    /// <summary>
    /// Virtual mode: the grid stores no data and asks for each visible cell. Cells stay null unless
    /// a value exists for that row.
    /// </summary>
    void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      DataGridViewColumn col = dataGridView1.Columns[e.ColumnIndex];
      e.Value = null;
      if (col.Tag != null)
      {
        int iParam = (int)col.Tag;
        // Param index 1 is treated as the timestamp here, as in AddParam and RemoveParam. Its
        // value is shown as a DateTime.
        if (1 == iParam)
        {
          // This is the timestamp
          if ((_aTimestamps != null) && (e.RowIndex < _aTimestamps.Count()))
          {
            e.Value = chartData.ViewXY.XAxes[0].AxisValueToDateTime(_aTimestamps[e.RowIndex]);
          }
        }
        else
        {
          // In XY mode the X param has no series, so its column reads _aValuesX.
          if (!IsTimeAxisX)
          {
            if (iParam == _iParamX)
            {
              if ((_aValuesX != null) && (e.RowIndex < _aValuesX.Count()))
              {
                e.Value = _aValuesX[e.RowIndex];
              }
              return;
            }
          }
          PointLineSeriesBase pls = GetSeries(iParam);
          if ((pls != null) && (e.RowIndex < pls.PointCount))
          {
            SeriesPoint point;
            // Time mode holds PointLineSeries and XY mode holds FreeformPointLineSeries.
            // AssignParamX converts all series together, so the axis mode selects the cast. Row
            // indexes line up because every series is built from the same thinned rows.
            if (IsTimeAxisX)
            {
              point = (pls as PointLineSeries).Points[e.RowIndex];
            }
            else
            {
              point = (pls as FreeformPointLineSeries).Points[e.RowIndex];
            }
            e.Value = point.Y;
          }
        }
      }
    }

    /// <summary>
    /// The watcher handlers are unhooked, the watchers and the timer disposed and the log closed,
    /// so neither watcher events nor timer ticks can reach a disposed panel.
    /// </summary>
    private void DatFileBrowserPanel_Disposed(object sender, EventArgs e)
    {
      // Undo the watcher stuff...
      foreach (FileSystemWatcher w in _DataDirWatchers)
      {
        w.Created -= _fsEventCreated;
        w.Deleted -= _fsEventDeleted;
        w.Renamed -= _fsEventRenamed;
        w.Dispose();
      }
      m_Timer.Dispose();
      CloseLog();
    } // DatFileBrowserPanel_Disposed()


    /// <summary>
    /// Runs on the UI thread through Invoke from DataDirWatcher_Created.
    /// </summary>
    void OnEventAdded(object o, EventArgs ea)
    {
      FileSystemEventArgs e = ea as FileSystemEventArgs;
      AddNewFileToTree(e.FullPath);
    }

    /// <summary>
    /// Tree keys are full paths, so the deleted path is found directly and its node is removed
    /// together with any subtree.
    /// </summary>
    void OnEventDeleted(object o, EventArgs ea)
    {
      FileSystemEventArgs e = ea as FileSystemEventArgs;
      TreeNode[] tns = treeViewDataDir.Nodes.Find(e.FullPath, true);
      if (tns.Length > 0)
      {
        TreeNode tn = tns[0];
        tn.Remove();
      }
    }

    #region RenamedHandler

    /// <summary>
    /// A rename removes the node under the old path and adds one for the new path.
    /// </summary>
    void OnEventRenamed(object o, EventArgs ea)
    {
      RenamedEventArgs e = ea as RenamedEventArgs;

      TreeNode[] tns = treeViewDataDir.Nodes.Find(e.OldFullPath, true);
      if (tns.Length > 0)
      {
        tns[0].Remove();
      }

      // When the new path's attributes equal Directory, an empty directory node is added, because
      // AddNewDirToTree does not scan content.
      if (System.IO.FileAttributes.Directory == File.GetAttributes(e.FullPath))
      {
        // A direcotry was created or renamed.
        AddNewDirToTree(e.FullPath);
      }
      else
      {
        AddNewFileToTree(e.FullPath);
      }
    }

    /// <summary>
    /// Watcher events arrive on a worker thread. Invoke moves the tree change onto the UI thread.
    /// Events before the window handle exists are dropped, and InvalidOperationException, which
    /// Invoke raises when the handle is gone, is ignored.
    /// </summary>
    private void _DataDirWatcher_Renamed(object sender, RenamedEventArgs e)
    {
      if (!this.IsHandleCreated)
        return;

      // OnEventRenamed does not use its sender, so null is passed.
      object[] args = new object[] { null, e };

      try
      {
        this.Invoke(new EventHandler(OnEventRenamed), args);
      }
      catch (InvalidOperationException)
      {
        return;
      }
    }

    #endregion // RenamedHandler

    /// <summary>
    /// Same marshaling as the rename handler, for deletions.
    /// </summary>
    private void DataDirWatcher_Deleted(object sender, System.IO.FileSystemEventArgs e)
    {
      if (!this.IsHandleCreated)
        return;

      object[] args = new object[] { sender, e };

      try
      {
        this.Invoke(new EventHandler(OnEventDeleted), args);
      }
      catch (InvalidOperationException)
      {
        return;
      }
    } // DataDirWatcher_Deleted()

    /// <summary>
    /// Ignores logsetup.dat. When the file's directory has no node yet, AddNewDirToTree is called
    /// first and the search is repeated; if the directory still has no node, the file is not added.
    /// </summary>
    private void AddNewFileToTree(string sFilePath)
    {
      string dir = Path.GetDirectoryName(sFilePath);
      if (String.Compare(Path.GetFileName(sFilePath), LogSetupFileName, true) == 0)
      {
        return;
      }

      TreeNode[] tns = treeViewDataDir.Nodes.Find(dir, true);
      TreeNode tnTargetDir = null;
      if (tns.Length == 0)
      {
        // Create the new directory path
        AddNewDirToTree(dir);
        tns = treeViewDataDir.Nodes.Find(dir, true);
      }
      if (tns.Length > 0)
      {
        tnTargetDir = tns[0];
      }
      if (tnTargetDir != null)
      {
        AddFileToTree(sFilePath, tnTargetDir);
      }
    }
    
    /// <summary>
    /// Walks up the path until it reaches a directory whose parent has a node. Only that directory
    /// is added, as a non-recursive node; the call returns after the recursion without adding
    /// dirNew itself.
    /// </summary>
    private void AddNewDirToTree (string dirNew)
    {
      string dirParent = Path.GetDirectoryName(dirNew);
      TreeNode[] tns = treeViewDataDir.Nodes.Find(dirParent, true);
      if (tns.Length > 0)
      {
        this.AddDirToTree(dirNew, tns[0], false);
      }
      else
      {
        AddNewDirToTree(dirParent);
      }
    }

    /// <summary>
    /// Same marshaling as the rename handler, for new files.
    /// </summary>
    private void DataDirWatcher_Created(object sender, System.IO.FileSystemEventArgs e)
    {
      if (!this.IsHandleCreated)
        return;

      object[] args = new object[] { sender, e };

      try
      {
        this.Invoke(new EventHandler(OnEventAdded), args);
      }
      catch (InvalidOperationException)
      {
        return;
      }
    } // DataDirWatcher_Created()

    public bool CanShow
    {
      get
      {
        return true;
      }
    }
    int _progress_pos = 0;
    /// <summary>
    /// Moves a bar during a blocking wait. Called once a second, it steps 10, 20, ... 100 and then
    /// wraps back to 0.
    /// </summary>
    void UpdateProgress(object sender, EventArgs e)
    {
      if (_progress_pos >= 100)
      {
        _progress_pos = 0;
      }
      else
      {
        _progress_pos += 10;
      }
      _progress.SetProgress(_progress_pos);
      _progress.Update();
    }

    public void OnUpdateData()
    {
    } // OnUpdateData()

    public void OnUpdateUI()
    {
    } // OnUpdateUI()

    /// <summary>
    /// Selecting the root first and then the file node makes AfterSelect fire, and the file reload,
    /// even when that file is already selected. A path with no tree node is ignored.
    /// </summary>
    private void OnLoadFile(object sender, EventArgs args)
    {
      LoadFileEventArgs lfea = args as LoadFileEventArgs;
      TreeNode[] tns = treeViewDataDir.Nodes.Find(lfea.FilePath, true);
      if (tns.Count() > 0)
      {
        treeViewDataDir.SelectedNode = treeViewDataDir.Nodes[0];
        if (treeViewDataDir.SelectedNode != tns[0])
        {
          treeViewDataDir.SelectedNode = tns[0];
        }
      }
    }

    /// <summary>
    /// Handles the text command "$LoadFile;" followed by a path. The rest of the message is trimmed
    /// and the load is posted with BeginInvoke, so the caller does not wait for it. Other messages
    /// are ignored.
    /// </summary>
    public void OnMessage(string Message)
    {
      if (!this.IsHandleCreated)
        return;

      if (Message.StartsWith("$LoadFile;"))
      {
        LoadFileEventArgs lfea = new LoadFileEventArgs(Message.Substring("$LoadFile;".Length).Trim());
        object[] args = new object[] { this, lfea };

        try
        {
          this.BeginInvoke(new EventHandler(OnLoadFile), args);
        }
        catch (InvalidOperationException)
        {
          return;
        }
      }
    } // OnMessage()

    public int CircuitIndex
    {
      set { }
    } // CircuitIndex

    /// <summary>
    /// Set to true by each appearance property setter.
    /// </summary>
    public bool IsDirty
    {
      get;
      set;
    } // IsDirty

    public DevExpress.XtraBars.PopupMenu Actions
    {
      get
      {
        return popupMenuActions;
      }
    } // Actions

    bool _ReadOnly = false;

    public bool ReadOnly
    {
      get
      {
        return _ReadOnly;
      }
      set
      {
        _ReadOnly = value;
      }
    } // ReadOnly
    #endregion // Public Interface

    #region Load and Display Dat File

    #region Properties
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_TITLE_FONT")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_TITLE_FONT_DESC")]
    [ConsoleBrowsable(true, false)]
    public Font TitleFont
    {
      get
      {
        return chartData.Title.Font;
      }
      set
      {
        chartData.Title.Font = value;
        IsDirty = true;
      }
    } // TitleFont

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_TITLE_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_TITLE_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color TitleColor
    {
      get
      {
        return chartData.Title.Color;
      }
      set
      {
        chartData.Title.Color = value;
        IsDirty = true;
      }
    } // TitleColor

    /// <summary>
    /// The getter reports the X axis font. The setter applies to X and to every current Y axis, and
    /// CreateAxis copies it onto later axes.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_AXIS_TITLE_FONT")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_AXIS_TITLE_FONT_DESC")]
    [ConsoleBrowsable(true, false)]
    public Font AxisTitleFont
    {
      get
      {
        return chartData.ViewXY.XAxes[0].Title.Font;
      }
      set
      {
        chartData.ViewXY.XAxes[0].Title.Font = value;
        foreach (var yAxis in chartData.ViewXY.YAxes)
        {
          yAxis.Title.Font = value;
        }
        IsDirty = true;
      }
    } // AxisTitleFont
    /// <summary>
    /// The axis line and its title share one color; the two casts handle Y and X axes.
    /// </summary>
    void SetAxisColor(AxisBase axis, Color clr)
    {
      axis.AxisColor = clr;
      AxisY axisY = axis as AxisY;
      if (axisY != null)
      {
        axisY.Title.Color = clr;
        return;
      }

      AxisX axisX = axis as AxisX;
      if (axisX != null)
      {
        axisX.Title.Color = clr;
        return;
      }
    }
    /// <summary>
    /// The getter reads the X axis; the setter colors X and every current Y axis, and CreateAxis
    /// applies it to later axes.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_AXIS_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_AXIS_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color AxisColor
    {
      get
      {
        return chartData.ViewXY.XAxes[0].AxisColor;
      }
      set
      {
        AxisX axisX = chartData.ViewXY.XAxes[0];
        SetAxisColor(axisX, value);
        foreach (AxisY axisY in chartData.ViewXY.YAxes)
        {
          SetAxisColor(axisY, value);
        }
        IsDirty = true;
      }
    } // AxisColor
    /// <summary>
    /// Labels, major grid and both tick styles take the same color.
    /// </summary>
    void SetAxisLabelsColor(AxisXYBase axis, Color clr)
    {
      axis.LabelsColor = clr;
      axis.MajorGrid.Color = clr;
      axis.MinorDivTickStyle.Color = clr;
      axis.MajorDivTickStyle.Color = clr;
    }
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_AXIS_LABELS_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_AXIS_LABELS_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color AxisLabelsColor
    {
      get
      {
        return chartData.ViewXY.XAxes[0].LabelsColor;
      }
      set
      {
        AxisX axisX = chartData.ViewXY.XAxes[0];
        SetAxisLabelsColor(axisX, value);
        foreach (AxisY axisY in chartData.ViewXY.YAxes)
        {
          SetAxisLabelsColor(axisY, value);
        }
        IsDirty = true;
      }
    } // AxisLabelsColor

    /// <summary>
    /// The getter reads the X axis grid; the setter applies to X and every current Y axis, and
    /// CreateAxis copies it to later axes.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_AXIS_GRID_VISIBLE")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_AXIS_GRID_VISIBLE_DESC")]
    [ConsoleBrowsable(true, false)]
    public bool GridVisible
    {
      get
      {
        return chartData.ViewXY.XAxes[0].MajorGrid.Visible;
      }
      set
      {
        chartData.ViewXY.XAxes[0].MajorGrid.Visible = value;
        foreach (AxisY axisY in chartData.ViewXY.YAxes)
        {
          axisY.MajorGrid.Visible = value;
        }
        IsDirty = true;
      }
    } // GridVisible

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_OUTER_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_OUTER_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color OuterColor
    {
      get
      {
        return chartData.Background.Color;
      }
      set
      {
        chartData.Background.Color = value;
        IsDirty = true;
      }
    } // OuterColor

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_OUTER_GRADIENT_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_OUTER_GRADIENT_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color OuterGradientColor
    {
      get
      {
        return chartData.Background.GradientColor;
      }
      set
      {
        chartData.Background.GradientColor = value;
        IsDirty = true;
      }
    } // OuterGradientColor

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_INNER_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_INNER_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color InnerColor
    {
      get
      {
        return chartData.ViewXY.GraphBackground.Color;
      }
      set
      {
        chartData.ViewXY.GraphBackground.Color = value;
        IsDirty = true;
      }
    } // InnerColor

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_INNER_GRADIENT_COLOR")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_INNER_GRADIENT_COLOR_DESC")]
    [ConsoleBrowsable(true, false)]
    public Color InnerGradientColor
    {
      get
      {
        return chartData.ViewXY.GraphBackground.GradientColor;
      }
      set
      {
        chartData.ViewXY.GraphBackground.GradientColor = value;
        IsDirty = true;
      }
    } // InnerGradientColor

    int _PointSize = 8;

    /// <summary>
    /// Passed through Enforce(1, _nMaxSeries), so the bound is 32. The value applies to all current
    /// series, and InitSeries applies it to later ones.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_SERIES_POINT_SIZE")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_SERIES_POINT_SIZE_DESC")]
    [ConsoleBrowsable(true, false)]
    public int PointSize
    {
      get
      {
        return _PointSize;
      }
      set
      {
        _PointSize = value.Enforce(1, _nMaxSeries);
        foreach (PointLineSeriesBase pls in chartData.ViewXY.GetAllLineSeries())
        {
          pls.PointStyle.Height = pls.PointStyle.Width = _PointSize;
        }
        IsDirty = true;
      }
    } // PointSize

    int _LineThickness = 1;

    /// <summary>
    /// Passed through Enforce(0, 24), then applied to all current series; InitSeries applies it to
    /// later ones.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_SERIES_LINE_THICKNESS")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_SERIES_LINE_THICKNESS_DESC")]
    [ConsoleBrowsable(true, false)]
    public int LineThickness
    {
      get
      {
        return _LineThickness;
      }
      set
      {
        _LineThickness = value.Enforce(0, 24);
        foreach (PointLineSeriesBase pls in chartData.ViewXY.GetAllLineSeries())
        {
          pls.LineStyle.Width = _LineThickness;
        }
        IsDirty = true;
      }
    } // LineThickness

    [DisplayNameLocalized(typeof(Properties.Resources), "CHART_LAYOUT_AXES_Y")]
    [DescriptionLocalized(typeof(Properties.Resources), "CHART_LAYOUT_AXES_Y_DESC")]
    [ConsoleBrowsable(true, false)]
    public YAxesLayout PanelAxesYLayout
    {
      get
      {
        return chartData.ViewXY.AxisLayout.YAxesLayout;
      }
      set
      {
        lock (chartData.ViewXY)
        {
          chartData.ViewXY.AxisLayout.YAxesLayout = value;
        }
        IsDirty = true;
      }
    } // PanelAxesYLayout

    string[] _aSupportedVideoFormats = new string[]{"mp4", "avi"};
    /// <summary>
    /// Extensions tried, in order, by LoadVideo when it looks for a video next to the log.
    /// </summary>
    [DisplayNameLocalized(typeof(Properties.Resources), "VIDEO_FORMATS")]
    [DescriptionLocalized(typeof(Properties.Resources), "VIDEO_FORMATS_DESC")]
    [ConsoleBrowsable(true, false)]
    public string SupportedVideoFormats
    {
      get
      {
        return String.Join(", ", _aSupportedVideoFormats);
      }
      set
      {
        // Splits on commas and strips '*' and '.' by turning them into spaces and trimming.
        // Example: "*.mp4, .avi" becomes "mp4" and "avi"; the getter joins them back as "mp4,
        // avi".
        _aSupportedVideoFormats = value.Split(new char[] { ',' });
        for (int i = 0; i < _aSupportedVideoFormats.Length; i++)
        {
          string sExt = _aSupportedVideoFormats[i];
          sExt = sExt.Replace('*', ' ');
          sExt = sExt.Replace('.', ' ');
          sExt = sExt.Trim();
          _aSupportedVideoFormats[i] = sExt;
        }
        IsDirty = true;
      }
    } // SupportedVideoFormats
    #endregion // Properties

    #region Methods
    private void menuPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      chartData.PrintWithPrinterSelection();
    } // menuPrint_ItemClick()

    string _VideoFile = "";
    [System.ComponentModel.Editor(typeof(FilePathEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [FilterStringLocalized(typeof(Properties.Resources), "VIDEO_FILE_FILTER")]
    [DisplayNameLocalized(typeof(Properties.Resources), "VIDEO_FILE")]
    [DescriptionLocalized(typeof(Properties.Resources), "VIDEO_FILE_DESC")]
    public string VideoFile
    {
      get
      {
        return _VideoFile;
      }
      // Null is stored as empty, and empty hides the video pane. Otherwise the player is asked to
      // open the file, and the trackbar maximum becomes the frame count, round(duration × frame
      // rate). A nonzero OpenURL result keeps the pane hidden. Example: 120 s at 25 fps gives a
      // maximum of 3000.
      set
      {
        _VideoFile = (value ?? "");
        if (String.IsNullOrEmpty(_VideoFile))
        {
          splitVideoChart.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
        }
        else
        {
          int iOpenURL = m_Player.OpenURL(INI.Read(null, _VideoFile, ""));
          zoomTrackBarVideo.Properties.Maximum = (int)Math.Round(m_Player.GetDuration() * m_Player.FrameRate);
          splitVideoChart.PanelVisibility = (iOpenURL == 0) ? DevExpress.XtraEditors.SplitPanelVisibility.Both : DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
        }
      }
    } // VideoFile

    /// <summary>
    /// Linear map from seconds to trackbar value: range × time / duration + minimum. Example: a bar
    /// of 0 to 3000, a 100 s video and 25 s give 3000 × 25 / 100 = 750.
    /// </summary>
    private void UpdateTrackerPosition(double dVidTime)
    {
      double dDuration = m_Player.GetDuration();
      int iMin = zoomTrackBarVideo.Properties.Minimum;
      int iMax = zoomTrackBarVideo.Properties.Maximum;
      int iRange = iMax - iMin;
      int iVal = (int)((iRange) * dVidTime / dDuration + iMin);
      zoomTrackBarVideo.Value = iVal;
    }

    /// <summary>
    /// Unchecking a menu item runs its CheckedChanged handler, which detaches and removes that
    /// cursor, so the menu check state tells whether a cursor is shown.
    /// </summary>
    private void RemoveCursors()
    {
      if (menuShowCursorX.Checked)
      {
        menuShowCursorX.Checked = false;
      }
      if (menuShowCursorRefX.Checked)
      {
        menuShowCursorRefX.Checked = false;
      }
    }

    /// <summary>
    /// Maps a video position onto the time axis: m_dtVideoStart plus the seconds, converted with
    /// DateTimeToAxisValue, becomes the main cursor value. With no data loaded, the cursors are
    /// removed first; the method does nothing unless the cursor is on and X is time.
    /// </summary>
    private void UpdateChartCursorPosition(double dVidTime)
    {
      if (_aTimestamps == null && menuShowCursorX.Checked)
      {
        RemoveCursors();
      }

      if (!menuShowCursorX.Checked || cursor == null || !this.IsTimeAxisX)
      {
        return;
      }

      chartData.BeginUpdate();

      // Update the X cursor
      long lTicks = (long)(dVidTime * TimeSpan.TicksPerSecond);
      TimeSpan ts = new TimeSpan(lTicks);
      DateTime dtCursor = m_dtVideoStart + ts;
      double dValueAxisX = chartData.ViewXY.XAxes[0].DateTimeToAxisValue(dtCursor);
      double tLastCursorValueAtXAxis = cursor.ValueAtXAxis;
      cursor.ValueAtXAxis = dValueAxisX;
      UpdateCursorResult();

      // Scooch the chart if the cursor goes out of chart range.
      double dMax = chartData.ViewXY.XAxes[0].Maximum;
      double dMin = chartData.ViewXY.XAxes[0].Minimum;
      if ((dMax < _aTimestamps.Last()) || (dMin > _aTimestamps.First()))
      {
        double dAdj = dValueAxisX - tLastCursorValueAtXAxis;
        dMax += dAdj;
        dMin += dAdj;
        if (dMax > _aTimestamps.Last())
        {
          dMax = _aTimestamps.Last();
        }
        if (dMin < _aTimestamps.First())
        {
          dMin = _aTimestamps.First();
        }
        chartData.ViewXY.XAxes[0].Maximum = dMax;
        chartData.ViewXY.XAxes[0].Minimum = dMin;
      }

      chartData.EndUpdate();
    }
    /// <summary>
    /// State of the play button, not of the player; the timer brings the two back in line.
    /// </summary>
    bool IsVideoPlaying
    {
      get
      {
        return this.checkButtonVidPlayPause.Checked;
      }
    }

    /// <summary>
    /// All video handlers run on the UI thread, and Monitor is reentrant for the thread that holds
    /// it, so TryEnter succeeds even while a trackbar drag holds _lockVideo. The _bMouseDownTracker
    /// check is what stops the tick from competing with the drag.
    /// </summary>
    private void M_Timer_Tick(object sender, EventArgs e)
    {
      if (_bMouseDownTracker)
      {
        return;
      }

      // While the button shows playing, the trackbar and cursor follow the player, and the button
      // is reset once playback stops. When the button shows paused but the player still plays, the
      // player is paused.
      if (Monitor.TryEnter(_lockVideo))
      {
        if (IsVideoPlaying)
        {
          double dPos = m_Player.GetPosition();
          UpdateTrackerPosition(dPos);
          UpdateChartCursorPosition(dPos);
          if (!m_Player.IsPlaying)
          {
            this.checkButtonVidPlayPause.Checked = false;
          }
        }
        else
        {
          if (m_Player.IsPlaying)
          {
            WaitForPending();
            m_Player.Pause();
            WaitForPending();
          }
        }
        Monitor.Exit(_lockVideo);
      }
    }

    /// <summary>
    /// Shuts the player down when the window it draws into is destroyed.
    /// </summary>
    private void panelVideo_HandleDestroyed(object sender, EventArgs e)
    {
      m_Player.Shutdown();
    }

    /// <summary>
    /// Passes the new size to the player, then seeks to the current position again.
    /// </summary>
    private void panelVideo_SizeChanged(object sender, System.EventArgs e)
    {
      m_Player.ResizeVideo((short)panelVideo.Width, (short)panelVideo.Height);
      m_Player.SetPosition(m_Player.GetPosition());
    }

    /// <summary>
    /// Polls in 10 ms sleeps on the calling thread, here the UI thread, while the player is
    /// connecting, buffering or stopping. There is no timeout.
    /// </summary>
    void WaitForPending()
    {
      bool bWait = true;
      while (bWait)
      {
        switch (m_Player.GetState())
        {
          case CPlayer.PlayerState.Connecting:
          case CPlayer.PlayerState.Buffering:
          case CPlayer.PlayerState.Stopping:
            System.Threading.Thread.Sleep(10);
            break;
          default:
            bWait = false;
            break;
        }
      }
    }
    /// <summary>
    /// Seeks only once the player has settled and is stopped or paused; in any other state the
    /// request is dropped.
    /// </summary>
    void SetPosition(double dVideoPos)
    {
      WaitForPending();

      switch (m_Player.GetState())
      {
        case CPlayer.PlayerState.Stopped:
        case CPlayer.PlayerState.Paused:
          m_Player.SetPosition(dVideoPos);
          break;
      }
    }

    /// <summary>
    /// Only a user drag, flagged by _bMouseDownTracker, seeks. Values set by UpdateTrackerPosition
    /// also raise this event but are ignored here.
    /// </summary>
    private void zoomTrackBarVideo_EditValueChanged(object sender, EventArgs e)
    {
      if (!Monitor.TryEnter(_lockVideo))
      {
        return;
      }

      if (_bMouseDownTracker)
      {
        double duration = m_Player.GetDuration();
        int iValue = zoomTrackBarVideo.Value;
        int iRange = zoomTrackBarVideo.Properties.Maximum - zoomTrackBarVideo.Properties.Minimum;
        // Inverse of UpdateTrackerPosition. Example: value 750 on a 0 to 3000 bar of a 100 s video
        // gives 750 × 100 / 3000 = 25 s.
        double dSeconds = (iValue - zoomTrackBarVideo.Properties.Minimum) * duration / iRange;
        SetPosition(dSeconds);
        UpdateChartCursorPosition(dSeconds);
        ShowCurrentRow();
      }

      Monitor.Exit(_lockVideo);
    }

    bool IsVideoIdle
    {
      get
      {
        CPlayer.PlayerState state = m_Player.GetState();
        if ((state == CPlayer.PlayerState.Stopped) || (state == CPlayer.PlayerState.Paused))
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Turning play on disables cursor dragging and the file tree, and rewinds to 0 when the
    /// position is at or past the end. Turning play off pauses, re-enables dragging and the tree,
    /// and selects the grid row at the cursor.
    /// </summary>
    private void checkButtonVidPlayPause_CheckedChanged(object sender, EventArgs e)
    {
      Monitor.Enter(_lockVideo);
      this.checkButtonVidPlayPause.ImageIndex = (checkButtonVidPlayPause.Checked ? 1 : 0);
      if (checkButtonVidPlayPause.Checked)
      {
        if (cursor != null)
        {
          cursor.MoveByMouse = false;
        }
        if (m_Player.GetPosition() >= m_Player.GetDuration())
        {
          if (!IsVideoIdle)
          {
            m_Player.Pause();
            WaitForPending();
          }
          SetPosition(0);
          UpdateTrackerPosition(0);
        }

        // Play is called while the player stays idle; each nonzero result counts toward iMaxRetry
        // after waiting for the player to settle.
        if (IsVideoIdle)
        {
          const int iMaxRetry = 10;
          int iRetry = 0;
          while (IsVideoIdle && (iRetry < iMaxRetry))
          {
            int playReturn = m_Player.Play();
            if (0 != playReturn)
            {
              iRetry++;
              WaitForPending();
              playReturn = m_Player.Play();
            }
          }
        }

        treeViewDataDir.Enabled = false;
      }
      else
      {
        m_Player.Pause();
        WaitForPending();
        if (cursor != null)
        {
          cursor.MoveByMouse = true;
        }
        ShowCurrentRow();
        treeViewDataDir.Enabled = true;
      }

      Monitor.Exit(_lockVideo);
    }

    /// <summary>
    /// Scrolls to and selects the grid row at the main cursor time, unless the grid has focus, so
    /// rows the user is browsing are left alone. Exceptions are swallowed, so the cursor and video
    /// handlers that call this cannot fail through it.
    /// </summary>
    private void ShowCurrentRow()
    {
      try
      {
        if ((cursor != null) &&
            (!this.IsVideoPlaying) &&
            (_aTimestamps != null) &&
            (!this.dataGridView1.Focused))
        {
          if (this.dataGridView1.Visible)
          {
            double t = cursor.ValueAtXAxis;
            // An inexact match returns the complement of the next larger element's index. Example:
            // timestamps 10, 20, 30 and t = 25 give ~2, so i = 2 and the 30 row is selected.
            int i = Array.BinarySearch(_aTimestamps, t);
            if (i < 0)
            {
              i = ~i;
            }
            if (i < dataGridView1.RowCount)
            {
              dataGridView1.FirstDisplayedScrollingRowIndex = i;
              dataGridView1.ClearSelection();
              dataGridView1.Rows[i].Selected = true;
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Guards video actions. The trackbar's MouseDown takes it and MouseUp releases it, so those
    /// two handlers must stay paired.
    /// </summary>
    readonly object _lockVideo = new object();
    /// <summary>
    /// Resumes playback when the drag paused it, then ends the drag and releases the lock that
    /// MouseDown took.
    /// </summary>
    private void ZoomTrackBarVideo_MouseUp(object sender, MouseEventArgs e)
    {
      if (_WasPlaying)
      {
        checkButtonVidPlayPause.Checked = true;
      }
      _bMouseDownTracker = false;
      Monitor.Exit(_lockVideo);
    }
    bool _bMouseDownTracker = false;
    bool _WasPlaying = false;
    /// <summary>
    /// Takes the lock for the length of the drag, and records and pauses any running playback.
    /// </summary>
    private void ZoomTrackBarVideo_MouseDown(object sender, MouseEventArgs e)
    {
      Monitor.Enter(_lockVideo);
      _bMouseDownTracker = true;
      _WasPlaying = (checkButtonVidPlayPause.Checked);
      if (_WasPlaying)
      {
        checkButtonVidPlayPause.Checked = false;
      }
    }

    #endregion // Methods

    /// <summary>
    /// Looks for a video with the log's base name and each supported extension, in list order.
    /// Failing that, it uses the VideoFileName header, taken relative to the log's directory.
    /// Without a match, VideoFile is set to null, which hides the video pane.
    /// </summary>
    private void LoadVideo(String sDatFilePath)
    {
      string sVideoFile = null;
      if (!String.IsNullOrEmpty(sDatFilePath))
      {
        bool bFileExists = false;
        foreach (string sExtension in _aSupportedVideoFormats)
        {
          sVideoFile = Path.ChangeExtension(sDatFilePath, sExtension);
          bFileExists = File.Exists(sVideoFile);
          if (bFileExists)
          {
            break;
          }
        }

        // At this point sVideoFile holds the last path tried, which lies in the log's directory.
        if (!bFileExists)
        {
          Dictionary<string, string> dictHeaders = gridHeader.DataSource as Dictionary<string, string>;
          string sVidFileName;
          if (dictHeaders != null && dictHeaders.TryGetValue("VideoFileName", out sVidFileName))
          {
            string sSourceDirectory = Path.GetDirectoryName(sVideoFile);
            sVideoFile = Path.Combine(sSourceDirectory, sVidFileName);
            bFileExists = File.Exists(sVideoFile);
          }
        }

        if (!bFileExists)
        {
          sVideoFile = null;
        }
      }
      VideoFile = sVideoFile;
    }

    /// <summary>
    /// Saves or restores the first legend box position. A saved point means a Custom position at
    /// that offset. On read, an absent or unparsable value leaves the sentinel (-1000, -1000),
    /// which selects the default TopLeft with zero offset. On write, the element is written only
    /// for a Custom position.
    /// </summary>
    private void ReadWriteLegendPosition(bool Read, XmlNode node)
    {
      System.Drawing.PointConverter converterPoint = new System.Drawing.PointConverter();
      string sElementName = "LegendPosition";
      string sData = "";

      var chart = chartData.ViewXY;

      LegendBoxXY legend = chart.LegendBoxes.First();

      if (Read)
      {
        sData = Xml.ReadChildElement<string>(node, sElementName, "");
        Point pt = new Point(-1000, -1000);
        try
        {
          pt = (Point)converterPoint.ConvertFromInvariantString(sData);
        }
        catch (Exception) { }

        // Convert from designer point to LCU coord
        if ( pt.X != -1000 || pt.Y != -1000 )
        {
          legend.Position = LegendBoxPositionXY.Custom;
          legend.Offset = new PointIntXY(pt.X, pt.Y);
        }
        else
        {
          // default top left
          legend.Position = LegendBoxPositionXY.TopLeft;
          legend.Offset = new PointIntXY(0, 0);
        }
      }
      else if (LegendBoxPositionXY.Custom == legend.Position)
      {
        // Convert from LCU coord to designer point
        try
        {
          // The offset is saved as an invariant "x, y" point string, the same form the read side
          // parses.
          Point pt = new Point(legend.Offset.X, legend.Offset.Y);
          sData = converterPoint.ConvertToInvariantString(pt);
        }
        catch (Exception) { }

        Xml.WriteChildElement<string>(node, sElementName, sData);
      }
    }

    #region IConsoleToolPanel Members

    /// <summary>
    /// Order matters on read: appearance properties first, then the data file, then the video and
    /// param selection that depend on the loaded file's params, then splitters and cursors.
    /// </summary>
    public void ReadWrite(bool Read, XmlNode node)
    {
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "AxisColor", this.AxisColor);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "AxisLabelsColor", this.AxisLabelsColor);
      Xml.ReadWritePropertyElement<Font>(Read, node, this, "AxisTitleFont", this.AxisTitleFont);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "InnerColor", this.InnerColor);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "InnerGradientColor", this.InnerGradientColor);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "OuterColor", this.OuterColor);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "OuterGradientColor", this.OuterGradientColor);
      Xml.ReadWritePropertyElement<bool>(Read, node, this, "GridVisible", this.GridVisible);
      Xml.ReadWritePropertyElement<int>(Read, node, this, "PointSize", this.PointSize);
      Xml.ReadWritePropertyElement<int>(Read, node, this, "LineThickness", this.LineThickness);
      Xml.ReadWritePropertyElement<Font>(Read, node, this, "TitleFont", this.TitleFont);
      Xml.ReadWritePropertyElement<Color>(Read, node, this, "TitleColor", this.TitleColor);
      Xml.ReadWritePropertyElement<YAxesLayout>(Read, node, this, "PanelAxesYLayout", this.PanelAxesYLayout);
      ReadWriteLegendPosition(Read, node);
      Xml.ReadWritePropertyElement<string>(Read, node, this, "SupportedVideoFormats", this.SupportedVideoFormats);
      // OnLoadFile runs synchronously here, so the file is open and its params are listed before
      // the saved video and selection are applied. A file with no node in the data tree is not
      // loaded.
      if (Read)
      {
        string sDataFile = Xml.ReadChildElement<string>(node, "DataFile", "");
        if (!String.IsNullOrWhiteSpace(sDataFile) && System.IO.File.Exists(sDataFile))
        {
          LoadFileEventArgs lfea = new LoadFileEventArgs(sDataFile);
          OnLoadFile(this, lfea);
        
          string sFileVideo = Xml.ReadChildElement<string>(node, "VideoFile", this.VideoFile);
          this.VideoFile = sFileVideo;
          ReadSelectedParams(node);
        }
        splitSelectView.SplitterPosition = Xml.ReadChildElement<int>(node, "splitSelectViewPosition", this.splitSelectView.SplitterPosition);
        splitHeaderParams.SplitterPosition = Xml.ReadChildElement<int>(node, "splitHeaderParamsPosition", this.splitHeaderParams.SplitterPosition);
        splitChartTable.SplitterPosition = Xml.ReadChildElement<int>(node, "splitChartTablePosition", this.splitChartTable.SplitterPosition);
        splitVideoChart.SplitterPosition = Xml.ReadChildElement<int>(node, "splitVideoChartPosition", this.splitVideoChart.SplitterPosition);
        splitDirFile.SplitterDistance = Xml.ReadChildElement<int>(node, "splitDirFileDistance", this.splitDirFile.SplitterDistance);
        
        // Cursors
        try
        {
          // -1 means the cursor was off when saved. Checking the menu item creates the cursor at
          // the popup point, and the saved value then replaces that position.
          double tCursorValue = Xml.ReadChildElement<double>(node, "cursorValueAtXAxis", -1d);
          if (tCursorValue >= 0)
          {
            this.menuShowCursorX.Checked = true;
            if (cursor != null)
            {
              cursor.ValueAtXAxis = tCursorValue;
            }
          }
          double tRefCursorValue = Xml.ReadChildElement<double>(node, "cursorRefValueAtXAxis", -1d);
          if (tRefCursorValue >= 0)
          {
            this.menuShowCursorRefX.Checked = true;
            if (cursorRef != null)
            {
              cursorRef.ValueAtXAxis = tRefCursorValue;
            }
          }
        }
        catch (Exception) { }
      }
      else
      {
        if (_fiCurrent != null)
        {
          Xml.WriteChildElement<string>(node, "DataFile", _fiCurrent.FullName);
        }
        Xml.WriteChildElement<string>(node, "VideoFile", this.VideoFile);
        Xml.WriteChildElement<int>(node, "splitSelectViewPosition", this.splitSelectView.SplitterPosition);
        Xml.WriteChildElement<int>(node, "splitHeaderParamsPosition", this.splitHeaderParams.SplitterPosition);
        Xml.WriteChildElement<int>(node, "splitChartTablePosition", this.splitChartTable.SplitterPosition);
        Xml.WriteChildElement<int>(node, "splitVideoChartPosition", this.splitVideoChart.SplitterPosition);
        Xml.WriteChildElement<int>(node, "splitDirFileDistance", this.splitDirFile.SplitterDistance);
        // Cursors
        Xml.WriteChildElement<double>(node, "cursorValueAtXAxis",   ((cursor != null)      && this.menuShowCursorX.Checked)    ? cursor.ValueAtXAxis    : -1d  );
        Xml.WriteChildElement<double>(node, "cursorRefValueAtXAxis",((cursorRef != null)   && this.menuShowCursorRefX.Checked) ? cursorRef.ValueAtXAxis : -1d  );
        
        // Now, the params...
        WriteSelectedParams(node);
      }
    }
    #endregion // IConsoleToolPanel Members

    #region Series and Params

    #region PointLineSeriesBase GetFirstSeriesAxisY()

    /// <summary>
    /// Returns the first series on the given series' Y axis; WriteSelectedParams stores its title
    /// as the axis to share. For a series alone on its axis this is the series itself. Returns null
    /// for a null series or an axis index outside YAxes.
    /// </summary>
    private PointLineSeriesBase GetFirstSeriesAxisY(PointLineSeriesBase series)
    {
      if (null == series)
      {
        return null;
      }

      if (series.AssignYAxisIndex < 0 || series.AssignYAxisIndex >= chartData.ViewXY.YAxes.Count)
          return null;

      AxisY axisY = chartData.ViewXY.YAxes[series.AssignYAxisIndex];
      IList<SeriesBaseXY> lseries = null;
      if (axisY != null)
      {
        lseries = chartData.ViewXY.GetSeriesOfAxisY(axisY);
      }

      return (lseries != null ? lseries.First() : null) as PointLineSeriesBase;
    }
    #endregion // GetFirstSeriesAxisY()

    #region WriteSelectedParams()
    /// <summary>
    /// Writes one Param element per grid column, in column order, as semicolon-separated fields:
    /// name, color, points visible, line visible and Y-axis param. Example:
    /// "Speed;Red;False;True;Speed". A param without a series, such as the timestamp, keeps only
    /// its name.
    /// </summary>
    void WriteSelectedParams(XmlNode node)
    {
      List<string> listSelectedParams = new List<string>();

      int indexParamX;
      GetSelectedParams(ref listSelectedParams, out indexParamX);

      XmlElement eParams = node.OwnerDocument.CreateElement("Params");
      XmlNode nodeParams = node.AppendChild(eParams);

      System.Drawing.ColorConverter converterColor = new System.Drawing.ColorConverter();

      foreach (string sParamData in listSelectedParams)
      {
        //Param
        XmlNode nodeParam = node.OwnerDocument.CreateNode(XmlNodeType.Element, "Param", "");

        int iParam = GetParamIndex(sParamData);
        // Fields after the name are appended only when the param has a series, so
        // RestoreSelectedParams must accept 1 to 5 fields.
        nodeParam.InnerText = sParamData;

        PointLineSeriesBase pls = GetSeries(iParam);
        if (null != pls)
        {
          // Color
          nodeParam.InnerText += ";" + converterColor.ConvertToInvariantString(pls.LineStyle.Color);

          // PointsVisible
          nodeParam.InnerText += ";" + pls.PointsVisible.ToString();

          // LineVisible
          nodeParam.InnerText += ";" + pls.LineVisible.ToString();

          // AxisY
          PointLineSeriesBase p = GetFirstSeriesAxisY(pls);
          if (null != p)
          {
            nodeParam.InnerText += ";" + p.Title.Text;
          }
        }
        nodeParams.AppendChild(nodeParam);
      }

      // ParamX
      XmlElement eParamX = node.OwnerDocument.CreateElement("ParamX");
      // Position of the X param in the saved list, or -1 when the X param has no grid column.
      eParamX.InnerText = indexParamX.ToString();
      node.AppendChild(eParamX);

      // PARAM COLUMNS
      XmlElement eParamColumns = node.OwnerDocument.CreateElement("ParamCols");
      XmlNode nodeParamCols = node.AppendChild(eParamColumns);
      // Visible param-grid columns in display order, restored by RestoreParamCols.
      foreach (var gc in this.gridViewParams.VisibleColumns)
      {
        XmlNode nodeCol = node.OwnerDocument.CreateNode(XmlNodeType.Element, "Col", "");
        nodeCol.InnerText = gc.FieldName;
        nodeParamCols.AppendChild(nodeCol);
      }

    }// WriteSelectedParams()
    #endregion


    #region ReadSelectedParams()
    /// <summary>
    /// Reads back what WriteSelectedParams wrote: the param entries, the X position and the column
    /// order. All are applied to the params of the currently loaded file.
    /// </summary>
    void ReadSelectedParams(XmlNode node)
    {
      List<string> listSelectedParams = new List<string>();
      XmlNodeList nodeParams = node.SelectNodes("Params/Param");
      foreach (XmlNode nodeParam in nodeParams)
      {
        listSelectedParams.Add(nodeParam.InnerText);
      }

      XmlNode nodeParamX = node.SelectSingleNode("ParamX");
      int indexParamX = -1;
      if (nodeParamX != null)
      {
        int.TryParse(nodeParamX.InnerText, out indexParamX);
      }

      RestoreSelectedParams(listSelectedParams, indexParamX);

      // PARAM Column Order
      List<string> listParamCols = new List<string>();
      XmlNodeList nodeParamCols = node.SelectNodes("ParamCols/Col");
      foreach (XmlNode nodeParamCol in nodeParamCols)
      {
        listParamCols.Add(nodeParamCol.InnerText);
      }

      RestoreParamCols(listParamCols);

    }// ReadSelectedParams()
    #endregion

    #region RestoreParamCols()
    /// <summary>
    /// Saved columns take their saved position; other columns follow, numbered upward from the
    /// saved count. Example: saved PARAMS and UNITS, with the grid also holding DESC, give DESC the
    /// visible index 2.
    /// </summary>
    void RestoreParamCols(List<string> listParamCols)
    {
      if (listParamCols.Count > 0)
      {
        int iParamColsAdded = listParamCols.Count;
        // Go through columns in grid
        for (int iGridCol = 0; iGridCol < this.gridViewParams.Columns.Count; iGridCol++)
        {
          GridColumn col = this.gridViewParams.Columns[iGridCol];

          // See if column exists in from list
          int iIndex = listParamCols.FindIndex(x => x == col.FieldName);
          col.VisibleIndex = (iIndex < 0) ? iParamColsAdded++ : iIndex;
        }
      }
    }// RestoreParamCols()
    #endregion

    #region GetDataDir()
    /// <summary>
    /// Reads the $DATADIR value through INI.INIRead into a 512-character buffer and removes one
    /// trailing backslash, so paths combined with it do not double the separator.
    /// </summary>
    string GetDataDir()
    {
      StringBuilder sb = new StringBuilder(512);
      INI.INIRead("", "NeverGonnaGetIt", "$DATADIR", sb, sb.Capacity);
      string sPath = sb.ToString();
      if (sPath.EndsWith("\\"))
      {
        sPath = sPath.Remove(sPath.Length - 1);
      }
      return sPath;
    } // GetDataDir()
    #endregion

    #region AddFileToTree
    /// <summary>
    /// The node key is the full path, so Nodes.Find can locate it, and the Tag is a FileInfo, which
    /// is how AfterSelect tells files from directories.
    /// </summary>
    private void AddFileToTree(string sFilePath, TreeNode tnDirParent)
    {
      string sTitle = Path.GetFileName(sFilePath);
      if (String.Compare(sTitle, LogSetupFileName, true) == 0)
      {
        return;
      }

      TreeNode tnChild = tnDirParent.Nodes.Add(sFilePath, sTitle, 2, 2);
      tnChild.Tag = new FileInfo(sFilePath);
    } // AddFileToTree()
    #endregion

    #region AddDirToTree
    /// <summary>
    /// With no parent this creates the root node, titled with the machine name. The key is the full
    /// path and the Tag a MyDirectoryInfo. Recursive mode adds all subdirectories before the files
    /// of each level.
    /// </summary>
    private void AddDirToTree(string sDirPath, TreeNode tnDirParent, bool bRecursive)
    {
      TreeNode tnThisDir;
      if (tnDirParent == null)
      {
        tnThisDir = treeViewDataDir.Nodes.Add(sDirPath, Environment.MachineName, 0, 0);
      }
      else
      {
        string sTitle = Path.GetFileName(sDirPath);
        tnThisDir = tnDirParent.Nodes.Add(sDirPath, sTitle, 1, 1);
      }

      MyDirectoryInfo diThisDir = new MyDirectoryInfo(sDirPath);
      tnThisDir.Tag = diThisDir;

      if (bRecursive) 
      {
        foreach (string dir in Directory.EnumerateDirectories(sDirPath))
        {
          AddDirToTree(dir, tnThisDir, true);
        }

        foreach (string sFilePath in diThisDir.EnumerateFiles())
        {
          AddFileToTree(sFilePath, tnThisDir);
        }
      }

    } // AddDirToTree()
    #endregion

    #region FillDataDirTree
    /// <summary>
    /// Builds the whole tree once at construction; later changes arrive through the watchers.
    /// </summary>
    private void FillDataDirTree()
    {
      AddDirToTree(_DataDir, null, true);
    } // FillDataDirTree()
    #endregion

    #region ParseDateTimeString
    /// <summary>
    /// The native parser gives seconds since 1970 UTC and a count of 100 µs units. Example: 1234
    /// units is 1,234,000 ticks, or 123.4 ms. The result is converted to local time.
    /// </summary>
    private bool ParseDateTimeString(string sValue, ref DateTime dtValue)
    {
      UInt32 seconds = 0;
      UInt32 x100uS = 0;
      bool bResult = ConsoleNativeUtil.DataLog_TimeStampFromString(sValue, ref seconds, ref x100uS);
      if (bResult)
      {
        DateTime dtUtc = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        dtUtc += new System.TimeSpan(0, 0, 0, (int)seconds, 0);

        // Each 100 µs unit is 1,000 ticks of 100 ns.
        uint uTicks = x100uS * 1000;
        dtUtc = dtUtc.AddTicks(uTicks);

        dtValue = dtUtc.ToLocalTime();
      }
      return bResult;
    } // ParseDateTimeString()
    #endregion

    #region OpenLogProgress()
    /// <summary>
    /// Loads a log with progress shown. It refuses while a load or conversion is already showing
    /// progress. It unloads the previous file, removes cursors and captures the plotted param names
    /// before ClearData, then opens the file on a worker thread. On the UI thread it reads headers
    /// and params, reselects the captured names, and looks for a video. Returns whether a handle is
    /// open.
    /// </summary>
    private bool OpenLogProgress(String sDatFilePath)
    {
      List<string> listSelectedParams = new List<string>();
      int indexParamX;

      if (_progress.Visible)
      {
        return false;
      }

      _progress.DisableCancel();
      _progress.ShowCenter(this.ParentForm);
      _progress.SetMarqueProgress("Loading data file...");
      _progress.SetProgress(0);

      CloseLog();

      // Remove the cursor... it will get recreated later.
      RemoveCursors();

      // The grid filter and find text are cleared during the load so that rows selected by name
      // are not hidden, and are set back afterwards.
      string sFilterString = gridViewParams.ActiveFilterString;
      string sFindFilter = gridViewParams.FindFilterText;
      bool bFiltering = (!String.IsNullOrEmpty(sFilterString) || !String.IsNullOrEmpty(sFindFilter));

      // Get the active filter just checkbox status not column visibility filter
      if (bFiltering)
      {
        gridViewParams.ActiveFilterString = null;
        gridViewParams.FindFilterText = null;
        gridViewParams.BeginUpdate();
      }
      // Names of the plotted params are captured before ClearData empties the grid, then reapplied
      // by name to the new file's params.
      GetSelectedParams(ref listSelectedParams, out indexParamX);

      // Let's explicitly not "CloseLog();" because it might be nice to
      // retain the selected param when another file is loaded.
      ClearData();

      chartData.Title.Text = Path.GetFileNameWithoutExtension(sDatFilePath);
      // The UI thread blocks in Join with a one-second timeout and steps the progress bar between
      // waits, so a slow .mf4 conversion still shows movement.
      Thread t = new Thread(OpenThread);
      t.Start(sDatFilePath);
      while (!t.Join(1000))
      {
        UpdateProgress(this, null);
      }
      // Header and param loading run only with an open handle. An exception unloads the file,
      // hides progress and returns false.
      try
      {
        if (IntPtr.Zero != _hDatFile)
        {
          LoadHeaders(); // Default tab
          LoadParams();
        }
      }
      catch (Exception)
      {
        CloseLog();
        _progress.Hide();

        if (bFiltering)
        {
          //restore the active filter just checkbox status not column visibility filter
          gridViewParams.EndUpdate();  
        }
        return false;
      }
      RestoreSelectedParams(listSelectedParams, indexParamX);
      _progress.Hide();

      // Locate video file
      LoadVideo(sDatFilePath);

      //restore the active filter just checkbox status not column visibility filter
      gridViewParams.ActiveFilterString = sFilterString;
      gridViewParams.FindFilterText = sFindFilter;

      if (bFiltering)
      {
        //restore the active filter just checkbox status not column visibility filter
        gridViewParams.EndUpdate();  
      }
      return (IntPtr.Zero != _hDatFile);
    } // OpenLogProgress()
    #endregion // OpenLogProgress()

    #region BlackboxConvertThread()
    /// <summary>
    /// Binary source for the Blackbox conversion, directly in the data directory.
    /// </summary>
    internal String BlackBoxFilePathBinary
    {
      get
      {
        return Path.Combine(_DataDir, BlackboxFileNameBinary);
      }
    }

    /// <summary>
    /// Output path of the conversion, in the folder named by the DRHoldForReviewDir setting.
    /// </summary>
    String BlackBoxFilePathDAT
    {
      get
      {
        string dataDir = INI.Read("DRHoldForReviewDir", @"$DATADIR\HoldForReview", "");
        return Path.Combine(dataDir, BlackboxFileNameDAT);
      }
    }

    /// <summary>
    /// Written by BlackboxConvertThread and read after Join: -1 when the tool could not start or
    /// did not finish in time, otherwise its exit code, where 0 means success.
    /// </summary>
    int _ConverterResult = -1;
    /// <summary>
    /// Runs the external converter on a worker thread and waits up to 10 × 60 × 1000 = 600,000 ms
    /// for it to exit.
    /// </summary>
    void BlackboxConvertThread(object o)
    {
      string sBlackBoxFile = BlackBoxFilePathDAT;
      string sArgs = "/silent /nobackup /g \"" + sBlackBoxFile + "\"";
      Process p = new Process
      {
        StartInfo = new ProcessStartInfo
        {
          FileName = "bbviewer.exe",
          Arguments = sArgs,
          WindowStyle = ProcessWindowStyle.Minimized
        }
      };

      try
      {
        if (p.Start())
        {
          // wait 10 min. A converter still running after the wait counts as failed (-1).
          _ConverterResult = p.WaitForExit(10 * 60 * 1000) ? p.ExitCode : -1;
        }
      }
      catch (Win32Exception)
      {
        // bbviewer.exe could not be started.
        _ConverterResult = -1;
      }
    } // BlackboxConvertThread()
    #endregion // BlackboxConvertThread()

    #region OnBlackboxConvert()
    /// <summary>
    /// Converts the Blackbox data with the same blocking-with-progress pattern as OpenLogProgress.
    /// The source check is skipped on distributed systems. It refuses while progress is already
    /// showing. Returns whether the converter exited with 0.
    /// </summary>
    internal bool OnBlackboxConvert()
    {
      // Check to see if the source file exists.
      if (!INI.IsSystemDistributed(INI.GetSystemType()) && !File.Exists(BlackBoxFilePathBinary))
      {
        MessageBox.Show(String.Format("Generation failed since {0} doesn't exist.", BlackBoxFilePathBinary));
        return false;
      }

      if (_progress.Visible)
      {
        MessageBox.Show(String.Format("Generation failed since {0} already converting/loading.", BlackBoxFilePathBinary));
        return false;
      }

      _progress.DisableCancel();
      _progress.ShowCenter(this.ParentForm);
      _progress.SetMarqueProgress("Generating Blackbox data file...");
      _progress.SetProgress(0);

      Thread t = new Thread(BlackboxConvertThread);
      t.Start();
      while (!t.Join(1000))
      {
        UpdateProgress(this, null);
      }

      _progress.Hide();

      // Success sends the same "$LoadFile;" command that OnMessage parses, naming the converted
      // file.
      if (_ConverterResult == 0)
      {
        Mailbox.Send(frmMain.MAILSLOT_NAME, frmMain.MAILSLOT_NAME, "$LoadFile;" + BlackBoxFilePathDAT);
      }
      else
      {
        XtraMessageBox.Show(string.Format("Failed to generate Blackbox.dat (error = {0})", _ConverterResult), ParentForm.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }
      return (_ConverterResult == 0);
    } // OnBlackboxConvert()

    #endregion // OnBlackboxConvert()

    #region OpenLog()
    /// <summary>
    /// Runs on the worker thread. The handle stays set only when DataLog_GetInfo succeeds and fills
    /// m_nDataRows and m_nDataCols; otherwise the file is unloaded and the handle reset to zero.
    /// </summary>
    private bool OpenLog(String sDatFilePath)
    {
      _hDatFile = ConsoleNativeUtil.DataLog_Load(sDatFilePath, true, "", "");
      if (ConsoleNativeUtil.DataLog_GetInfo(_hDatFile, ref m_nDataRows, ref m_nDataCols) != 0)
      {
        ConsoleNativeUtil.DataLog_Unload(_hDatFile);
        _hDatFile = IntPtr.Zero;
      }
      return (IntPtr.Zero != _hDatFile);
    } // OpenLog()
    #endregion // OpenLog()

    #region treeViewDataDir_AfterSelect
    /// <summary>
    /// Only nodes whose Tag is a FileInfo load. A new FileInfo replaces the cached one, so size and
    /// time reflect the file now. _fiCurrent changes and PropertyChanged fires only after a
    /// successful load.
    /// </summary>
    private void treeViewDataDir_AfterSelect(object sender, TreeViewEventArgs e)
    {
      FileInfo fi = e.Node.Tag as FileInfo;
      if (fi != null)
      {
        if (String.Compare(Path.GetFileName(fi.FullName), LogSetupFileName, true) == 0)
        {
          MessageBox.Show(String.Format(Properties.Resources.UNABLE_OPEN_FILE,LogSetupFileName));
          return;
        }

        fi = new FileInfo(fi.FullName);
        e.Node.Tag = fi;

        if (OpenLogProgress(fi.FullName))
        {
          _fiCurrent = fi;
          if (PropertyChanged != null)
          {
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentFileInfo"));
          }
        }
      }
    } // treeViewDataDir_AfterSelect()
    #endregion // treeViewDataDir_AfterSelect()

    #endregion

    // This is the timestamp index.
    private int _iParamX = -1;
    
    #region Utility Functions

    /// <summary>
    /// Solves the series at an X value and takes the midpoint of the Y range the line covers there.
    /// Example: YMin 4 and YMax 6 give 5. Returns false with 0 when the solve fails.
    /// </summary>
    private bool SolveValueAccurate(PointLineSeries series, double xValue, out double yValue)
    {
      yValue = 0;
      var r = series.SolveYValueAtXValue(xValue);
      if (LineSeriesSolveStatus.OK == r.SolveStatus)
      {
        yValue = (r.YMax + r.YMin) / 2d;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Pixel-based counterpart: solves the series at the cursor's screen column and converts the
    /// middle of the covered pixel span back to a value on the series' Y axis.
    /// </summary>
    private bool SolveValueCoarse(PointLineSeries series, double xValue, out double yValue)
    {
      AxisY axisY = chartData.ViewXY.YAxes[series.AssignYAxisIndex];
      AxisX axisX = chartData.ViewXY.XAxes[0];

      float xCoord = axisX.ValueToCoord(xValue, true);
      yValue = 0;

      var r = series.SolveYCoordAtXCoord((int)System.Math.Round(xCoord), false);
      if (LineSeriesSolveStatus.OK == r.SolveStatus)
      {
        float yCoord = (r.CoordBottom + r.CoordTop) / 2;

        // convert cursor Y coordinate to corresponding value using axisXY object
        if (!axisY.CoordToValue((int)System.Math.Round(yCoord), out yValue, true))
        {
          // Conversion failed
          return false;
        }
      }
      else
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// The chart's own render for this move is cancelled; UpdateCursorResult makes its changes
    /// inside its own BeginUpdate/EndUpdate.
    /// </summary>
    private void cursor_PositionChanged(object sender, PositionChangedEventArgs args)
    {
      args.CancelRendering = true;
      UpdateCursorResult();
    }

    /// <summary>
    /// Point markers take the line's current color, so a color changed since creation carries over
    /// to the points.
    /// </summary>
    private void menuShowPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DevExpress.XtraBars.BarCheckItem item = e.Item as DevExpress.XtraBars.BarCheckItem;
      int iParamTarget = (int)this.dataGridView1.Columns[_colTarget].Tag;
      PointLineSeriesBase plsTarget = GetSeries(iParamTarget);
      plsTarget.PointsVisible = item.Checked;
      plsTarget.PointStyle.Color1 = plsTarget.LineStyle.Color;
    }
    #endregion // Utility Functions
    #region gridViewParams_SelectionChanged

    /// <summary>
    /// Keeps plotted params in step with the checked rows: Add plots one row, Remove removes one,
    /// and Refresh reconciles the whole selection. Every case ends with CheckChartSize.
    /// </summary>
    private void gridViewParams_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
    {
      // The below logic will add/remove a single param that's been selected using 
      // a checkbox...
      switch(e.Action)
      {
      case System.ComponentModel.CollectionChangeAction.Add:
        // Past _nMaxSeries (32) checked rows, the new row is unchecked again and nothing is
        // plotted.
        if (gridViewParams.SelectedRowsCount > _nMaxSeries)
        {
          XtraMessageBox.Show(string.Format(Properties.Resources.DAT_FILE_SERIES_LIMIT_REACHED, _nMaxSeries), Properties.Resources.DAT_FILE_BROWSER_PANEL);
          gridViewParams.UnselectRow(e.ControllerRow);
          return;
        }
        else
        {
          AddParam(gridViewParams.GetDataSourceRowIndex(e.ControllerRow));
        }
        break;
      
      case System.ComponentModel.CollectionChangeAction.Remove:
        RemoveParam(gridViewParams.GetDataSourceRowIndex(e.ControllerRow));
        break;
      
      case System.ComponentModel.CollectionChangeAction.Refresh:
        // Over the limit, a bulk change is undone: rows that have a grid column are checked again,
        // and rows checked without a column are unchecked.
        int[] aiSelectedRows = gridViewParams.GetSelectedRows();
        if (gridViewParams.SelectedRowsCount > _nMaxSeries)
        {
          XtraMessageBox.Show(string.Format(Properties.Resources.DAT_FILE_SERIES_LIMIT_REACHED, _nMaxSeries), Properties.Resources.DAT_FILE_BROWSER_PANEL);
          // Keep the prior ones selected and discard the Ctrl-A action
          for (int i = dataGridView1.Columns.Count - 1; i >= 0; --i)
          {
            int iDataCol = (int)dataGridView1.Columns[i].Tag;
            int iVirtualRow = gridViewParams.GetRowHandle(iDataCol);
            if (!aiSelectedRows.Contains(iVirtualRow))
            {
              gridViewParams.SelectRow(iVirtualRow);
            }
          }
          foreach (int iSelectedRow in aiSelectedRows)
          {
            bool bNewlySelectedRow = true;
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
              int iDataCol = (int)col.Tag;
              int iVirtualRow = gridViewParams.GetRowHandle(iDataCol);
              bNewlySelectedRow = (iSelectedRow == iVirtualRow) ? false : bNewlySelectedRow;
              if (bNewlySelectedRow == false)
              {
                break;
              }
            }
            if (bNewlySelectedRow)
            {
              gridViewParams.UnselectRow(iSelectedRow);
            }
          }
          return;
        }
        else
        {
          // Remove all items unless in selected rows.
          List<int> remains = new List<int>();
          // Within the limit, columns whose param is not checked are removed, walking backwards
          // because removal shifts indexes; then checked params without a column are added.
          for (int i = dataGridView1.Columns.Count - 1; i >= 0; --i)
          {
            int iDataCol = (int)dataGridView1.Columns[i].Tag;
            if (!aiSelectedRows.Contains(iDataCol))
            {
              RemoveParam(iDataCol);
            }
            else
            {
              remains.Add(iDataCol);
            }
          }

          // Now add items that aren't already in list.
          for (int i = 0; i < aiSelectedRows.Length; ++i)
          {
            int iParam = gridViewParams.GetDataSourceRowIndex(aiSelectedRows[i]);
            if (!remains.Contains(iParam))
            {
              AddParam(iParam);
            }
          }
        }
        break;
      }
      CheckChartSize();
    }
    #endregion // gridViewParams_SelectionChanged
    #region Series Axis Configuration

    /// <summary>
    /// Per-param display state, keyed by param name in _mapParamToSettings. yaxis_param names the
    /// param whose Y axis this one shares, or null for its own axis.
    /// </summary>
    private class ParamSettings
    {
      public ParamSettings()
      {
      }
      public Color color;
      public bool showpoints;
      public bool showline;
      public string yaxis_param;
    }

    /// <summary>
    /// Outlives a single file: ClearData does not clear it, so colors and axis merges reapply when
    /// a param of the same name is plotted again.
    /// </summary>
    Dictionary<string, ParamSettings> _mapParamToSettings = new Dictionary<string, ParamSettings>();
    #endregion // Series Axis Configuration

    #region Loading Data File

    #region IsTime
    /// <summary>
    /// Compares against the Timestamp row found by LoadParams.
    /// </summary>
    internal bool IsTime(int iParam)
    {
      return (iParam == m_iParamTimestamp);
    } // IsTime()

    internal bool IsTimeAxisX
    { 
      get
      {
        return IsTime(_iParamX);
      }
    } // IsTimeAxisX
    #endregion // IsTime()

    #endregion // Loading Data File

    #region ParamX Helper Functions

    #region Methods & Properties
    /// <summary>
    /// Passing this to AssignParamX resets X to the timestamp without converting any series.
    /// LoadParams also stores it in _iParamX until a Timestamp row is found.
    /// </summary>
    int _PARAM_X_NONE = -1;
    /// <summary>
    /// Setting ParamX runs the full axis conversion in AssignParamX.
    /// </summary>
    internal int ParamX
    {
      get
      {
        return _iParamX;
      }
      set
      {
        AssignParamX(value);
      }
    }

    #region CreateAxis()
    /// <summary>
    /// Reuses the first Y axis with no series, otherwise creates a new one. The axis is reset to a
    /// numeric 0 to 100 range with auto Y-fit, takes the param's units as title and units, the
    /// given number format, and the panel's axis font, grid, color and label color.
    /// </summary>
    Arction.WinForms.Charting.Axes.AxisY CreateAxis(int iParam, string sFormatString)
    {
      AxisY newAxis = null;
      for (int i = 0; i < chartData.ViewXY.YAxes.Count; i++)
      {
        AxisY axisY = chartData.ViewXY.YAxes[i];
        int nSeries = chartData.ViewXY.GetSeriesOfAxisY(axisY).Count;
        if (0 == nSeries)
        {
          newAxis = axisY;
          break;
        }
      }

      if (newAxis == null)
      {
        newAxis = new AxisY(chartData.ViewXY, true);
      }
      newAxis.Visible = true;
      newAxis.ValueType = AxisValueType.Number;
      newAxis.SetRange(0, 100);
      newAxis.LabelsNumberFormat = sFormatString;
      newAxis.Title.Font = AxisTitleFont;
      newAxis.MajorGrid.Visible = GridVisible;
      newAxis.Title.Text = newAxis.Units.Text = GetParamUnits(iParam);
      newAxis.AllowAutoYFit = true;
      SetAxisColor(newAxis, AxisColor);
      SetAxisLabelsColor(newAxis, AxisLabelsColor);
      return newAxis;
    } // CreateAxis()
    #endregion // CreateAxis()

    #region GetParamFormat()
    /// <summary>
    /// Reads the number format from the param's grid column, so the param must already have a
    /// column.
    /// </summary>
    string GetParamFormat(int iParam)
    {
      DataGridViewColumn col = GetDataGridColumn(iParam);
      return col.DefaultCellStyle.Format;
    }
    #endregion // GetParamFormat()

    #region AssignParamX()
    /// <summary>
    /// Moves a param onto the X axis, with three cases. Time to param: the param's values become
    /// _aValuesX, and every other time series is rebuilt as an XY series on its own Y axis. Param
    /// to time: XY series are rebuilt as time series, and the old X param returns as a series
    /// unless it is the one being removed. Param to another param: all XY series are re-plotted
    /// against the new X values.
    /// </summary>
    private void AssignParamX(int iParamX, int iParamRemoving = -1)
    {
      if (_PARAM_X_NONE == iParamX)
      {
        _iParamX = this.m_iParamTimestamp;

        chartData.BeginUpdate();
        this.chartData.ViewXY.XAxes[0].ValueType = AxisValueType.DateTime;
        this.chartData.ViewXY.XAxes[0].Title.Text = Properties.Resources.DAT_FILE_TIME_AXIS_LABEL;
        chartData.EndUpdate();
        return;
      }

      chartData.BeginUpdate();

      bool bOldXIsTime = IsTime(_iParamX);
      bool bNewXIsTime = IsTime(iParamX);
      // All time series are cleared and the collection emptied, including the new X param's
      // series, whose values now live only in _aValuesX.
      if (bOldXIsTime && !bNewXIsTime)
      {
        PointLineSeries plsNewX = null;
        foreach (PointLineSeries pls in chartData.ViewXY.PointLineSeries)
        {
          if ((int)pls.Tag == iParamX)
          {
            plsNewX = pls;
            break;
          }
        }

        if (null == plsNewX)
        {
          return; // THIS SHOULD REALLY NEVER HAPPEN
        }
        _aValuesX = plsNewX.GetYValues();

        this.chartData.ViewXY.XAxes[0].ValueType = AxisValueType.Number;
        this.chartData.ViewXY.XAxes[0].Title.Text = GetParamName(iParamX);
        this.chartData.ViewXY.XAxes[0].Units.Text = GetParamUnits(iParamX);
        this.chartData.ViewXY.XAxes[0].LabelsNumberFormat = GetParamFormat(iParamX);
        
        // Now loop through all of the others and convert them.
        foreach (PointLineSeries pls in chartData.ViewXY.PointLineSeries)
        {
          AxisY axisY = chartData.ViewXY.YAxes[pls.AssignYAxisIndex];

          if (plsNewX != pls)
          {
            var plsFl = CreateSeriesXY((int)pls.Tag, axisY, pls.GetYValues());
            plsFl.LineStyle.Color = plsFl.PointStyle.Color1 = pls.LineStyle.Color;
            plsFl.LineStyle.Width = pls.LineStyle.Width;

            pls.Clear();
          }
          else
          {
            pls.Clear();
          }
        }

        chartData.ViewXY.PointLineSeries.Clear();
      }
      else if ((false == bOldXIsTime) && bNewXIsTime)
      {
        // The old X param comes back on a fresh axis, built from _aValuesX, unless iParamRemoving
        // names it.
        this.chartData.ViewXY.XAxes[0].ValueType = AxisValueType.DateTime;
        this.chartData.ViewXY.XAxes[0].Title.Text = Properties.Resources.DAT_FILE_TIME_AXIS_LABEL;
        if (iParamRemoving != _iParamX)
        {
          var axisCreated = CreateAxis(_iParamX, this.chartData.ViewXY.XAxes[0].LabelsNumberFormat);
          CreateSeriesTime(_iParamX, axisCreated, _aValuesX);
        }
       
        foreach (FreeformPointLineSeries plsFl in chartData.ViewXY.FreeformPointLineSeries)
        {
          AxisY axisY = chartData.ViewXY.YAxes[plsFl.AssignYAxisIndex];
          var plsTime = CreateSeriesTime((int)plsFl.Tag, axisY, plsFl.GetYValues());
          plsTime.LineStyle.Color = plsTime.PointStyle.Color1 = plsFl.LineStyle.Color;
          plsTime.LineStyle.Width = plsFl.LineStyle.Width;
          plsFl.Clear();
        }
 
        chartData.ViewXY.FreeformPointLineSeries.Clear();
      }
      else if((false == bOldXIsTime) && (iParamX != _iParamX))
      {
        FreeformPointLineSeries plsNewX = null;
        foreach (FreeformPointLineSeries pls in chartData.ViewXY.FreeformPointLineSeries)
        {
          if ((int)pls.Tag == iParamX)
          {
            plsNewX = pls;
            break;
          }
        }
 
        if (null != plsNewX)
        {
          // Every other XY series is re-plotted against the new X values, keeping its Y values.
          double[] newXData = plsNewX.GetYValues();
 
          // Now loop through all of the others and convert them.
          foreach (FreeformPointLineSeries pls in chartData.ViewXY.FreeformPointLineSeries)
          {
            if (plsNewX != pls)
            {
              double[] aValues = pls.GetYValues();
 
              // Get the series
              pls.Clear();
              pls.AddPoints(newXData, aValues, false);
            }
            else
            {
              // Assign the original as a parameter.
              this.chartData.ViewXY.XAxes[0].Title.Text = pls.Title.Text;
              this.chartData.ViewXY.XAxes[0].Units.Text = GetParamUnits(iParamX);

              // Create the new X Series
              pls.Clear();
              // The new X param's series is reused for the old X param: it now plots the old
              // _aValuesX against the new X, takes the old param's tag, title and saved settings,
              // and its axis takes the new X units.
              pls.AddPoints(newXData, _aValuesX, false);

              pls.Tag = _iParamX;

              // Color the replaced value...
              string sParamTargetTitle = GetParamName(_iParamX);
              ParamSettings ps = GetNextSeriesSettings(sParamTargetTitle);

              pls.LineStyle.Color = pls.PointStyle.Color1 = ps.color;
              pls.LineVisible = ps.showline;
              pls.PointsVisible = ps.showpoints;
 
              // The title...
              pls.Title.Text = sParamTargetTitle;

              AxisY axisY = chartData.ViewXY.YAxes[pls.AssignYAxisIndex];
              axisY.Title.Text = axisY.Units.Text = GetParamUnits(iParamX);
            }
          }
          // _aValuesX only changes after all series have been rebuilt from the old array.
          _aValuesX = newXData;
        }
      }
      // After the conversion _iParamX holds the new X, and its saved axis merge is cleared, since
      // an X param sits on no Y axis.
      _iParamX = iParamX;

      #region Removing selection title from _mapParamToSettings
      string sParamTitle = GetParamName(_iParamX);
      if (_mapParamToSettings.ContainsKey(sParamTitle))
      {
        _mapParamToSettings[sParamTitle].yaxis_param = null;
      }
      #endregion

      // Conversions can leave axes without series; these are dropped and the view is refit.
      RemoveEmptyAxes();
      chartData.ViewXY.ZoomToFit();
      chartData.EndUpdate();
    }
    #endregion // AssignParamX()
    #endregion // Methods & Properties

    /// <summary>
    /// Checking makes the column's param the X axis. Unchecking returns to the timestamp, but only
    /// when that column is the current X.
    /// </summary>
    private void menuCheckAxisX_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DevExpress.XtraBars.BarCheckItem chkitem = e.Item as DevExpress.XtraBars.BarCheckItem;
      DataGridViewColumn colTarget = this.dataGridView1.Columns[_colTarget];
      if (chkitem.Checked)
      {
        AssignParamX((int)colTarget.Tag);
      }
      else
      {
        if (_iParamX == (int)colTarget.Tag)
        {
          AssignParamX(this.m_iParamTimestamp);
        }
      }
    }
    #endregion // ParamX Helper Functions
    #region BarMenuItems

    private void menuResetGraph_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      this.chartData.ViewXY.ZoomToFit();
      this.chartData.Invalidate();
    }

    /// <summary>
    /// The chosen color goes to both line and points and is saved in the param's settings.
    /// </summary>
    private void menuParamColor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      ColorDialog cd = new ColorDialog();
      int iParamTarget = (int)this.dataGridView1.Columns[_colTarget].Tag;
      PointLineSeriesBase pls = GetSeries(iParamTarget);
      cd.Color = pls.LineStyle.Color;
      if (DialogResult.OK == cd.ShowDialog())
      {
        pls.PointStyle.Color1 = pls.LineStyle.Color = cd.Color;

        string sParamTitle = GetParamName(iParamTarget);
        _mapParamToSettings[sParamTitle].color = cd.Color;
      }
    }

    /// <summary>
    /// Turning the cursor on creates the value annotation and a red cursor that snaps to points.
    /// Turning it off detaches the handler and removes both from the chart.
    /// </summary>
    private void menuShowCursorX_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DevExpress.XtraBars.BarCheckItem item = e.Item as DevExpress.XtraBars.BarCheckItem;
      if (item.Checked)
      {
        cursorValueDisplay = new AnnotationXY(chartData.ViewXY, chartData.ViewXY.XAxes[0], chartData.ViewXY.YAxes[0]);
        cursorValueDisplay.Style = AnnotationStyle.CircleDown;
        cursorValueDisplay.LocationCoordinateSystem = CoordinateSystem.RelativeCoordinatesToAxes;
        cursorValueDisplay.LocationRelativeOffset.X = 130;
        cursorValueDisplay.LocationRelativeOffset.Y = -100;

        cursorValueDisplay.Sizing = AnnotationXYSizing.Automatic;
        cursorValueDisplay.TextStyle.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Regular);
        cursorValueDisplay.TextStyle.Color = Color.Black;
        cursorValueDisplay.Text = "";
        cursorValueDisplay.Fill.Color = Color.White;
        cursorValueDisplay.Fill.GradientColor = System.Drawing.Color.FromArgb(120, Color.Cyan);
        cursorValueDisplay.BorderVisible = false;
        cursorValueDisplay.TargetMoveByMouse = false;
        cursorValueDisplay.Visible = true;
        chartData.ViewXY.Annotations.Add(cursorValueDisplay);

        cursor = new LineSeriesCursor(chartData.ViewXY, chartData.ViewXY.XAxes[0]);
        chartData.ViewXY.LineSeriesCursors.Add(cursor);
        cursor.PositionChanged += _LineSeriesCursor_PositionChangedHandler;


        // The cursor starts at the last double-click X; if that point does not map to an axis
        // value, it starts at the middle of the visible range.
        double dValue;
        if (!chartData.ViewXY.XAxes[0].CoordToValue(_ptPopup.X, out dValue, true, true))
        {
          dValue = (chartData.ViewXY.XAxes[0].Maximum + chartData.ViewXY.XAxes[0].Minimum) / 2;
        }

        cursor.ValueAtXAxis = dValue;
        cursor.LineStyle.Color = System.Drawing.Color.FromArgb(150, Color.Red);
        cursor.SnapToPoints = true;
        cursor.TrackPoint.Color1 = System.Drawing.Color.FromArgb(150, Color.White);
      }
      else
      {
        cursor.PositionChanged -= _LineSeriesCursor_PositionChangedHandler;
        chartData.ViewXY.LineSeriesCursors.Remove(cursor);
        chartData.ViewXY.Annotations.Remove(cursorValueDisplay);
      }
    }

    /// <summary>
    /// Reference cursor in gray. While it is on the chart, UpdateCursorResult shows differences
    /// from it.
    /// </summary>
    private void menuShowCursorRefX_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      DevExpress.XtraBars.BarCheckItem item = e.Item as DevExpress.XtraBars.BarCheckItem;
      if (item.Checked)
      {
        cursorRef = new LineSeriesCursor(chartData.ViewXY, chartData.ViewXY.XAxes[0]);
        chartData.ViewXY.LineSeriesCursors.Add(cursorRef);
        cursorRef.PositionChanged += _LineSeriesCursor_PositionChangedHandler;


        double dValue;
        if (!chartData.ViewXY.XAxes[0].CoordToValue(_ptPopup.X, out dValue, true, true))
        {
          dValue = (chartData.ViewXY.XAxes[0].Maximum + chartData.ViewXY.XAxes[0].Minimum) / 2;
        }

        cursorRef.ValueAtXAxis = dValue;
        cursorRef.LineStyle.Color = System.Drawing.Color.FromArgb(150, Color.Gray);
        cursorRef.SnapToPoints = true;
        cursorRef.TrackPoint.Color1 = System.Drawing.Color.White;
      }
      else
      {
        cursorRef.PositionChanged -= _LineSeriesCursor_PositionChangedHandler;
        chartData.ViewXY.LineSeriesCursors.Remove(cursorRef);
      }
      UpdateCursorResult();
    }

    /// <summary>
    /// Rebuilds the annotation text: one line per time series with its value at the main cursor,
    /// then a time line, and finally syncs the video when paused. Does nothing until the main
    /// cursor has been created.
    /// </summary>
    private void UpdateCursorResult()
    {
      bool bAccurate = true;

      if (null == cursorValueDisplay)
      {
        return;
      }
      chartData.BeginUpdate();

      // The annotation points at the cursor X and at the bottom edge of the plot area in axis 0
      // values.
      RectangleF rcMargin = chartData.ViewXY.GetMarginsRect();
      double dValueAtYBottom;
      chartData.ViewXY.YAxes[0].CoordToValue(rcMargin.Bottom, out dValueAtYBottom, true);
      cursorValueDisplay.TargetAxisValues.X = this.cursor.ValueAtXAxis;
      cursorValueDisplay.TargetAxisValues.Y = dValueAtYBottom;


      double dValue = 0;
      StringBuilder sbAbove = new StringBuilder();
      string fmt = "{0}: {1,12:#####.###} {2}";
      bool bAnything = false;

      string s = "";
      // Supports only PointLineSeries too.
      bool bDelta = chartData.ViewXY.LineSeriesCursors.Contains(cursorRef);
      double dValueRef = 0;
      foreach (var pls in chartData.ViewXY.PointLineSeries)
      {
        // Series titles are hidden while the accurate readout is shown and visible in coarse mode.
        pls.Title.Visible = (!bAccurate);
        bool bRetval = false;
        s = "";

        if (bAccurate)
        {
          bRetval = SolveValueAccurate(pls, cursor.ValueAtXAxis, out dValue);
        }
        else
        {
          bRetval = SolveValueCoarse(pls, cursor.ValueAtXAxis, out dValue);
        }

        // Both cursors must solve for a difference to be shown.
        if (bDelta)
        {
          // Both cursors must solve for a difference to be shown.
          if (bAccurate)
          {
            bRetval &= SolveValueAccurate(pls, cursorRef.ValueAtXAxis, out dValueRef);
          }
          else
          {
            bRetval &= SolveValueCoarse(pls, cursorRef.ValueAtXAxis, out dValueRef);
          }
        }

        int iParam = (int)pls.Tag;

        string sSeriesName = GetParamName(iParam);
        string sUnits = GetParamUnits(iParam);
        string sFormat = GetParamFormat(iParam);
        // Each value uses its param's grid format. Example: with format F2, value 12.5 and
        // reference 10.0, the line reads "ΔSpeed: 2.50 km/h".
        fmt = "{0}: {1:" + sFormat + "} {2}";

        if (bRetval)
        {
          bAnything = true;
          s = String.Format(fmt, sSeriesName, dValue - dValueRef, sUnits);
        }
        else
        {
          s = String.Format(fmt, sSeriesName, "---", sUnits);
        }

        if (bDelta)
        {
          sbAbove.Append('Δ');
        }
        sbAbove.AppendLine(s);
      }

      // Outside delta mode the reference stays 0, so the time line shows the absolute cursor time.
      double dCommonTimeRef = 0d;
      sbAbove.AppendLine("");
      if (bDelta)
      {
        sbAbove.Append('Δ');
        dCommonTimeRef = cursorRef.ValueAtXAxis;
      }
      sbAbove.AppendLine("Time: " + this.chartData.ViewXY.XAxes[0].TimeString(cursor.ValueAtXAxis - dCommonTimeRef, "HH:mm:ss.fffff"));
      cursorValueDisplay.Text = sbAbove.ToString();
      cursorValueDisplay.Visible = bAnything && bAccurate;
      chartData.EndUpdate();

      // Outside a trackbar drag, with the video paused on a time axis, the video seeks to the
      // cursor time relative to m_dtVideoStart and the grid row follows.
      if (!_bMouseDownTracker)
      {
        if (checkButtonVidPlayPause.Checked == false && IsTimeAxisX)
        {
          DateTime dtValue = chartData.ViewXY.XAxes[0].AxisValueToDateTime(cursor.ValueAtXAxis);
          DateTime dtStart = m_dtVideoStart;
          TimeSpan tsOffset = dtValue - dtStart;
          SetPosition(tsOffset.TotalSeconds);
          UpdateTrackerPosition(tsOffset.TotalSeconds);

          ShowCurrentRow();
        }
      }
    }
    #endregion // BarMenuItems

    #region RestoreMergedAxes()
    /// <summary>
    /// Reapplies saved axis merges after params are restored. A merge is skipped for the X param.
    /// It is dropped when the target param is missing, and dropped when units differ, unless mixing
    /// is on and the merged param has empty units. Axes are only cleaned up and refit when
    /// something merged.
    /// </summary>
    void RestoreMergedAxes(int iParamX)
    {
      bool bMerged = false;
      foreach (string sParamKey in _mapParamToSettings.Keys)
      {
        ParamSettings ps = _mapParamToSettings[sParamKey];
        if (ps != null)
        {
          // find the param key in this list.
          // we're gonna merge the sParamKey to yaxis_param.
          if (!String.IsNullOrEmpty(ps.yaxis_param))
          {
            int iOriginalParam = GetParamIndex(sParamKey);
            if (iOriginalParam != iParamX)
            {
              PointLineSeriesBase plsOrig = GetSeries(iOriginalParam);
              if (null != plsOrig)
              {
                AxisY axisY = chartData.ViewXY.YAxes[plsOrig.AssignYAxisIndex];

                // GetParamIndex returns -1 for a name not in the current file's params.
                int iMergeParam = GetParamIndex(ps.yaxis_param);
                if (iMergeParam == -1)
                {
                  // Merge param not found.  User chose X.
                  ps.yaxis_param = null;

                  axisY.Title.Text = axisY.Units.Text = GetParamUnits(iOriginalParam);
                }
                else
                {
                  PointLineSeriesBase plsMerge = GetSeries(iMergeParam);
                  if (null != plsMerge)
                  {
                    string sNewUnits = GetParamUnits(iMergeParam);
                    string sUnits = GetParamUnits(iOriginalParam);
                    // When units differ, the merge is cleared in the settings, and the series
                    // keeps its own axis, titled with its units.
                    if (sUnits != sNewUnits)
                    {
                      if (!(_bAxisMixEmptyUnits && String.IsNullOrEmpty(sUnits)))
                      {
                        // The units don't match, so keep the axis separate.
                        _mapParamToSettings[sParamKey].yaxis_param = null;
                        axisY.Title.Text = axisY.Units.Text = sUnits;
                        continue;
                      }
                    }
                    plsOrig.AssignYAxisIndex = plsMerge.AssignYAxisIndex;
                    bMerged = true;
                  }
                }
              }
            }
          }
        }
      }
      if (bMerged)
      {
        RemoveEmptyAxes();
        chartData.ViewXY.ZoomToFit();
      }
    }
    #endregion // RestoreMergedAxes()

    #region RestoreSelectedParams()
    /// <summary>
    /// Applies a saved param list to the current file. Entries are parsed into settings, their rows
    /// are checked (which plots them through SelectionChanged), X is assigned after all series
    /// exist, and saved axis merges are redone. The param grid is disabled meanwhile.
    /// </summary>
    void RestoreSelectedParams(List<string> listSelectedParams, int idxParamX)
    {
      if ((0 == listSelectedParams.Count))
      {
        return;
      }

      // The X param defaults to the timestamp; only an idxParamX inside the list picks another.
      int iParamX = this.m_iParamTimestamp; // x time axis by default.
      if ((-1 < idxParamX) && (idxParamX < listSelectedParams.Count) )
      {
        string sParamX = listSelectedParams[idxParamX];
        iParamX = GetParamIndex(sParamX);
      }

      chartData.BeginUpdate();
      this.gridParams.Enabled = false;

      foreach (string sParamData in listSelectedParams)
      {
        System.Drawing.ColorConverter cc = new System.Drawing.ColorConverter();
        // Entries are "name;color;points;line;axis". Example: "Speed;Red;False;True;Rpm" gives
        // red, no points, line shown and a merge onto Rpm's axis.
        string[] arrsParamData = sParamData.Split(new char[] { ';' });
        string sParam = arrsParamData[0];
        ParamSettings ps = new ParamSettings();
        ps.color = System.Drawing.Color.Red;
        ps.showpoints = false;
        ps.showline = true;

        // Fields are read from the back, so an entry with only a name and color keeps the defaults
        // for the rest.
        if (arrsParamData.Length > 4)
        {
          // AxisY
          ps.yaxis_param = arrsParamData[4];
        }

        if (arrsParamData.Length > 3)
        {
          ps.showpoints = Boolean.Parse(arrsParamData[2]);
          ps.showline = Boolean.Parse(arrsParamData[3]);
        }

        // The settings entry is stored only when the entry has a color; a name-only entry such as
        // the timestamp leaves the map alone.
        if (arrsParamData.Length > 1)
        {
          // Using Color.FromName does not support RGBA. Must use invariant converter!
          string sColor = arrsParamData[1];
          ps.color = (Color)cc.ConvertFromInvariantString(sColor);
          _mapParamToSettings.Add(sParam, ps);
        }

        // A name not present in this file is skipped.
        int iParam = GetParamIndex(sParam);
        if (-1 != iParam)
        {
          gridViewParams.SelectRow(gridViewParams.GetRowHandle(iParam));
        }
      }

      // Must assign X axis last so the Y values can get hooked right!
      AssignParamX(iParamX);

      // Now merge the Y axes that share a saved axis param.
      RestoreMergedAxes(iParamX);

      this.gridParams.Enabled = true;
      chartData.EndUpdate();
    }
    #endregion // RestoreSelectedParams()


    #region GetParamIndex()
    /// <summary>
    /// Case-insensitive linear search of the PARAMS column; returns the first matching row index,
    /// or -1 when nothing matches or no data source is set.
    /// </summary>
    private int GetParamIndex(string sParamName)
    {
      int iRet = -1;
      if (null == this.gridViewParams.DataSource)
      {
        return -1;
      }

      DataTable dt = (this.gridViewParams.DataSource as DataView).Table;
      for (int i = 0; (i < dt.Rows.Count) && (-1 == iRet); ++i)
      {
        if (String.Compare(dt.Rows[i].Field<string>("PARAMS"), sParamName, true) == 0)
        {
          iRet = i;
        }
      }

      return iRet;
    } // GetParamIndex()
    #endregion // GetParamIndex()

    #region GetParamRow()
    /// <summary>
    /// An index outside the table, or a missing data source, yields null, because the exception is
    /// caught.
    /// </summary>
    private DataRow GetParamRow(int iParam)
    {
      DataRow drRet = null;
      try
      {
        drRet = (this.gridViewParams.DataSource as DataView).Table.Rows[iParam];
      }
      catch (Exception)
      {
      }
      return drRet;
    } // GetParamRow()
    #endregion // GetParamRow()


    #region GetParamDataCol()
    /// <summary>
    /// The Index field holds the native column number stored by LoadParams; returns -1 for an
    /// unknown param.
    /// </summary>
    private int GetParamDataCol(int iParam)
    {
      DataRow dr = GetParamRow(iParam);
      if (null == dr)
      {
        return -1;
      }
      return dr.Field<int>("Index");
    } // GetParamDataCol()
    #endregion // GetParamDataCol()

    #region GetParamName()
    /// <summary>
    /// Empty string for an unknown param, which AddParam and AddGridColumn treat as a reason to
    /// skip.
    /// </summary>
    private string GetParamName(int iParam)
    {
      DataRow dr = GetParamRow(iParam);
      if (null == dr)
      {
        return "";
      }
      return dr.Field<string>("PARAMS");
    } // GetParamName()
    #endregion // GetParamName()

    #region GetParamUnits()
    private string GetParamUnits(int iParam)
    {
      DataRow dr = GetParamRow(iParam);
      if (null == dr)
      {
        return "";
      }
      return dr.Field<string>("UNITS");
    } // GetParamUnits()
    #endregion // GetParamUnits()

    #region GetParamHeaderText()
    /// <summary>
    /// Joins the row's header fields with newlines, from the column before Index down to column 0.
    /// LoadParams reversed the header rows, so this gives them back in the native order. Example:
    /// columns C, B, A, Index give "A\nB\nC" read from the last field first, that is "A", then "B",
    /// then "C".
    /// </summary>
    private string GetParamHeaderText(int iParam)
    {
      DataRow dr = GetParamRow(iParam);
      int i = (dr.Table.Columns.Count - 1);
      string sRetval = dr.Field<string>(i - 1);
      for (int j = i - 2; j >= 0; j--)
      {
        sRetval += "\n";
        sRetval += dr.Field<string>(j);
      }
      return sRetval;
    } // GetParamHeaderText()
    #endregion // GetParamHeaderText()

    #region AddGridColumn()
    /// <summary>
    /// Adds a virtual grid column named after the param, with the param index in Tag.
    /// ExportDataFile looks params up by this name.
    /// </summary>
    private void AddGridColumn(int iParam, Type typeData, string sFormatString)
    {
      string sParamName = GetParamName(iParam);
      if (string.IsNullOrEmpty(sParamName)) 
      {
        return;
      }

      string sHeaderText = GetParamHeaderText(iParam);
      // The initial header text uses underscores for spaces and is replaced by the multi-line
      // header text afterwards.
      string sColumnName = sHeaderText.Replace(' ', '_');
      int idxColumn = dataGridView1.Columns.Add(sParamName, sColumnName);
      DataGridViewColumn gridCol = dataGridView1.Columns[idxColumn];
      gridCol.Tag = iParam;
      gridCol.ValueType = typeData;
      dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.ColumnHeader);
      gridCol.HeaderText = sHeaderText;
      gridCol.DefaultCellStyle.Format = sFormatString;

      // The virtual grid gets its row count from the first column added: the rows read into
      // _aTimestamps, which are thinned like every column. Later columns share that count.
      if (dataGridView1.Columns.Count == 1)
      {
        dataGridView1.RowCount = (null != _aTimestamps) ? _aTimestamps.Length : 0;
      }
    } // AddGridColumn()
    #endregion // AddGridColumn()

    /// <summary>
    /// Returns the saved settings for the name, or creates and stores defaults with the next
    /// palette color. The palette index advances in both cases and wraps after 32, so index 31 is
    /// followed by 0.
    /// </summary>
    private ParamSettings GetNextSeriesSettings(string sParamName)
    {
      Color clrNext = _listSeriesColors[m_iNextColor];
      ParamSettings ps;
      if (!_mapParamToSettings.TryGetValue(sParamName, out ps))
      {
        ps = new ParamSettings();
        ps.color = clrNext;
        ps.showline = true;
        ps.showpoints = false;
        _mapParamToSettings.Add(sParamName, ps);
      }

      m_iNextColor++;
      if (m_iNextColor >= _listSeriesColors.Length)
      {
        m_iNextColor = 0;
      }

      return ps;
    }

    #region CreateSeriesXY()
    /// <summary>
    /// XY series: X values come from _aValuesX, so dValues must have the same thinned length.
    /// </summary>
    private FreeformPointLineSeries CreateSeriesXY(int iParam, AxisY axisY, double[] dValues)
    {
      FreeformPointLineSeries fpls = new FreeformPointLineSeries(chartData.ViewXY, chartData.ViewXY.XAxes[0], axisY);
      InitSeries(iParam, fpls);
      fpls.AddPoints(_aValuesX, dValues, false);
      chartData.ViewXY.FreeformPointLineSeries.Add(fpls);
      return fpls;
    }
    #endregion // CreateSeriesXY()

    #region CreateSeriesTime()
    /// <summary>
    /// Time series: X values come from _aTimestamps, so dValues must have the same thinned length.
    /// </summary>
    private PointLineSeries CreateSeriesTime(int iParam, AxisY axisY, double[] dValues)
    {
      PointLineSeries pls = new PointLineSeries(chartData.ViewXY, chartData.ViewXY.XAxes[0], axisY);
      InitSeries(iParam, pls);
      pls.AddPoints(_aTimestamps, dValues, false);
      chartData.ViewXY.PointLineSeries.Add(pls);
      return pls;
    }
    #endregion // CreateSeriesTime()

    /// <summary>
    /// Common series setup. The Tag holds the param index, which GetSeries and the grid rely on;
    /// color and visibility come from the param's settings, and the line width and point size from
    /// the panel properties.
    /// </summary>
    private void InitSeries(int iParam, PointLineSeriesBase ls)
    {
      string sParamName = GetParamName(iParam);
      ls.Title.Text = sParamName;
      ls.Tag = iParam;
      ls.LineStyle.Width = LineThickness;

      // Color which will cycle through available colors.
      ParamSettings ps = GetNextSeriesSettings(sParamName);
      ls.LineStyle.Color = ls.PointStyle.Color1 = ps.color;
      ls.LineVisible = ps.showline;
      ls.PointsVisible = ps.showpoints;
      ls.PointStyle.Width = ls.PointStyle.Height = PointSize;
    }

    /// <summary>
    /// Each new series gets its own Y axis; merges happen later through the Y-axis menu or
    /// RestoreMergedAxes.
    /// </summary>
    private void AddPlotSeries(int iParam, double[] dValues, string sFormatString)
    {
      chartData.BeginUpdate();

      Arction.WinForms.Charting.Axes.AxisY axisY = CreateAxis(iParam, sFormatString);

      if (IsTimeAxisX)
      {
        CreateSeriesTime(iParam, axisY, dValues);
      }
      else
      {
        CreateSeriesXY(iParam, axisY, dValues);
      }
      chartData.ViewXY.ZoomToFit();
      chartData.EndUpdate();
    }
    
    /// <summary>
    /// Plots a param and adds its grid column. Params that already have a column or have no name
    /// are ignored. The first call after a load also reads the thinned timestamps and the video
    /// start time.
    /// </summary>
    private void AddParam(int iParam)
    {
      bool bEnabled = gridParams.Enabled;
      
      // First check to see if it already exists
      foreach (DataGridViewColumn col in dataGridView1.Columns)
      {
        if ((int)col.Tag == iParam)
        {
          return;
        }
      }

      string sParamName = GetParamName(iParam);
      if (string.IsNullOrEmpty(sParamName)) 
      { 
        return; 
      }

      string sFormatString = "";
      bool bAdd = true;
      
      // The gridParams isn't always updating the selected elemnet (which demands that we disable it first)
      if (bEnabled)
      {
        gridParams.Enabled = false;
      }
      dataGridView1.SuspendLayout();
      
      // First, check if this is the initial file load where strings will be loaded for Time.
      if (null == _aTimestamps)
      {
        // Timestamps come from the row with param index 1, read with the same thinning as every
        // other column.
        System.Type typeData;
        LoadColumnData(TimestampChannelName, 1, ref sFormatString, out typeData, out _aTimestamps);
        ReadStartTime();
      }

      // Second, 
      // get the column headers data and type.
      double[] aValues = null;
      Type type;
      // The timestamp gets a column with a date format but no series, because it is the time axis
      // itself.
      if (iParam == 1)
      {
        type = typeof(DateTime);
        sFormatString = "yyyy/MM/dd HH:mm:ss.fffff";
      }
      else
      {
        LoadColumnData(sParamName, iParam, ref sFormatString, out type, out aValues);
        // A column whose first value is neither a date nor a number yields no values and gets no
        // column.
        bAdd = (aValues != null);
      }
      // Now, create data grid view columns with appropriate type
      if (bAdd)
      {
        // The grid is hidden while the column is added and auto-sized, then shown again.
        dataGridView1.Visible = false;

        // If the datagridview does NOT autosize the columns the
        // performance takes a huge hit.
        AddGridColumn(iParam, type, sFormatString);

        dataGridView1.Visible = true;

        // Third, plot the series.
        if (aValues != null)
        {
          AddPlotSeries(iParam, aValues, sFormatString);
        }
        
      }
      dataGridView1.ResumeLayout();
      dataGridView1.Invalidate();

      gridParams.Enabled = bEnabled;

      // With a video shown, place the cursor at the current video position.
      if ((splitVideoChart.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both) && !menuShowCursorX.Checked)
      {
        // With a video shown and no cursor yet, the cursor is turned on at the current video
        // position. Otherwise the readout is simply refreshed.
        double d = m_Player.GetPosition();
        menuShowCursorX.Checked = true;
        SetPosition(d);
        UpdateChartCursorPosition(d);
        ShowCurrentRow();
      }
      else
      {
        UpdateCursorResult();
      }
    } // AddParam()

    #region RemoveEmptyAxes()
    /// <summary>
    /// Collects axes without series while walking backwards, then removes them. When axis 0 is the
    /// only axis left, it stays and only its units text is cleared, so the chart keeps one Y axis.
    /// </summary>
    void RemoveEmptyAxes()
    {
      List<AxisY> axes = new List<AxisY>();
      for (int i = this.chartData.ViewXY.YAxes.Count - 1; i >= 0; i--)
      {
        AxisY axis = this.chartData.ViewXY.YAxes[i];
        IList<SeriesBaseXY> lseries = chartData.ViewXY.GetSeriesOfAxisY(axis);
        int count = lseries.Count;
        if (0 == count)
        {
          // Keep at least one axis.
          if ((0 == i) && (chartData.ViewXY.YAxes.Count == 1))
          {
            // At least this one should stay...
            axis.Units.Text = "";
            continue;
          }
          axes.Add(axis);
        }
      }
      foreach (AxisY axis in axes)
      {
        chartData.ViewXY.YAxes.Remove(axis);
      }
    } // RemoveEmptyAxes()
    #endregion // RemoveEmptyAxes()

    #region GetDataGridColumn()
    /// <summary>
    /// Linear search by Tag; null when the param has no column.
    /// </summary>
    private DataGridViewColumn GetDataGridColumn(int iParam)
    {
      DataGridViewColumn colRet = null;
      foreach (DataGridViewColumn col in dataGridView1.Columns)
      {
        if (iParam == (int)col.Tag)
        {
          colRet = col;
          break;
        }
      }
      return colRet;
    } // GetDataGridColumn()
    #endregion // GetDataGridColumn()

    /// <summary>
    /// Separates series from one axis. With bUpdateSettings, the removed param's merge is cleared.
    /// If its series is still on the chart, it gets a new axis. Any series merged under it also
    /// gets its own axis. Empty axes are dropped last.
    /// </summary>
    private void RemoveParamFromAxis(string sParamRemove, int iAxisYSeriesRemove, bool bUpdateSettings = true)
    {
      AxisY axisY = chartData.ViewXY.YAxes[iAxisYSeriesRemove];
      if (null == axisY)
      {
        return;
      }

      IList<SeriesBaseXY> lseries = chartData.ViewXY.GetSeriesOfAxisY(axisY);
      int iParamRemove = GetParamIndex(sParamRemove);
      PointLineSeriesBase plsRemove = GetSeries(iParamRemove);

      // When RemoveParam calls this, the series is already off the chart, so GetSeries returns
      // null and only series merged under it move.
      if (bUpdateSettings)
      {
        _mapParamToSettings[sParamRemove].yaxis_param = null;
        for (int i = 0; i < lseries.Count; i++)
        {
          // PointLineSeries with a time X axis, FreeformPointLineSeries with a param on X.
          PointLineSeriesBase pls = (PointLineSeriesBase)lseries[i];

          ParamSettings ps = _mapParamToSettings[pls.Title.Text];
          if (plsRemove == pls)
          {
            AxisY axisYnew = CreateAxis(iParamRemove, GetParamFormat(iParamRemove));
            pls.AssignYAxisIndex = chartData.ViewXY.YAxes.IndexOf(axisYnew);
            ps.yaxis_param = null;
          }
          else
          {
            if (ps.yaxis_param == sParamRemove)
            {
              int iParam = GetParamIndex(pls.Title.Text);
              AxisY axisYnew = CreateAxis(iParam, GetParamFormat(iParam));
              pls.AssignYAxisIndex = chartData.ViewXY.YAxes.IndexOf(axisYnew);
              axisYnew.Title.Text = axisYnew.Units.Text = GetParamUnits(iParam);
              ps.yaxis_param = null;
            }
          }
        }
      }

      RemoveEmptyAxes();
    }

    #region RemoveParam()
    /// <summary>
    /// Removes a param's series and grid column. The X param leaves the X axis through AssignParamX
    /// instead. bUpdateSettings false, as used by ClearData, keeps saved merges. Param index 1 only
    /// loses its grid column.
    /// </summary>
    private void RemoveParam(int iParam, bool bUpdateSettings = true)
    {
      bool bEnabled = gridParams.Enabled;
      
      if (1 != iParam) // If the param isn't the time param, then get it from the series...
      {
        PointLineSeriesBase pls = GetSeries(iParam);
        // The X param has no series of its own, but it still has to leave the X axis.
        if ((null == pls) && (iParam != _iParamX))
        {
          return;
        }
        // Axis index and title are read before the series is removed.
        int iAxisYSeriesRemove = (null != pls) ? pls.AssignYAxisIndex : -1;
        string sParamRemove = (null != pls) ? pls.Title.Text : "";

        // The gridParams isn't always updating the selected elemnet (which demands that we disable it first)
        if (bEnabled)
        {
          gridParams.Enabled = false;
        }
        chartData.BeginUpdate();
        // Need to check if it's the X param to remove and if it is...
        if (iParam == _iParamX)
        {
          AssignParamX(this.m_iParamTimestamp, iParam);
        }
        else if (null != pls)
        {
          if (IsTimeAxisX)
          {
            chartData.ViewXY.PointLineSeries.Remove(pls as PointLineSeries);
          }
          else
          {
            chartData.ViewXY.FreeformPointLineSeries.Remove(pls as FreeformPointLineSeries);
          }
          RemoveParamFromAxis(sParamRemove, iAxisYSeriesRemove, bUpdateSettings);
        }

        // NOW, reset the cursors... The logic of clearning everything and refreshing
        // will fix up the cursors so they're in a sane place and can be used.
        bool bCursorX = this.menuShowCursorX.Checked;
        bool bCursorRefX = this.menuShowCursorRefX.Checked;
        // Cursors are turned off and on again so they rebuild against the remaining series; they
        // stay off when no series is left.
        if (bCursorX || bCursorRefX)
        {
          this.menuShowCursorX.Checked = this.menuShowCursorRefX.Checked = false;
          
          if (this.chartData.ViewXY.GetAll2DSeries().Count > 0)
          {
            this.menuShowCursorX.Checked = bCursorX;
            this.menuShowCursorRefX.Checked = bCursorRefX;
          }
        }

        chartData.EndUpdate();
        chartData.ViewXY.ZoomToFit();
        
        // The series is disposed only after the chart stops using it.
        if (null != pls)
        {
          pls.Dispose();
        }
      }

      // Need to hide the column for this.
      dataGridView1.SuspendLayout();
      // Removing the column shrinks the virtual grid; the row count stays as set from the
      // timestamps.
      DataGridViewColumn col = GetDataGridColumn(iParam);
      if(col!=null)
        dataGridView1.Columns.Remove(col);
      dataGridView1.ResumeLayout(true);

      gridParams.Enabled = bEnabled;
    } // RemoveParam()
    #endregion // RemoveParam()



    #endregion // Series and Params

    #region LoadXYZ...
    /// <summary>
    /// Worker thread body for OpenLogProgress. It sets _sDatFilePath, converting an .mf4 first, and
    /// opens the log. A converter that fails to start or runs past 10 minutes leaves no file open.
    /// </summary>
    void OpenThread(object o)
    {
      string sFilePath = (string)o;
      _sDatFilePath = sFilePath;
      // The converted file replaces only the extension with .tmp, so CloseLog deletes it when the
      // log closes.
      if (String.Compare(Path.GetExtension(sFilePath), Mdf4FileExtension, true) == 0)
      {
        // Convert the MDF4 file to a temporary data file next to it.
        _sDatFilePath = Path.GetDirectoryName(sFilePath) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(sFilePath) + ConvertedFileExtension;
        string args = "\"" + sFilePath + "\" \"" + _sDatFilePath + "\"";
        Process proc = new Process
        {
          StartInfo = new ProcessStartInfo
          {
            FileName = "Mdf2Dat.exe",
            Arguments = args,
            WindowStyle = ProcessWindowStyle.Minimized
          }
        };

        try
        {
          if (!proc.Start())
          {
            return;
          }
        }
        catch (Win32Exception)
        {
          // Mdf2Dat.exe could not be started.
          return;
        }
        if (!proc.WaitForExit(10 * 60 * 1000)) // wait 10 min. mdf4 conversion might take a min or so
        {
          return;
        }
      }
      // Sets _hDatFile, read by the UI thread after Join.
      OpenLog(_sDatFilePath);
    } // OpenThread()

    /// <summary>
    /// Sets m_dtVideoStart. It finds the trigger channel named by the VideoTriggerChan header or
    /// INI setting and counts the rows before its first value above 0.5. That count is passed as
    /// the final argument of the timestamp read. Example: trigger values 0, 0, 1 give 2. With no
    /// trigger, or no value above 0.5, the count is 0.
    /// </summary>
    private void ReadStartTime()
    {
      string sTriggerChanName;

      // Headers come from LoadHeaders, which runs before any AddParam, so this is filled for an
      // open file.
      Dictionary<string, string> dictHeaders = gridHeader.DataSource as Dictionary<string, string>;

      if (!dictHeaders.TryGetValue("VideoTriggerChan", out sTriggerChanName))
      {
        sTriggerChanName = INI.Read("VideoTriggerChan", "", "");
      }

      StringBuilder sb = new StringBuilder(RDB.RDBGetMaxStrLength() + 1);

      int iRowOffset = 0;
      double dVal = 0;

      if (!String.IsNullOrEmpty(sTriggerChanName))
      {
        // The search runs over visible grid rows, so it finds the trigger only when its row passes
        // any active filter.
        int iTriggerParamRow = -1;
        // Find a param with this name
        for (int iRow = 0; iRow < gridViewParams.RowCount && -1 == iTriggerParamRow; iRow++)
        {
          string sParamName = GetParamName(gridViewParams.GetDataSourceRowIndex(iRow));
          
          if (String.Compare(sParamName, sTriggerChanName, true) == 0)
          {
            iTriggerParamRow = iRow;
          }
        }

        if (-1 != iTriggerParamRow)
        {
          // iTriggerParamRow is a visible grid row, and GetParamDataCol takes a data-table index.
          int iTriggerParamDataCol = GetParamDataCol(gridViewParams.GetDataSourceRowIndex(iTriggerParamRow));
          if (-1 != iTriggerParamDataCol)
          {
            int iRetOpen = ConsoleNativeUtil.DataLog_ColumnOpen(_hDatFile, iTriggerParamDataCol);
            if (0 == iRetOpen)
            {
              int iRetRead = 0;
              // An empty value keeps the last dVal, which is at most 0.5 here, so it counts as a
              // row before the trigger.
              while ((0 == iRetRead) && (dVal <= 0.5))
              {
                iRetRead = ConsoleNativeUtil.DataLog_ColumnReadNextValue(_hDatFile, sb, sb.Capacity, 0);
                if (0 == iRetRead)
                {
                  string sVal = sb.ToString();
                  if (sVal.Length > 0)
                  {
                    double.TryParse(sVal, out dVal);
                  }

                  if (dVal <= 0.5d)
                  {
                    iRowOffset++;
                  }
                }
              }
              ConsoleNativeUtil.DataLog_ColumnClose(_hDatFile);
            }
          }
        }
      }
      // A channel that never exceeds 0.5 uses the first row.
      if (dVal <= 0.5)
      {
        iRowOffset = 0;
      }
      // The timestamp is native column 1.
      int iRetOpen2 = ConsoleNativeUtil.DataLog_ColumnOpen(_hDatFile, 1);
      if (0 == iRetOpen2)
      {
        if (0 == ConsoleNativeUtil.DataLog_ColumnReadNextValue(_hDatFile, sb, sb.Capacity, iRowOffset))
        {
          string sVal = sb.ToString();
          ParseDateTimeString(sVal, ref m_dtVideoStart);
        }
        ConsoleNativeUtil.DataLog_ColumnClose(_hDatFile);
      }
    }

    /// <summary>
    /// Reads one native column into doubles plus their original strings. The first non-empty value
    /// sets the type: a date in column 1, a number, or anything else, which ends reading with no
    /// values. With bSkip the column is thinned; export passes false to read every row.
    /// </summary>
    private void LoadColumnData(IntPtr hDatFile, string sParamName, bool bSkip, int nDataRows, bool setChart, ref string sFormatString, out System.Type typeData, out double[] aValues, out string[] aValueStrings)
    {
      
      aValues = null;
      aValueStrings = null; // String values to append to the header grid
      sFormatString = "";
      typeData = null;
      int iParam = GetParamIndex(sParamName);
      int iDatacol = GetParamDataCol(iParam);
      if (-1 == iDatacol)
      {
        return;
      }

      StringBuilder sb = new StringBuilder(RDB.RDBGetMaxStrLength() + 1);
      string sVal;
      double dVal;
      DateTime dtVal = new DateTime();
      int iRowStart = 0;
      int iRowSkip = 0;
      int iMaxRows = nDataRows;
      // Thinning keeps at most _nMaxPlotPoints rows. Example: 2,500,000 rows give iRowSkip =
      // 2,500,000 / 1,000,001 = 2 and iMaxRows = 2,500,000 / 3 = 833,333; 500,000 rows give
      // iRowSkip 0 and keep all.
      if (bSkip)
      {
        int iDelta = nDataRows - iRowStart;
        iRowSkip = (iDelta / (_nMaxPlotPoints + 1));
        iMaxRows = iDelta / (iRowSkip + 1);
      }

      if (0 != ConsoleNativeUtil.DataLog_ColumnOpen(hDatFile, iDatacol))
      {
        return;
      }

      int iMember = 0;
      int iRetVal;
      // The final argument is 0 for the first read and iRowSkip for all later ones. Reading stops
      // on a nonzero native result or after iMaxRows values.
      while (0 == (iRetVal = ConsoleNativeUtil.DataLog_ColumnReadNextValue(hDatFile, sb, sb.Capacity, iRowStart)))
      {
        if (iMember >= iMaxRows) 
        {
          break;
        }

        sVal = sb.ToString();
        // After the first value, an empty value keeps its row (0, or the timestamp before it), so
        // later values stay on their own rows.
        if ((sVal.Length > 0) || (iMember > 0))
        {
          // Leading empty values are skipped, so the first non-empty value becomes row 0.
          dVal = 0;
          if (0 == iMember)
          {
            // From here on, reads use the thinning step.
            iRowStart = iRowSkip;
            if (1 == iDatacol)
            {
              if (ParseDateTimeString(sVal, ref dtVal))
              {
                if (setChart)
                {
                  chartData.ViewXY.XAxes[0].SetDateOrigin(dtVal);
                }
                typeData = typeof(DateTime);
                // Arrays are sized only when the first value parses as the expected type;
                // otherwise typeData stays null and the loop ends on the next branch.
                aValues = new double[iMaxRows];
                aValueStrings = new string[iMaxRows];
              }
            }
            else if (double.TryParse(sVal, out dVal))
            {
              //Extract the number of decimal places to determine format
              int iFormatDecimalIndex, iFormatDecimalIndexExp;
              int iDecPlaces = 0;
              iFormatDecimalIndex = sVal.LastIndexOf('.');
              iFormatDecimalIndexExp = sVal.Length; // The last character or the 'e' if there is one
              int iFoundE = sVal.LastIndexOf("e", StringComparison.OrdinalIgnoreCase);
              if (-1 != iFoundE)
              {
                iFormatDecimalIndexExp = iFoundE;
              }

              if (-1 != iFormatDecimalIndex)
              {
                // The decimal count is the number of digits after the '.', up to the end of the
                // string or to the exponent. Example: "12.340" gives 6 - 2 - 1 = 3, so the format
                // is "F3"; "1.5e3" gives 3 - 1 - 1 = 1, so "F1".
                iDecPlaces = iFormatDecimalIndexExp - iFormatDecimalIndex - 1;
              }
              
              typeData = typeof(double);
              sFormatString = "F" + iDecPlaces;
              aValues = new double[iMaxRows];
              aValueStrings = new string[iMaxRows]; // for the gridcontroldisplay
            }
            else
            {
              typeData = typeof(string);
            }
          }

          // An empty value after the first parses to 0 and keeps its row.
          if (typeData == typeof(double))
          {
            double.TryParse(sVal, out dVal);
            aValues[iMember] = dVal;
            aValueStrings[iMember] = sVal; // Keep the value string to preserve its precision
            iMember++;
          }
          else if (typeData == typeof(DateTime))
          {
            if (1 == iDatacol)
            {
              ParseDateTimeString(sVal, ref dtVal);
              double dTimeAxisValue = this.chartData.ViewXY.XAxes[0].DateTimeToAxisValue(dtVal);
              aValues[iMember] = dTimeAxisValue;
              aValueStrings[iMember] = sVal;
              iMember++;
            }
          }
          else
          {
            // Any other type ends reading, leaving aValues null, so the column is not plotted.
            break;
          }
        }
      }

      if (null != aValues)
      {
        // The arrays are sized from the computed row count, but reading can end early, for example
        // on a short file. Only aValues is trimmed to the number actually read, so
        // aValueStrings can keep null entries at its end.
        if (iMaxRows != iMember)
        {
          System.Array.Resize(ref aValues, iMember);
        }
      }

      ConsoleNativeUtil.DataLog_ColumnClose(hDatFile);
    }

    private void LoadColumnData(string sParamName, int iParam, ref string sFormatString, out System.Type typeData, out double[] aValues)
    {
      string[] aValueStrings = null;
      LoadColumnData(_hDatFile, sParamName, true, m_nDataRows, true, ref sFormatString, out typeData, out aValues, out aValueStrings);
    }

    #endregion

    #region LoadParams()
    /// <summary>
    /// Builds the param table from the open log. Column names come from the header lines of native
    /// column 4, reversed. One row is made per native column that is column 1 or whose first data
    /// value is numeric. Index stores the native column number, and the Timestamp row sets
    /// m_iParamTimestamp and _iParamX.
    /// </summary>
    void LoadParams()
    {
      _iParamX = _PARAM_X_NONE;

      StringBuilder sb = new StringBuilder(RDB.RDBGetMaxStrLength() + 1);
      // The header lines of native column 4 name the table columns, so every column is expected to
      // have as many header lines.
      ConsoleNativeUtil.DataLog_GetColumn(_hDatFile, 4, sb, sb.Capacity);

      String sHeaderRows = sb.ToString();
      sb.Clear();
      char[] chSepHdr = { '\n' };
      String[] separatingHeaderStrings = sHeaderRows.Split(chSepHdr);
      // Reversing puts the last header line first. GetParamHeaderText reverses again when it
      // builds grid headers.
      String[] asHeaderRows = separatingHeaderStrings.Reverse().ToArray();

      int iHeaderRowCount = asHeaderRows.Length;

      DataTable dt = new DataTable();
      for (int iHeaderRow = 0; iHeaderRow < iHeaderRowCount; iHeaderRow++)
      {
        dt.Columns.Add(asHeaderRows[iHeaderRow]);
      }
      DataColumn dcIndex = dt.Columns.Add("Index", System.Type.GetType("System.Int32"));

      String[] asFixedHeaders = new String[] { "Data Set", TimestampChannelName, "Log Name", "Log Type" };

      #region Now process the real data columns
      StringCollection colnames = new StringCollection();
      int iColRetVal;
      iColRetVal = ConsoleNativeUtil.DataLog_ColumnOpen(_hDatFile, 0);
      if (0 != iColRetVal)
      {
        return;
      }

      iColRetVal = ConsoleNativeUtil.DataLog_ColumnReadNextValue(_hDatFile, sb, sb.Capacity, 0);
      if (0 != iColRetVal)
      {
        return;
      }

      #region For Each Data Column (single-row obtained)
      for (int iDataCol = 0; iDataCol < m_nDataCols; iDataCol++)
      {
        ConsoleNativeUtil.DataLog_ColumnRowGetValue(_hDatFile, iDataCol, sb, sb.Capacity);
        string sFirstDatRow = sb.ToString();

        // Skip any column which does not have a numeric value
        // IE if it's not the first column (time stamp) or has a number
        double dVal;
        // Only the first data row is read for this test; the timestamp column is kept although its
        // value is a date.
        if ((1 == iDataCol) || (double.TryParse(sFirstDatRow, out dVal)))
        {
          ConsoleNativeUtil.DataLog_GetColumn(_hDatFile, iDataCol, sb, sb.Capacity);
          string sHeaderLines = sb.ToString();
          sb.Clear();
          String[] asDatHeaderValues = sHeaderLines.Split(chSepHdr).Reverse().ToArray();

          #region Fix Log Name and Log Type
          // Columns 0 to 3 get fixed names in header field 1, so native column 1 is always named
          // Timestamp.
          if (iDataCol < asFixedHeaders.Length)
          {
            asDatHeaderValues[1] = asFixedHeaders[iDataCol];
          }
          // Constraint... make sure Log Name and Log Type are unique
          while (colnames.Contains(asDatHeaderValues[1]))
          {
            // Duplicate names get trailing spaces until unique. Example: a second "Temp" becomes
            // "Temp ".
            asDatHeaderValues[1] += " ";
          }
          #endregion // Fix Log Name and Log Type

          #region Add Units row
          // Add to Grid<string>
          DataRow dr = dt.NewRow();
          for (int iHeaderRow = 0; iHeaderRow < asDatHeaderValues.Length; iHeaderRow++)
          {
            dr.SetField(asHeaderRows[iHeaderRow], asDatHeaderValues[iHeaderRow]);
          }
          dr.SetField(dcIndex, iDataCol);
          // The row index before Add is the index this row will have.
          if (TimestampChannelName == dr.Field<string>("PARAMS"))
          {
            // We need to do find the index of this item to know
            // where we'll have to default back to when 
            m_iParamTimestamp = dt.Rows.Count;
            _iParamX = m_iParamTimestamp;
          }
          // Add to Grid<string>
          dt.Rows.Add(dr);
          #endregion // Add Units row

          #region (Optional) Create Default Column
          colnames.Add(asDatHeaderValues[1]);
          #endregion // (Optional) Create Default Column
        }
      }

      #endregion // For Each Data Column (single-row obtained)
      #endregion // Now process the real data columns

      ConsoleNativeUtil.DataLog_ColumnClose(_hDatFile);

      #region Create/Remove Grid Columns
      // Grid columns 0 and 1 are the designer's PARAMS and UNITS; from index 2, existing columns
      // are renamed or new ones added for each further header row, and extra columns are removed
      // below.
      for (int iGridCol = 2; iGridCol < iHeaderRowCount; iGridCol++)
      {
        string sHeader = asHeaderRows[iGridCol];
        GridColumn col;
        if (iGridCol >= gridViewParams.Columns.Count)
        {
          col = this.gridViewParams.Columns.AddVisible(sHeader);
        }
        else
        {
          col = gridViewParams.Columns[iGridCol];
        }
        col.Caption = col.FieldName = sHeader;
      }
      for (int iGridCol = this.gridViewParams.Columns.Count - 1; iGridCol >= iHeaderRowCount; --iGridCol)
      {
        this.gridViewParams.Columns.RemoveAt(iGridCol);
      }
      #endregion // Create/Remove Grid Columns

      #region Assign DataSource and RefreshDataSource
      gridParams.DataSource = dt;
      gridParams.RefreshDataSource();
      #endregion // Assign DataSource and RefreshDataSource

      this.gridViewParams.Columns["PARAMS"].BestFit();
      // Header height fits one text line per header row plus 6 pixels.
      dataGridView1.ColumnHeadersHeight = (dataGridView1.Font.Height * (iHeaderRowCount)) + 6;
    } // LoadParams()
    #endregion // LoadParams()

    #region ExportDataFile()
    /// <summary>
    /// Writes the plotted params to a tab-separated log: the loaded header lines, a PARAMS line, a
    /// UNITS line, then one DATA line per timestamp. All rows are read unthinned from a second
    /// handle on _sDatFilePath. Values are written as the original strings, so precision is kept.
    /// Errors are reported in a message box.
    /// </summary>
    public void ExportDataFile(string dataFilePath)
    {
      try
      {
        using (StreamWriter sw = new StreamWriter(dataFilePath, false, Encoding.Default))
        {

          //Headers, already copied
          foreach(string item in lHeaders)
          {
            sw.WriteLine(item);
          }

          //Checked parms
          StringBuilder sb = new StringBuilder("1\t\t\t" + "\t" + "PARAMS");
          // The timestamp column is left out of these lines; its values go into the second field
          // of each data line.
          foreach (DataGridViewTextBoxColumn column in dataGridView1.Columns)
          {
            if (!column.Name.Equals(TimestampChannelName, StringComparison.CurrentCultureIgnoreCase)) // Skip the timestamp but we get from original
            {
              sb.Append("\t" + column.Name);
            }
          } 
          sw.WriteLine(sb.ToString());

          //Checked units
          sb = new StringBuilder("1\t\t\t" + "\t" + "UNITS");
          foreach (DataGridViewTextBoxColumn column in dataGridView1.Columns)
          {
            if (!column.Name.Equals(TimestampChannelName, StringComparison.CurrentCultureIgnoreCase)) // Skip the timestamp but we get from original
            {
              int i = GetParamIndex(column.Name);
              sb.Append("\t" + GetParamUnits(i));
            }         
          }
          sw.WriteLine(sb.ToString());

          // Loop through to add only the checked values
          IntPtr hExport = ConsoleNativeUtil.DataLog_Load(_sDatFilePath, true, "", "");
          // A separate handle keeps the displayed file's column cursor untouched; it is unloaded
          // again when reading fails.
          int iRows = 0, iCols = 0;
          if (ConsoleNativeUtil.DataLog_GetInfo(hExport, ref iRows, ref iCols) != 0)
          {
            ConsoleNativeUtil.DataLog_Unload(hExport);
            hExport = IntPtr.Zero;
          }

          if (hExport != IntPtr.Zero)
          {
            //Set the head array with data
            List<string[]> lStrDats = new List<string[]>();
            double[] aValues = null;
            string[] aValueStrings = null;
            string sFormatString = "";
            foreach (DataGridViewTextBoxColumn column in dataGridView1.Columns)
            {
              aValues = null;
              aValueStrings = null;
              sFormatString = "";
              string sCurName = column.Name;
              if (!sCurName.Equals(TimestampChannelName, StringComparison.CurrentCultureIgnoreCase)) // Skip the timestamp but we get from original
              {
                Type type;
                // Parsed values are only a check here; the strings are what get written.
                LoadColumnData(hExport, sCurName, false, iRows, false, ref sFormatString, out type, out aValues, out aValueStrings);
                if (aValues != null)
                {
                  lStrDats.Add(aValueStrings);
                }
              }
            }

            //Do the timestamp 
            LoadColumnData(hExport, TimestampChannelName, false, iRows, false, ref sFormatString, out Type typeTime, out aValues, out aValueStrings);
            int i = 0;

            foreach (string timestamp in aValueStrings)
            {
              //foreach column, check for the [i] value
              sb = new StringBuilder("1\t" + timestamp + "\tLog\tT\tDATA");
              // A column with fewer values than timestamps writes empty fields for the missing
              // rows.
              foreach (string[] item in lStrDats)
              {
                string sVal = "";
                if (i < item.Length)
                {
                  sVal = item[i];
                }
                sb.Append("\t" + sVal);
              }
              sw.WriteLine(sb.ToString());
              i++;
            }
            ConsoleNativeUtil.DataLog_Unload(hExport);
          }

        }
      }
      catch (Exception ex)
      {
        DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.Resources.UNABLE_SAVE_FILE, dataFilePath, ex.Message), Properties.Resources.DAT_FILE_BROWSER_PANEL);
      }
      
    }// ExportDataFile()
    #endregion

    #region ClearData()
    /// <summary>
    /// Removes every plotted param without changing saved settings, resets the data arrays and
    /// empties grid and selection. Exceptions are swallowed, so a partial clear still lets the load
    /// go on.
    /// </summary>
    private void ClearData()
    {
      // First, disable the gridParams so it doesn't go unzipping the set params before we're done
      // This backup the params...
      try
      {
        List<int> listHoldColumnParams = new List<int>();
        foreach (DataGridViewColumn col in dataGridView1.Columns)
        {
          listHoldColumnParams.Add((int)col.Tag);
        }

        #region CLEAR CHART/GRID
        this.gridParams.Enabled = false;
        this.chartData.BeginUpdate();
        // bUpdateSettings false keeps axis merges for the next file.
        foreach (int iParamClear in listHoldColumnParams)
        {
          RemoveParam(iParamClear, false);
        }
        this.chartData.EndUpdate();
        #endregion // CLEAR CHART/GRID

        #region Cleanup Arrays
        // Clearing _aTimestamps makes the next AddParam reload timestamps and video start.
        _aTimestamps = null;
        _aValuesX = null;
        #endregion // Cleanup Arrays

        #region RESTORE PARAMS
        dataGridView1.Columns.Clear();
        this.gridViewParams.ClearSelection();
        #endregion // RESTORE PARAMS

        this.gridParams.Enabled = true;
      }
      catch (Exception)
      {
      }
    } // ClearData()

    #endregion // ClearData()
    #region CloseXYZ...
    /// <summary>
    /// Unloads the open log, deletes it when it is a converted .tmp file, and resets the handle.
    /// Does nothing when no file is open.
    /// </summary>
    private void CloseLog()
    {
      if (IntPtr.Zero != _hDatFile)
      {
        ConsoleNativeUtil.DataLog_Unload(_hDatFile);

        if (String.Compare(Path.GetExtension(_sDatFilePath), ConvertedFileExtension, true) == 0)
        {
          File.Delete(_sDatFilePath);
        }

        _hDatFile = IntPtr.Zero;
      }
    }

    #endregion
    #region Header Loading
    /// <summary>
    /// Reads headers by index until the native call returns nonzero. The first value of a duplicate
    /// key is kept, and lHeaders gets only lines whose keys were new. Any other exception ends
    /// reading with what was collected.
    /// </summary>
    private void LoadHeaders()
    {
      Dictionary<string, string> dictHeaders = new Dictionary<string, string>();
      StringBuilder sbKey = new StringBuilder(512);
      StringBuilder sbVal = new StringBuilder(1024);
      int iHr = 0;
      try
      {
        lHeaders.Clear();
        while (ConsoleNativeUtil.DataLog_GetHeader(_hDatFile, iHr, sbKey, sbKey.Capacity, sbVal, sbVal.Capacity) == 0)
        {
          try
          {
            dictHeaders.Add(sbKey.ToString(), sbVal.ToString());
            string line = sbKey.ToString() + "=" + sbVal.ToString();
            lHeaders.Add(line);
          }
          catch (ArgumentException)
          {
            // Duplicate header keys are skipped.
          }
          sbKey.Clear();
          sbVal.Clear();
          ++iHr;
        }
      }
      catch (Exception)
      {
      }

      // LoadVideo and ReadStartTime read this dictionary back from the grid's data source.
      this.gridHeader.DataSource = dictHeaders;
    }

    #endregion
    
    #region GetSelectedParams()
    /// <summary>
    /// Lists the plotted param names in grid column order and reports which position holds the X
    /// param, or -1.
    /// </summary>
    private void GetSelectedParams(ref List<string> listSelectedParams, out int idxParamX)
    {
      idxParamX = -1;
      foreach (DataGridViewColumn col in dataGridView1.Columns)
      {
        int iParam = (int)col.Tag;
        string sParamName = GetParamName(iParam);
        listSelectedParams.Add(sParamName);
        if (iParam == ParamX)
        {
          idxParamX = listSelectedParams.Count - 1;
        }
      }
    }
    #endregion // GetSelectedParams()

    #region Chart Options Setup and Window Design
    #region menuShowLines_ItemClick()
    /// <summary>
    /// Shows or hides the line of the series under _colTarget.
    /// </summary>
    private void menuShowLines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) 
    {
      DevExpress.XtraBars.BarCheckItem item = e.Item as DevExpress.XtraBars.BarCheckItem;
      int iParamTarget = (int)this.dataGridView1.Columns[_colTarget].Tag;
      PointLineSeriesBase plsTarget = GetSeries(iParamTarget);
      plsTarget.LineVisible = item.Checked;
    }
    #endregion // menuShowLines_ItemClick()
    #endregion // Chart Options Setup and Window Design

    #region gridViewParams_CustomRowFilter()
    /// <summary>
    /// Rows whose param has a grid column stay visible under any filter, so plotted params can
    /// always be unchecked.
    /// </summary>
    private void gridViewParams_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
    {
      // Always show rows whose param is currently displayed
      for (int i = 0; i < dataGridView1.Columns.Count; i++)
      {
        if ((int)this.dataGridView1.Columns[i].Tag == e.ListSourceRow)
        {
          e.Visible = true;
          e.Handled = true;
          break;
        }                
      }
    }
    #endregion // gridViewParams_CustomRowFilter()

    #region Component Designer generated code

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SplitContainerControl splitSelectView;
    private System.Windows.Forms.SplitContainer splitDirFile;
    private System.Windows.Forms.TreeView treeViewDataDir;
    private DevExpress.XtraEditors.SplitContainerControl splitHeaderParams;
    private DevExpress.XtraGrid.GridControl gridHeader;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewHeader;
    private DevExpress.XtraGrid.GridControl gridParams;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewParams;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnValue;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
    private DevExpress.XtraEditors.SplitContainerControl splitChartTable;
    private Arction.WinForms.Charting.LightningChartUltimate chartData;
    private System.Windows.Forms.DataGridView dataGridView1;
    private System.Windows.Forms.ImageList imageListDataDirTree;
    private DevExpress.XtraBars.PopupMenu popupMenuColumn;
    private DevExpress.XtraBars.BarCheckItem menuCheckAxisX;
    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.BarSubItem menuSubYAxis;
    private DevExpress.XtraBars.BarButtonItem barButtonItem2;
    private DevExpress.XtraBars.BarButtonItem menuResetGraph;
    private DevExpress.XtraBars.PopupMenu popupMenuActions;
    private DevExpress.XtraBars.BarButtonItem menuParamColor;
    private DevExpress.XtraBars.BarCheckItem menuShowCursorX;
    private DevExpress.XtraBars.BarCheckItem menuShowCursorRefX;
    private DevExpress.XtraBars.BarCheckItem menuShowPoints;
    private DevExpress.XtraBars.BarButtonItem menuPrint;
    private DevExpress.XtraEditors.SplitContainerControl splitVideoChart;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelVideo;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelVidCtrl;
    private DevExpress.XtraEditors.ZoomTrackBarControl zoomTrackBarVideo;
    private DevExpress.XtraEditors.CheckButton checkButtonVidPlayPause;
    private System.Windows.Forms.Panel panelVideo;
    private System.Windows.Forms.ImageList imageListVidCtrl;
    private DevExpress.XtraBars.PopupMenu popupMenuTree;
    private DevExpress.XtraBars.BarCheckItem menuShowLines;

    /// <summary>
    /// Disposes designer components; the watchers, timer and log are released in
    /// DatFileBrowserPanel_Disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout: split containers, tree, header and param grids, chart, virtual
    /// data grid, video controls and the three popup menus.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatFileBrowserPanel));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.splitSelectView = new DevExpress.XtraEditors.SplitContainerControl();
      this.splitDirFile = new System.Windows.Forms.SplitContainer();
      this.treeViewDataDir = new System.Windows.Forms.TreeView();
      this.imageListDataDirTree = new System.Windows.Forms.ImageList(this.components);
      this.splitHeaderParams = new DevExpress.XtraEditors.SplitContainerControl();
      this.gridHeader = new DevExpress.XtraGrid.GridControl();
      this.gridViewHeader = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridParams = new DevExpress.XtraGrid.GridControl();
      this.gridViewParams = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.splitChartTable = new DevExpress.XtraEditors.SplitContainerControl();
      this.splitVideoChart = new DevExpress.XtraEditors.SplitContainerControl();
      this.tableLayoutPanelVideo = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanelVidCtrl = new System.Windows.Forms.TableLayoutPanel();
      this.zoomTrackBarVideo = new DevExpress.XtraEditors.ZoomTrackBarControl();
      this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.menuCheckAxisX = new DevExpress.XtraBars.BarCheckItem();
      this.menuSubYAxis = new DevExpress.XtraBars.BarSubItem();
      this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
      this.menuResetGraph = new DevExpress.XtraBars.BarButtonItem();
      this.menuParamColor = new DevExpress.XtraBars.BarButtonItem();
      this.menuShowCursorX = new DevExpress.XtraBars.BarCheckItem();
      this.menuShowCursorRefX = new DevExpress.XtraBars.BarCheckItem();
      this.menuShowPoints = new DevExpress.XtraBars.BarCheckItem();
      this.menuPrint = new DevExpress.XtraBars.BarButtonItem();
      this.btnSortByName = new DevExpress.XtraBars.BarCheckItem();
      this.btnSortByDate = new DevExpress.XtraBars.BarCheckItem();
      this.btnFind = new DevExpress.XtraBars.BarButtonItem();
      this.menuShowLines = new DevExpress.XtraBars.BarCheckItem();
      this.checkButtonVidPlayPause = new DevExpress.XtraEditors.CheckButton();
      this.imageListVidCtrl = new System.Windows.Forms.ImageList(this.components);
      this.panelVideo = new System.Windows.Forms.Panel();
      this.chartData = new Arction.WinForms.Charting.LightningChartUltimate();
      this.dataGridView1 = new System.Windows.Forms.DataGridView();
      this.popupMenuColumn = new DevExpress.XtraBars.PopupMenu(this.components);
      this.popupMenuActions = new DevExpress.XtraBars.PopupMenu(this.components);
      this.popupMenuTree = new DevExpress.XtraBars.PopupMenu(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.splitSelectView)).BeginInit();
      this.splitSelectView.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitDirFile)).BeginInit();
      this.splitDirFile.Panel1.SuspendLayout();
      this.splitDirFile.Panel2.SuspendLayout();
      this.splitDirFile.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitHeaderParams)).BeginInit();
      this.splitHeaderParams.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridHeader)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewHeader)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridParams)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewParams)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitChartTable)).BeginInit();
      this.splitChartTable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitVideoChart)).BeginInit();
      this.splitVideoChart.SuspendLayout();
      this.tableLayoutPanelVideo.SuspendLayout();
      this.tableLayoutPanelVidCtrl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarVideo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarVideo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuActions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuTree)).BeginInit();
      this.SuspendLayout();
      // 
      // splitSelectView
      // 
      resources.ApplyResources(this.splitSelectView, "splitSelectView");
      this.splitSelectView.Name = "splitSelectView";
      this.splitSelectView.Panel1.Controls.Add(this.splitDirFile);
      resources.ApplyResources(this.splitSelectView.Panel1, "splitSelectView.Panel1");
      this.splitSelectView.Panel2.Controls.Add(this.splitChartTable);
      resources.ApplyResources(this.splitSelectView.Panel2, "splitSelectView.Panel2");
      this.splitSelectView.SplitterPosition = 436;
      // 
      // splitDirFile
      // 
      resources.ApplyResources(this.splitDirFile, "splitDirFile");
      this.splitDirFile.Name = "splitDirFile";
      this.splitDirFile.Panel1.Controls.Add(this.treeViewDataDir);
      resources.ApplyResources(this.splitDirFile.Panel1, "splitDirFile.Panel1");
      this.splitDirFile.Panel2.Controls.Add(this.splitHeaderParams);
      // 
      // treeViewDataDir
      // 
      resources.ApplyResources(this.treeViewDataDir, "treeViewDataDir");
      this.treeViewDataDir.HideSelection = false;
      this.treeViewDataDir.ImageList = this.imageListDataDirTree;
      this.treeViewDataDir.Name = "treeViewDataDir";
      // 
      // imageListDataDirTree
      // 
      this.imageListDataDirTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDataDirTree.ImageStream")));
      this.imageListDataDirTree.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListDataDirTree.Images.SetKeyName(0, "computer.ico");
      this.imageListDataDirTree.Images.SetKeyName(1, "folder_open.ico");
      this.imageListDataDirTree.Images.SetKeyName(2, "Generic_Document.ico");
      // 
      // splitHeaderParams
      // 
      resources.ApplyResources(this.splitHeaderParams, "splitHeaderParams");
      this.splitHeaderParams.Horizontal = false;
      this.splitHeaderParams.Name = "splitHeaderParams";
      this.splitHeaderParams.Panel1.Controls.Add(this.gridHeader);
      resources.ApplyResources(this.splitHeaderParams.Panel1, "splitHeaderParams.Panel1");
      this.splitHeaderParams.Panel2.Controls.Add(this.gridParams);
      resources.ApplyResources(this.splitHeaderParams.Panel2, "splitHeaderParams.Panel2");
      this.splitHeaderParams.SplitterPosition = 210;
      // 
      // gridHeader
      // 
      resources.ApplyResources(this.gridHeader, "gridHeader");
      this.gridHeader.MainView = this.gridViewHeader;
      this.gridHeader.Name = "gridHeader";
      this.gridHeader.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHeader});
      // 
      // gridViewHeader
      // 
      this.gridViewHeader.Appearance.ViewCaption.Font = ((System.Drawing.Font)(resources.GetObject("gridViewHeader.Appearance.ViewCaption.Font")));
      this.gridViewHeader.Appearance.ViewCaption.Options.UseFont = true;
      this.gridViewHeader.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnValue});
      this.gridViewHeader.GridControl = this.gridHeader;
      this.gridViewHeader.Name = "gridViewHeader";
      this.gridViewHeader.OptionsBehavior.Editable = false;
      this.gridViewHeader.OptionsBehavior.ReadOnly = true;
      this.gridViewHeader.OptionsCustomization.AllowGroup = false;
      this.gridViewHeader.OptionsView.ShowGroupPanel = false;
      this.gridViewHeader.OptionsView.ShowIndicator = false;
      this.gridViewHeader.OptionsView.ShowViewCaption = true;
      resources.ApplyResources(this.gridViewHeader, "gridViewHeader");
      // 
      // gridColumnName
      // 
      resources.ApplyResources(this.gridColumnName, "gridColumnName");
      this.gridColumnName.FieldName = "Key";
      this.gridColumnName.Name = "gridColumnName";
      // 
      // gridColumnValue
      // 
      resources.ApplyResources(this.gridColumnValue, "gridColumnValue");
      this.gridColumnValue.FieldName = "Value";
      this.gridColumnValue.Name = "gridColumnValue";
      // 
      // gridParams
      // 
      resources.ApplyResources(this.gridParams, "gridParams");
      this.gridParams.MainView = this.gridViewParams;
      this.gridParams.Name = "gridParams";
      this.gridParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewParams});
      // 
      // gridViewParams
      // 
      this.gridViewParams.Appearance.ViewCaption.Font = ((System.Drawing.Font)(resources.GetObject("gridViewParams.Appearance.ViewCaption.Font")));
      this.gridViewParams.Appearance.ViewCaption.Options.UseFont = true;
      this.gridViewParams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
      this.gridViewParams.GridControl = this.gridParams;
      this.gridViewParams.Name = "gridViewParams";
      this.gridViewParams.OptionsBehavior.Editable = false;
      this.gridViewParams.OptionsBehavior.ReadOnly = true;
      this.gridViewParams.OptionsSelection.CheckBoxSelectorColumnWidth = 20;
      this.gridViewParams.OptionsSelection.MultiSelect = true;
      this.gridViewParams.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
      this.gridViewParams.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.False;
      this.gridViewParams.OptionsSelection.UseIndicatorForSelection = false;
      this.gridViewParams.OptionsView.ColumnAutoWidth = false;
      this.gridViewParams.OptionsView.ShowFooter = true;
      this.gridViewParams.OptionsView.ShowGroupPanel = false;
      this.gridViewParams.OptionsView.ShowIndicator = false;
      this.gridViewParams.OptionsView.ShowViewCaption = true;
      resources.ApplyResources(this.gridViewParams, "gridViewParams");
      this.gridViewParams.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewParams_SelectionChanged);
      this.gridViewParams.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewParams_CustomRowFilter);
      // 
      // gridColumn1
      // 
      resources.ApplyResources(this.gridColumn1, "gridColumn1");
      this.gridColumn1.FieldName = "PARAMS";
      this.gridColumn1.Name = "gridColumn1";
      this.gridColumn1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumn1.Summary"))))});
      // 
      // gridColumn2
      // 
      resources.ApplyResources(this.gridColumn2, "gridColumn2");
      this.gridColumn2.FieldName = "UNITS";
      this.gridColumn2.Name = "gridColumn2";
      // 
      // splitChartTable
      // 
      resources.ApplyResources(this.splitChartTable, "splitChartTable");
      this.splitChartTable.Horizontal = false;
      this.splitChartTable.Name = "splitChartTable";
      this.splitChartTable.Panel1.Controls.Add(this.splitVideoChart);
      resources.ApplyResources(this.splitChartTable.Panel1, "splitChartTable.Panel1");
      this.splitChartTable.Panel2.Controls.Add(this.dataGridView1);
      resources.ApplyResources(this.splitChartTable.Panel2, "splitChartTable.Panel2");
      this.splitChartTable.SplitterPosition = 514;
      // 
      // splitVideoChart
      // 
      resources.ApplyResources(this.splitVideoChart, "splitVideoChart");
      this.splitVideoChart.Horizontal = false;
      this.splitVideoChart.Name = "splitVideoChart";
      this.splitVideoChart.Panel1.Controls.Add(this.tableLayoutPanelVideo);
      resources.ApplyResources(this.splitVideoChart.Panel1, "splitVideoChart.Panel1");
      this.splitVideoChart.Panel2.Controls.Add(this.chartData);
      resources.ApplyResources(this.splitVideoChart.Panel2, "splitVideoChart.Panel2");
      this.splitVideoChart.SplitterPosition = 248;
      // 
      // tableLayoutPanelVideo
      // 
      resources.ApplyResources(this.tableLayoutPanelVideo, "tableLayoutPanelVideo");
      this.tableLayoutPanelVideo.Controls.Add(this.tableLayoutPanelVidCtrl, 0, 1);
      this.tableLayoutPanelVideo.Controls.Add(this.panelVideo, 0, 0);
      this.tableLayoutPanelVideo.Name = "tableLayoutPanelVideo";
      // 
      // tableLayoutPanelVidCtrl
      // 
      resources.ApplyResources(this.tableLayoutPanelVidCtrl, "tableLayoutPanelVidCtrl");
      this.tableLayoutPanelVidCtrl.Controls.Add(this.zoomTrackBarVideo, 1, 0);
      this.tableLayoutPanelVidCtrl.Controls.Add(this.checkButtonVidPlayPause, 0, 0);
      this.tableLayoutPanelVidCtrl.Name = "tableLayoutPanelVidCtrl";
      // 
      // zoomTrackBarVideo
      // 
      resources.ApplyResources(this.zoomTrackBarVideo, "zoomTrackBarVideo");
      this.zoomTrackBarVideo.MenuManager = this.barManager1;
      this.zoomTrackBarVideo.Name = "zoomTrackBarVideo";
      this.zoomTrackBarVideo.Properties.Maximum = 1000;
      this.zoomTrackBarVideo.Properties.Middle = 500;
      // 
      // barManager1
      // 
      this.barManager1.DockControls.Add(this.barDockControlTop);
      this.barManager1.DockControls.Add(this.barDockControlBottom);
      this.barManager1.DockControls.Add(this.barDockControlLeft);
      this.barManager1.DockControls.Add(this.barDockControlRight);
      this.barManager1.Form = this;
      this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.menuCheckAxisX,
            this.menuSubYAxis,
            this.barButtonItem2,
            this.menuResetGraph,
            this.menuParamColor,
            this.menuShowCursorX,
            this.menuShowCursorRefX,
            this.menuShowPoints,
            this.menuPrint,
            this.btnSortByName,
            this.btnSortByDate,
            this.btnFind,
            this.menuShowLines});
      this.barManager1.MaxItemId = 19;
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
      // menuCheckAxisX
      // 
      resources.ApplyResources(this.menuCheckAxisX, "menuCheckAxisX");
      this.menuCheckAxisX.Id = 0;
      this.menuCheckAxisX.Name = "menuCheckAxisX";
      this.menuCheckAxisX.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.menuCheckAxisX_CheckedChanged);
      // 
      // menuSubYAxis
      // 
      resources.ApplyResources(this.menuSubYAxis, "menuSubYAxis");
      this.menuSubYAxis.Id = 2;
      this.menuSubYAxis.Name = "menuSubYAxis";
      // 
      // barButtonItem2
      // 
      resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
      this.barButtonItem2.Id = 3;
      this.barButtonItem2.Name = "barButtonItem2";
      // 
      // menuResetGraph
      // 
      resources.ApplyResources(this.menuResetGraph, "menuResetGraph");
      this.menuResetGraph.Id = 4;
      this.menuResetGraph.Name = "menuResetGraph";
      this.menuResetGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuResetGraph_ItemClick);
      // 
      // menuParamColor
      // 
      resources.ApplyResources(this.menuParamColor, "menuParamColor");
      this.menuParamColor.Id = 5;
      this.menuParamColor.Name = "menuParamColor";
      this.menuParamColor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuParamColor_ItemClick);
      // 
      // menuShowCursorX
      // 
      resources.ApplyResources(this.menuShowCursorX, "menuShowCursorX");
      this.menuShowCursorX.Id = 8;
      this.menuShowCursorX.Name = "menuShowCursorX";
      this.menuShowCursorX.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.menuShowCursorX_CheckedChanged);
      // 
      // menuShowCursorRefX
      // 
      resources.ApplyResources(this.menuShowCursorRefX, "menuShowCursorRefX");
      this.menuShowCursorRefX.Id = 9;
      this.menuShowCursorRefX.Name = "menuShowCursorRefX";
      this.menuShowCursorRefX.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.menuShowCursorRefX_CheckedChanged);
      // 
      // menuShowPoints
      // 
      resources.ApplyResources(this.menuShowPoints, "menuShowPoints");
      this.menuShowPoints.Id = 11;
      this.menuShowPoints.Name = "menuShowPoints";
      this.menuShowPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuShowPoints_ItemClick);
      // 
      // menuPrint
      // 
      resources.ApplyResources(this.menuPrint, "menuPrint");
      this.menuPrint.Id = 12;
      this.menuPrint.Name = "menuPrint";
      this.menuPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuPrint_ItemClick);
      // 
      // btnSortByName
      // 
      resources.ApplyResources(this.btnSortByName, "btnSortByName");
      this.btnSortByName.Id = 15;
      this.btnSortByName.Name = "btnSortByName";
      // 
      // btnSortByDate
      // 
      resources.ApplyResources(this.btnSortByDate, "btnSortByDate");
      this.btnSortByDate.Id = 16;
      this.btnSortByDate.Name = "btnSortByDate";
      // 
      // btnFind
      // 
      resources.ApplyResources(this.btnFind, "btnFind");
      this.btnFind.Id = 17;
      this.btnFind.Name = "btnFind";
      // 
      // menuShowLines
      // 
      resources.ApplyResources(this.menuShowLines, "menuShowLines");
      this.menuShowLines.Id = 18;
      this.menuShowLines.Name = "menuShowLines";
      this.menuShowLines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuShowLines_ItemClick);
      // 
      // checkButtonVidPlayPause
      // 
      resources.ApplyResources(this.checkButtonVidPlayPause, "checkButtonVidPlayPause");
      this.checkButtonVidPlayPause.ImageOptions.ImageIndex = ((int)(resources.GetObject("checkButtonVidPlayPause.ImageOptions.ImageIndex")));
      this.checkButtonVidPlayPause.ImageOptions.ImageList = this.imageListVidCtrl;
      this.checkButtonVidPlayPause.Name = "checkButtonVidPlayPause";
      this.checkButtonVidPlayPause.CheckedChanged += new System.EventHandler(this.checkButtonVidPlayPause_CheckedChanged);
      // 
      // imageListVidCtrl
      // 
      this.imageListVidCtrl.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListVidCtrl.ImageStream")));
      this.imageListVidCtrl.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListVidCtrl.Images.SetKeyName(0, "vidplay.png");
      this.imageListVidCtrl.Images.SetKeyName(1, "vidpause.png");
      // 
      // panelVideo
      // 
      resources.ApplyResources(this.panelVideo, "panelVideo");
      this.panelVideo.Name = "panelVideo";
      // 
      // chartData
      // 
      this.chartData.BackColor = System.Drawing.Color.Gray;
      this.chartData.Background = ((Arction.WinForms.Charting.Fill)(resources.GetObject("chartData.Background")));
      this.chartData.ChartManager = null;
      resources.ApplyResources(this.chartData, "chartData");
      this.chartData.Name = "chartData";
      this.chartData.Options = ((Arction.WinForms.Charting.ChartOptions)(resources.GetObject("chartData.Options")));
      this.chartData.OutputStream = null;
      this.chartData.RenderOptions = ((Arction.WinForms.Charting.Views.RenderOptionsCommon)(resources.GetObject("chartData.RenderOptions")));
      this.chartData.Title = ((Arction.WinForms.Charting.Titles.ChartTitle)(resources.GetObject("chartData.Title")));
      this.chartData.View3D = ((Arction.WinForms.Charting.Views.View3D.View3D)(resources.GetObject("chartData.View3D")));
      this.chartData.ViewPie3D = ((Arction.WinForms.Charting.Views.ViewPie3D.ViewPie3D)(resources.GetObject("chartData.ViewPie3D")));
      this.chartData.ViewPolar = null;
      this.chartData.ViewSmith = null;
      this.chartData.ViewXY = ((Arction.WinForms.Charting.Views.ViewXY.ViewXY)(resources.GetObject("chartData.ViewXY")));
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.AllowUserToOrderColumns = true;
      this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
      this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
      dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
      resources.ApplyResources(this.dataGridView1, "dataGridView1");
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.ReadOnly = true;
      this.dataGridView1.VirtualMode = true;
      // 
      // popupMenuColumn
      // 
      this.popupMenuColumn.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuCheckAxisX),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuSubYAxis),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuParamColor),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuShowPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuShowLines)});
      this.popupMenuColumn.Manager = this.barManager1;
      this.popupMenuColumn.Name = "popupMenuColumn";
      // 
      // popupMenuActions
      // 
      this.popupMenuActions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuResetGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuShowCursorX),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuShowCursorRefX),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuPrint)});
      this.popupMenuActions.Manager = this.barManager1;
      this.popupMenuActions.Name = "popupMenuActions";
      // 
      // popupMenuTree
      // 
      this.popupMenuTree.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSortByName),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSortByDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind, true)});
      this.popupMenuTree.Manager = this.barManager1;
      this.popupMenuTree.Name = "popupMenuTree";
      // 
      // DatFileBrowserPanel
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitSelectView);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "DatFileBrowserPanel";
      ((System.ComponentModel.ISupportInitialize)(this.splitSelectView)).EndInit();
      this.splitSelectView.ResumeLayout(false);
      this.splitDirFile.Panel1.ResumeLayout(false);
      this.splitDirFile.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitDirFile)).EndInit();
      this.splitDirFile.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitHeaderParams)).EndInit();
      this.splitHeaderParams.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridHeader)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewHeader)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridParams)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewParams)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitChartTable)).EndInit();
      this.splitChartTable.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitVideoChart)).EndInit();
      this.splitVideoChart.ResumeLayout(false);
      this.tableLayoutPanelVideo.ResumeLayout(false);
      this.tableLayoutPanelVideo.PerformLayout();
      this.tableLayoutPanelVidCtrl.ResumeLayout(false);
      this.tableLayoutPanelVidCtrl.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarVideo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.zoomTrackBarVideo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuActions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuTree)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  } // DatFileBrowserPanel
} // namespace DataLogBrowser
