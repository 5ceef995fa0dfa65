/*
 * Drives the program through TestApp as a user would, with one xUnit test for each job: the start
 * and the hand-off to a first instance, the file tree, loading, charting, cursors, video, export,
 * blackbox conversion, settings and shutdown. Each test builds a TestApp in a using block, writes
 * its files into the app's data dir, and starts the form. It then opens files, ticks params or
 * clicks items named as the form and panel members, and asserts on controls and chart objects
 * reached by name through TestApp.Get. Handlers that no click in the test reaches are run through
 * TestApp.Call, and work that finishes later is waited for with TestApp.Until or Pump. Most tests
 * load TestApp.Sample, and their numbers depend on it: 10 rows 0.1 apart in X from 36000, with
 * Speed, Torque and Speed2 params.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Arction.WinForms.Charting.SeriesXY;
using Xunit;

namespace DataLogBrowser.Tests
{
    /// <summary>One test for each job of the program, acting as its user does.</summary>
    public class JobTests
    {
        static string Caption(object owner, string sItem)
        {
            // The text the user sees on a bar item that owner holds under the name sItem, so menus
            // and status cells are checked by caption.
            return TestApp.Get<DevExpress.XtraBars.BarItem>(owner, sItem).Caption;
        }

        [Fact]
        public void Job01_StartShowsMenusStatusBarAndPanel()
        {
            using (var app = new TestApp())
            {
                // Write returns the full path, and that path is the key the tree files a node
                // under.
                string sPath = app.Write("run.dat", TestApp.Sample);
                app.Start();
                Assert.True(app.Form.Visible);
                Assert.Equal("File", Caption(app.Form, "menuFile"));
                // The Rows: caption is the fixed label beside the row count, not a value.
                Assert.Equal("Rows:", Caption(app.Form, "barStaticItem5"));
                Assert.Same(app.Form, app.Panel.ParentForm);
                // The root node carries the machine name, and file nodes sit under it.
                Assert.Equal(Environment.MachineName, app.Tree.Nodes[0].Text);
                // Nodes.Find matches keys, so the node is found by full path while its text is
                // only the file name; Single also fails if the file were listed twice.
                Assert.Equal("run.dat", app.Tree.Nodes.Find(sPath, true).Single().Text);
            }
        }

        [Fact]
        public void Job02_SecondStartTellsTheFirstToShowItselfAndEnds()
        {
            using (new TestApp())
            {
                // The test holds the mailslot as a first instance does; the window's own show and
                // activate need a window manager, which Xvfb here lacks.
                var first = new Console.Shared.MailslotHelper(TestApp.MailslotName, 1);
                Assert.True(first.Open());
                // Init returning false is the second start giving way once it has posted its
                // message to the slot the test holds.
                Assert.False(new frmMain().Init());
                string sSender = "", sText = "";
                // The message comes later, so Until waits until Check reports one, filled into
                // sSender and sText by ref.
                TestApp.Until(() => first.Check(ref sSender, ref sText));
                Assert.Equal("$SHOWTOOL;DatFileBrowserPanel", sText);
            }
        }

        [Fact]
        public void Job03_TreeListsDataFilesAndFollowsChanges()
        {
            using (var app = new TestApp())
            {
                string sDat = app.Write("a.dat", TestApp.Sample);
                string sMf4 = app.Write(Path.Combine("sub", "b.mf4"), TestApp.Sample);
                // logsetup.dat and notes.txt are there to be left out: the first in spite of its
                // .dat extension, the second for its extension.
                app.Write("logsetup.dat", TestApp.Sample);
                app.Write("notes.txt", "x");
                app.Start();
                Func<string, bool> has = s => app.Tree.Nodes.Find(s, true).Length > 0;
                // The sub folder of the .mf4 gets a node of its own, keyed by the folder path.
                Assert.True(has(sDat) && has(sMf4) && has(Path.GetDirectoryName(sMf4)));
                Assert.False(has(Path.Combine(app.DataDir, "logsetup.dat")) || has(Path.Combine(app.DataDir, "notes.txt")));

                // Written after Start, so only the watch on the folder can add it, and Until waits
                // for that to be reported.
                string sNew = app.Write("new.dat", TestApp.Sample);
                TestApp.Until(() => has(sNew));
                string sRenamed = Path.Combine(app.DataDir, "renamed.dat");
                // A rename must both add the new key and drop the old one.
                File.Move(sNew, sRenamed);
                TestApp.Until(() => has(sRenamed) && !has(sNew));
                File.Delete(sRenamed);
                TestApp.Until(() => !has(sRenamed));
            }
        }

        [Fact]
        public void Job04_TreeMenuSortsAndFinds()
        {
            using (var app = new TestApp())
            {
                string sOld = app.Write("a_old.dat", TestApp.Sample);
                string sNew = app.Write("b_new.dat", TestApp.Sample);
                // The dates are set so name order and date order disagree: by name a_old comes
                // first, by date the newer b_new is first.
                File.SetLastWriteTime(sOld, DateTime.Now.AddDays(-2));
                File.SetLastWriteTime(sNew, DateTime.Now.AddDays(-1));
                app.Start();
                TreeNodeCollection files = app.Tree.Nodes[0].Nodes;
                app.Click(app.Panel, "btnSortByDate");
                Assert.Equal("b_new.dat", files[0].Text);
                app.Click(app.Panel, "btnSortByName");
                Assert.Equal("a_old.dat", files[0].Text);

                // FindText differs in case from b_new.dat, so a match means the search ignores
                // case; Pump lets the selected node load its file before CurrentFileInfo is read.
                var dlg = new DlgTreeFind(app.Tree) { FindText = "NEW" };
                Assert.True(dlg.FindNext());
                TestApp.Pump();
                Assert.Equal(sNew, app.Panel.CurrentFileInfo.fi.FullName);
            }
        }

        [Fact]
        public void Job05_SelectingADatFileShowsHeadersParamsAndStatus()
        {
            using (var app = new TestApp())
            {
                string sPath = app.StartWithSample();
                // The header grid is bound straight to a dictionary of the file's name=value
                // header lines.
                var headers = (Dictionary<string, string>)TestApp.Get<DevExpress.XtraGrid.GridControl>(app.Panel, "gridHeader").DataSource;
                Assert.Equal("Brake run 7", headers["Test"]);
                var table = ((System.Data.DataView)app.Params.DataSource).Table;
                Assert.Equal(new[] { "Data Set", "Timestamp", "Speed", "Torque", "Speed2" }, table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["PARAMS"]).ToArray());
                Assert.Equal("Nm", table.Rows[3]["UNITS"]);
                Assert.Equal(sPath, TestApp.Get<DevExpress.XtraBars.BarStaticItem>(app.Form, "statusCurrentFileName").Caption);
                Assert.Equal("10", TestApp.Get<DevExpress.XtraBars.BarStaticItem>(app.Form, "statusCurrentFileRows").Caption);
                // The 8 columns are every field of a data row: the 5 fixed leading fields and
                // Speed, Torque and Speed2, as the export lines in Job13 show.
                Assert.Equal("8", TestApp.Get<DevExpress.XtraBars.BarStaticItem>(app.Form, "statusCurrentFileCols").Caption);
            }
        }

        [Fact]
        public void Job06_Mf4IsConvertedToATmpThatGoesOnClose()
        {
            using (var app = new TestApp())
            {
                string sMf4 = app.Write("run.mf4", TestApp.Sample);
                string sDat = app.Write("other.dat", TestApp.Sample);
                // The converted copy sits beside the .mf4 with a .tmp extension, while
                // CurrentFileInfo keeps naming the .mf4.
                string sTmp = Path.ChangeExtension(sMf4, ".tmp");
                app.Start();
                app.Open(sMf4);
                Assert.Equal(sMf4, app.Panel.CurrentFileInfo.fi.FullName);
                Assert.Equal(10, app.Panel.CurrentFileInfo.nRows);
                Assert.True(File.Exists(sTmp));
                // Opening another file removes the .tmp of the one before.
                app.Open(sDat);
                Assert.False(File.Exists(sTmp));
            }
        }

        [Fact]
        public void Job07_TickedParamsBecomeColumnsAndSeries()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed");
                // Only ticked params become table columns, and Points[9] is the last of the
                // sample's 10 rows.
                Assert.Equal(new[] { "Speed" }, app.Table.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                PointLineSeries pls = app.Chart.ViewXY.PointLineSeries.Single();
                Assert.Equal("Speed", pls.Title.Text);
                Assert.Equal(1590, pls.Points[9].Y);
                // Unticking must remove both the series and the column.
                app.Tick("Speed", false);
                Assert.Empty(app.Chart.ViewXY.PointLineSeries);
                Assert.False(app.Table.Columns.Contains("Speed"));
            }
        }

        [Fact]
        public void Job08_ColumnMenuSetsTheXAxisAndBack()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed", "Torque");
                app.ColumnMenu("Speed");
                // With Speed on X, Torque is drawn as a freeform series, since its X need not
                // rise; its point X values are Speed readings, e.g. 1510 in row 1.
                app.Click(app.Panel, "menuCheckAxisX");
                Assert.Equal("Speed", app.Chart.ViewXY.XAxes[0].Title.Text);
                FreeformPointLineSeries fpls = app.Chart.ViewXY.FreeformPointLineSeries.Single();
                Assert.Equal("Torque", fpls.Title.Text);
                Assert.Equal(1510, fpls.Points[1].X);
                // The same check a second time puts time back on X, with both params as ordinary
                // series again.
                app.ColumnMenu("Speed");
                app.Click(app.Panel, "menuCheckAxisX");
                Assert.Empty(app.Chart.ViewXY.FreeformPointLineSeries);
                Assert.Equal(2, app.Chart.ViewXY.PointLineSeries.Count);
            }
        }

        [Fact]
        public void Job09_ColumnMenuMergesYAxesAndSetsPointsAndLines()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed", "Speed2");
                // Each ticked param starts on a Y axis of its own.
                Assert.Equal(2, app.Chart.ViewXY.YAxes.Count);
                app.ColumnMenu("Speed2");
                // The Y axis submenu lists the other series' axes to join: Speed only, not Speed2
                // itself.
                var items = TestApp.Get<DevExpress.XtraBars.BarSubItem>(app.Panel, "menuSubYAxis").LinksPersistInfo.Select(l => l.Item).ToList();
                Assert.Equal(new[] { "Speed" }, items.Select(i => i.Caption).ToArray());
                items[0].PerformClick();
                Assert.Single(app.Chart.ViewXY.YAxes);

                app.ColumnMenu("Speed2");
                // Both items toggle, so points go from the stub's default off to on, and lines
                // from on to off.
                app.Click(app.Panel, "menuShowPoints");
                app.Click(app.Panel, "menuShowLines");
                PointLineSeries pls = app.Chart.ViewXY.PointLineSeries.Single(s => s.Title.Text == "Speed2");
                Assert.True(pls.PointsVisible);
                Assert.False(pls.LineVisible);
            }
        }

        [Fact]
        public void Job10_ChartMenuCursorsShowValuesAndDifferences()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed");
                var axisX = app.Chart.ViewXY.XAxes[0];
                var r = app.Chart.ViewXY.GetMarginsRect();
                // A left drag from the plot centre to three quarters across and the bottom zooms X
                // to that span: on 36000 to 36000.9 that is about 36000.45 to 36000.675, with
                // ranges allowing for the int pixel values.
                TestApp.Call(app.Chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)(r.Left + r.Width / 2), (int)(r.Top + r.Height / 2), 0));
                TestApp.Call(app.Chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, (int)(r.Left + r.Width * 3 / 4), (int)r.Bottom - 1, 0));
                Assert.InRange(axisX.Minimum, 36000.44, 36000.46);
                Assert.InRange(axisX.Maximum, 36000.66, 36000.69);
                // Reset fits X back to the sample's first and last rows.
                app.Click(app.Panel, "menuResetGraph");
                Assert.Equal(36000, axisX.Minimum, 6);
                Assert.Equal(36000.9, axisX.Maximum, 6);

                // The popup's BeforePopup handler is run by hand, as opening the menu would run
                // it, before its cursor item is clicked.
                TestApp.Call(app.Panel, "popupMenuActions_BeforePopup", null, new System.ComponentModel.CancelEventArgs());
                app.Click(app.Panel, "menuShowCursorX");
                var cursor = TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor");
                // Only the cursor is moved, so the annotation must update from that move; Speed
                // reads 1550 rpm at 36000.5.
                cursor.ValueAtXAxis = 36000.5;
                var box = TestApp.Get<Arction.WinForms.Charting.Annotations.AnnotationXY>(app.Panel, "cursorValueDisplay");
                Assert.Contains("Speed: 1550 rpm", box.Text);
                app.Click(app.Panel, "menuShowCursorRefX");
                // With a reference cursor at 36000.2, the box also shows the Speed difference
                // between the two cursors, 30 rpm.
                TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursorRef").ValueAtXAxis = 36000.2;
                Assert.Contains("ΔSpeed: 30 rpm", box.Text);
            }
        }

        [Fact]
        public void Job11_TableShowsValuesAndARowClickMovesTheCursor()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Torque");
                Assert.Equal(10, app.Table.RowCount);
                Assert.Equal(12.7, (double)app.Table.Rows[2].Cells["Torque"].Value, 6);
                app.Click(app.Panel, "menuShowCursorX");
                app.Table.Focus();
                // Row 4 moves the cursor to 36000.4, since rows are 0.1 apart from 36000.
                app.Table.CurrentCell = app.Table.Rows[4].Cells[0];
                TestApp.Pump();
                Assert.Equal(36000.4, TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor").ValueAtXAxis, 6);
            }
        }

        [Fact]
        public void Job12_VideoBesideTheFilePlaysAndTheCursorFollows()
        {
            using (var app = new TestApp())
            {
                string sPath = app.Write("run.dat", TestApp.Sample);
                // An .avi of the same name beside the file: 25 frames of 40000 µs each is one
                // second of video.
                File.WriteAllBytes(Path.ChangeExtension(sPath, ".avi"), Avi(40000, 25));
                app.Start();
                app.Open(sPath);
                Assert.Equal(DevExpress.XtraEditors.SplitPanelVisibility.Both, TestApp.Get<DevExpress.XtraEditors.SplitContainerControl>(app.Panel, "splitVideoChart").PanelVisibility);
                app.Tick("Speed");
                var cursor = TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor");
                // The cursor starts at the first row's X.
                Assert.Equal(36000, cursor.ValueAtXAxis, 6);
                var play = TestApp.Get<DevExpress.XtraEditors.CheckButton>(app.Panel, "checkButtonVidPlayPause");
                play.Checked = true;
                TestApp.Pump(600);
                play.Checked = false;
                // Once play has run and stopped, the cursor is expected to have moved along with
                // the video, at least 0.3 past the start.
                Assert.InRange(cursor.ValueAtXAxis, 36000.3, 36002);
            }
        }

        /// <summary>An AVI header: microseconds per frame and the frame count.</summary>
        internal static byte[] Avi(int iMicroSecPerFrame, int nFrames)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms, Encoding.ASCII);
            // The ASCII writer puts one byte per char, so each tag takes 4 bytes; RIFF size 80
            // covers "AVI " (4), the LIST header with hdrl (12) and the 64-byte avih chunk, and
            // LIST size 68 covers hdrl and that chunk.
            bw.Write("RIFF".ToCharArray()); bw.Write(4 + 12 + 64); bw.Write("AVI LIST".ToCharArray()); bw.Write(4 + 64);
            // avih holds 56 bytes: microseconds per frame, three zero fields and the frame count
            // (20 bytes), then the 36 zero bytes written next.
            bw.Write("hdrlavih".ToCharArray()); bw.Write(56); bw.Write(iMicroSecPerFrame); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(nFrames);
            bw.Write(new byte[36]);
            return ms.ToArray();
        }

        [Fact]
        public void Job13_ExportWritesHeadersAndShownColumnsForEveryRow()
        {
            using (var app = new TestApp())
            {
                string sPath = app.Write("run.dat", TestApp.Sample);
                string sOut = Path.Combine(app.DataDir, "out", "export.dat");
                // The test makes the out folder itself before the export writes into it.
                Directory.CreateDirectory(Path.GetDirectoryName(sOut));
                app.Start();
                app.Open(sPath);
                app.Tick("Torque");
                app.Panel.ExportDataFile(sOut);
                string[] lines = File.ReadAllLines(sOut);
                Assert.Equal("Test=Brake run 7", lines[0]);
                Assert.Equal("1\t\t\t\tPARAMS\tTorque", lines[1]);
                Assert.Equal("1\t\t\t\tUNITS\tNm", lines[2]);
                Assert.Equal("1\t2026/03/01 10:00:00.9000\tLog\tT\tDATA\t13.4", lines[12]);
                // 13 lines: the one header line, the PARAMS and UNITS lines, and 10 data rows,
                // each with only the ticked Torque after the 5 fixed fields.
                Assert.Equal(13, lines.Length);
            }
        }

        [Fact]
        public void Job14_BlackboxIsOfferedThenConvertedAndLoaded()
        {
            using (var app = new TestApp())
            {
                // rdb.txt, block1 in the data dir and a HoldForReview folder are what this test
                // gives the blackbox item before checking that it is enabled.
                app.Write("rdb.txt", "CRS_CONTROL=0\n");
                app.Write("block1", TestApp.Sample);
                Directory.CreateDirectory(Path.Combine(app.DataDir, "HoldForReview"));
                app.Start();
                // Program.InitRDBVar is run by hand, and then the File menu's popup handler, which
                // sets whether the blackbox item is enabled.
                TestApp.Call(typeof(frmMain).Assembly.GetType("DataLogBrowser.Program"), "InitRDBVar");
                TestApp.Call(app.Form, "menuFile_Popup", null, EventArgs.Empty);
                Assert.True(TestApp.Get<DevExpress.XtraBars.BarItem>(app.Form, "menuGenerateBlackboxDAT").Enabled);
                app.Click(app.Form, "menuGenerateBlackboxDAT");
                string sResult = Path.Combine(app.DataDir, "HoldForReview", "Blackbox.dat");
                // The result is loaded later, so the test waits for a current file before checking
                // that it is Blackbox.dat in HoldForReview.
                TestApp.Until(() => app.Panel.CurrentFileInfo.fi != null);
                Assert.Equal(sResult, app.Panel.CurrentFileInfo.fi.FullName);
            }
        }

        [Fact]
        public void Job15_SettingsWindowShowsAndAppliesChartSettings()
        {
            using (var app = new TestApp().Start())
            {
                app.Click(app.Form, "menuSettings");
                var wnd = TestApp.Get<Form>(app.Form, "formPropertyManager");
                Assert.True(wnd.Visible);
                var grid = FindControl<PropertyGrid>(wnd);
                Assert.NotNull(grid);
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                // The row is found by its resource label, so the test follows the resource text.
                GridItem title = All(root).First(i => i.Label == Properties.Resources.CHART_TITLE_COLOR);
                // Setting the value through the descriptor, as an edit in the grid would, must
                // reach the chart title at once.
                title.PropertyDescriptor.SetValue(grid.SelectedObject, System.Drawing.Color.Lime);
                Assert.Equal(System.Drawing.Color.Lime, app.Chart.Title.Color);
            }
        }

        static IEnumerable<GridItem> All(GridItem item)
        {
            // Depth first, each item before its children.
            return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(All));
        }

        internal static T FindControl<T>(Control c) where T : Control
        {
            // Depth first: the control itself if it is a T, else the first match among its
            // children, else null.
            return c as T ?? c.Controls.Cast<Control>().Select(FindControl<T>).FirstOrDefault(x => x != null);
        }

        [Fact]
        public void Job16_HelpAboutShowsTheProgram()
        {
            using (var app = new TestApp().Start())
            {
                // The About box is found among the dialog texts that Dialogs gathers while the
                // click runs.
                List<string> dialogs = app.Dialogs(() => app.Click(app.Form, "menuHelpAbout"));
                Assert.Contains(dialogs, d => d.Contains("DataLogBrowser"));
            }
        }

        [Fact]
        public void Job17_ClosingSavesTheSettingsAndTheNextStartRestoresThem()
        {
            string sPath;
            string sDataDir;
            // The first run makes the changes and ends with its using block; the second starts on
            // the same data dir and must show them again.
            using (var app = new TestApp())
            {
                sPath = app.Write("run.dat", TestApp.Sample);
                sDataDir = app.DataDir;
                app.Start();
                app.Open(sPath);
                app.Tick("Speed");
                app.Tick("Speed2");
                app.ColumnMenu("Speed2");
                // Merges Speed2 onto Speed's axis, so a single Y axis is expected after the
                // restart.
                TestApp.Get<DevExpress.XtraBars.BarSubItem>(app.Panel, "menuSubYAxis").LinksPersistInfo[0].Item.PerformClick();
                app.Click(app.Panel, "menuShowCursorX");
                TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor").ValueAtXAxis = 36000.3;
                // TitleColor is set on the panel directly rather than through the settings window.
                app.Panel.TitleColor = System.Drawing.Color.Lime;
            }
            using (var app = new TestApp(true, sDataDir).Start())
            {
                Assert.Equal(sPath, app.Panel.CurrentFileInfo.fi.FullName);
                Assert.Equal(new[] { "Speed", "Speed2" }, app.Chart.ViewXY.PointLineSeries.Select(s => s.Title.Text).ToArray());
                Assert.Single(app.Chart.ViewXY.YAxes);
                Assert.Equal(36000.3, TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor").ValueAtXAxis, 6);
                Assert.Equal(System.Drawing.Color.Lime, app.Panel.TitleColor);
            }
        }

        [Fact]
        public void Job18_MessagesLoadAFileAndEndTheProgram()
        {
            using (var app = new TestApp())
            {
                string sPath = app.Write("run.dat", TestApp.Sample);
                app.Start();
                // $LoadFile; with a path, sent to the program's mailslot, loads that file.
                Console.Shared.Mailbox.Send("test", TestApp.MailslotName, "$LoadFile;" + sPath);
                TestApp.Until(() => app.Panel.CurrentFileInfo.fi != null);
                Assert.Equal(sPath, app.Panel.CurrentFileInfo.fi.FullName);
                // DIE ends the program, seen as the form disposed or hidden.
                Console.Shared.Mailbox.Send("test", TestApp.MailslotName, "DIE");
                TestApp.Until(() => app.Form.IsDisposed || !app.Form.Visible);
            }
        }

        [Fact]
        public void Job19_FileExitClosesAndSaves()
        {
            using (var app = new TestApp().Start())
            {
                app.Click(app.Form, "menuExit");
                // File Exit hides the form and has written the settings file by the time the click
                // returns.
                Assert.False(app.Form.Visible);
                Assert.True(File.Exists(TestApp.SettingsPath));
            }
        }
    }
}
