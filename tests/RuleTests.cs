/*
 * Checks the browser's rules and error paths by driving the real main form through TestApp. Each
 * test writes its data-log files into a fresh data folder and then calls Start. It opens files by
 * selecting their tree nodes and ticks params in the param grid. It then asserts on the chart,
 * table and panel state. Any message box an action raises is caught by Dialogs, closed and
 * returned as text for the asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Arction.WinForms.Charting.SeriesXY;
using Xunit;

namespace DataLogBrowser.Tests
{
    /// <summary>The rules and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void ParamsPastTheSeriesLimitAreRefusedAndLongFilesThinnedEvenly()
        {
            using (var app = new TestApp())
            {
                // 34 params is two past the limit of 32, which the refusal message is formatted
                // with.
                string[] asParams = Enumerable.Range(1, 34).Select(i => "P" + i).ToArray();
                string sWide = app.Write("wide.dat", TestApp.DataLog(new string[0], asParams, asParams.Select(p => "V").ToArray(), 3, (r, c) => (r + c).ToString()));
                // Each value equals its row index, so the kept rows can be read off the Y values;
                // 1000002 rows halved gives 500001.
                string sLong = app.Write("long.dat", TestApp.DataLog(new string[0], new[] { "N" }, new[] { "V" }, 1000002, (r, c) => r.ToString()));
                app.Start();
                app.Open(sWide);
                // Ticking P1 to P32 fills the series limit exactly.
                for (int i = 1; i <= 32; i++) app.Tick("P" + i);
                // The 33rd tick raises a message box, which Dialogs closes so the test does not
                // block.
                List<string> dialogs = app.Dialogs(() => app.Tick("P33"));
                Assert.Contains(dialogs, d => d.Contains(String.Format(Properties.Resources.DAT_FILE_SERIES_LIMIT_REACHED, 32)));
                // The refused row is not left selected and gets no series, so both counts stay at
                // 32.
                Assert.Equal(32, app.Params.SelectedRowsCount);
                Assert.Equal(32, app.Chart.ViewXY.PointLineSeries.Count);

                // The table holds the thinned rows, no more.
                app.Open(sLong);
                app.Tick("N");
                PointLineSeries pls = app.Chart.ViewXY.PointLineSeries.Single();
                Assert.Equal(500001, pls.PointCount);
                // 0, 2, 4 shows that every second row is kept, starting at row 0.
                Assert.Equal(new double[] { 0, 2, 4 }, pls.GetYValues().Take(3).ToArray());
                // The table is filled from the same thinned rows as the series.
                Assert.Equal(500001, app.Table.RowCount);
                app.Tick("N", false); // Mono's grid is slow to free a table of that many rows.
                File.Delete(sLong);
            }
        }

        [Fact]
        public void LogsetupAndFilesThatFailToOpenLeaveTheCurrentFile()
        {
            using (var app = new TestApp())
            {
                string sGood = app.Write("good.dat", TestApp.Sample);
                string sGone = app.Write("gone.dat", TestApp.Sample);
                string sLogsetup = app.Write("logsetup.dat", TestApp.Sample);
                app.Start();
                app.Open(sGood);
                // The node is found while the file still exists; deleting the file afterwards
                // leaves a node that points at nothing.
                TreeNode tnGone = app.Tree.Nodes.Find(sGone, true)[0];
                File.Delete(sGone);
                app.Tree.SelectedNode = tnGone;
                // Selecting the vanished file keeps the good file current.
                Assert.Equal(sGood, app.Panel.CurrentFileInfo.fi.FullName);

                // A node built by hand carries the FileInfo in its Tag and is passed straight to
                // the AfterSelect handler, without going through the tree.
                var tnLogsetup = new TreeNode("logsetup.dat") { Tag = new FileInfo(sLogsetup) };
                List<string> dialogs = app.Dialogs(() => TestApp.Call(app.Panel, "treeViewDataDir_AfterSelect", null, new TreeViewEventArgs(tnLogsetup)));
                // The refusal names the file by its bare name, not its path.
                Assert.Contains(dialogs, d => d.Contains(String.Format(Properties.Resources.UNABLE_OPEN_FILE, "logsetup.dat")));
                Assert.Equal(sGood, app.Panel.CurrentFileInfo.fi.FullName);

                // An .mf4 file while the converter is missing, on the test's thread: the test host
                // lives on after an exception on the loading thread, which would end the program.
                string sConverter = Path.Combine(TestApp.BinDir, "Mdf2Dat.exe");
                // Renaming the converter makes the .mf4 open fail; the finally restores it for
                // later tests.
                File.Move(sConverter, sConverter + ".gone");
                try { TestApp.Call(app.Panel, "OpenThread", app.Write("run.mf4", TestApp.Sample)); }
                finally { File.Move(sConverter + ".gone", sConverter); }
            }
        }

        [Fact]
        public void AMalformedSettingsFileFailsTheStart()
        {
            using (var app = new TestApp())
            {
                File.WriteAllText(TestApp.SettingsPath, "<DataLogBrowser><Position>");
                // The form is built here instead of through Start, because Start asserts that Init
                // succeeds.
                app.Form = new frmMain();
                // This starts true, so the assert below proves that Init returned false rather
                // than never returning.
                bool bInit = true;
                List<string> dialogs = app.Dialogs(() => bInit = app.Form.Init());
                Assert.False(bInit);
                Assert.Contains(dialogs, d => d.Contains("Failed to load settings"));
                File.Delete(TestApp.SettingsPath);
            }
        }

        [Fact]
        public void YAxesMergeOnlyOnMatchingUnitsAndSplitOntoANewAxis()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed", "Torque", "Speed2");
                var menu = TestApp.Get<DevExpress.XtraBars.BarSubItem>(app.Panel, "menuSubYAxis");
                // Speed2 shares rpm with Speed, so only Speed's axis is offered; Torque's Nm axis
                // is not.
                app.ColumnMenu("Speed2");
                Assert.Equal(new[] { "Speed" }, menu.LinksPersistInfo.Select(l => l.Item.Caption).ToArray());
                // Merging leaves two axes, rpm and Nm.
                menu.LinksPersistInfo[0].Item.PerformClick();
                Assert.Equal(2, app.Chart.ViewXY.YAxes.Count);

                app.ColumnMenu("Speed2");
                // Once Speed2 shares an axis, the menu offers only a new axis.
                Assert.Equal(new[] { Properties.Resources.DAT_FILE_NEW_AXIS }, menu.LinksPersistInfo.Select(l => l.Item.Caption).ToArray());
                menu.LinksPersistInfo[0].Item.PerformClick();
                Assert.Equal(3, app.Chart.ViewXY.YAxes.Count);
                // Axis titles are the units, read in series order through each series' axis index.
                Assert.Equal(new[] { "rpm", "Nm", "rpm" }, app.Chart.ViewXY.PointLineSeries.Select(s => app.Chart.ViewXY.YAxes[s.AssignYAxisIndex].Title.Text).ToArray());

                // With Torque on the X axis, Speed leaves the axis that it shares with Speed2.
                app.ColumnMenu("Speed2");
                // Merging again brings the chart back to two axes before Torque becomes the X
                // param.
                menu.LinksPersistInfo[0].Item.PerformClick();
                Assert.Equal(2, app.Chart.ViewXY.YAxes.Count);
                app.ColumnMenu("Torque");
                app.Click(app.Panel, "menuCheckAxisX");
                app.Tick("Speed", false);
                // With an X param chosen, the remaining series is drawn as a freeform series
                // against Torque.
                Assert.Equal("Speed2", app.Chart.ViewXY.FreeformPointLineSeries.Single().Title.Text);
                Assert.Single(app.Chart.ViewXY.YAxes);
            }
        }

        [Fact]
        public void UntickingTheXParamReturnsTheXAxisToTime()
        {
            using (var app = new TestApp())
            {
                app.StartWithSample("Speed", "Torque");
                app.ColumnMenu("Speed");
                app.Click(app.Panel, "menuCheckAxisX");
                app.Tick("Speed", false);
                // Unticking the X param restores the time label on the X axis.
                Assert.Equal(Properties.Resources.DAT_FILE_TIME_AXIS_LABEL, app.Chart.ViewXY.XAxes[0].Title.Text);
                Assert.Equal("Torque", app.Chart.ViewXY.PointLineSeries.Single().Title.Text);
                // Torque goes back from a freeform series to a plain point line series.
                Assert.Empty(app.Chart.ViewXY.FreeformPointLineSeries);
            }
        }

        [Fact]
        public void AnExportedFileOpensWithTheSameValues()
        {
            using (var app = new TestApp())
            {
                // Torque is empty in row 2.
                string sPath = app.Write("run.dat", TestApp.Sample.Replace("DATA\t1520\t12.7", "DATA\t1520\t"));
                // The export goes into the data folder, so it shows up in the tree.
                string sOut = Path.Combine(app.DataDir, "export.dat");
                app.Start();
                app.Open(sPath);
                app.Tick("Torque");
                app.Tick("Speed2");
                app.Panel.ExportDataFile(sOut);
                // The node appears some time after ExportDataFile returns, so Until polls the tree
                // for up to 10 s.
                TestApp.Until(() => app.Tree.Nodes.Find(sOut, true).Length > 0);
                app.Open(sOut);
                Assert.Equal(10, app.Panel.CurrentFileInfo.nRows);
                // Only the ticked params are exported, in the order they were ticked.
                Assert.Equal(new[] { "Torque", "Speed2" }, app.Table.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                // Speed2 is 1500 + 30 × row: 1500, 1530, 1560.
                Assert.Equal(new[] { 1500.0, 1530, 1560 }, app.Chart.ViewXY.PointLineSeries[1].GetYValues().Take(3).ToArray());
                // Row 2, at 0.2 s, keeps an empty Torque cell between the tabs before Speed2's
                // 1560.
                Assert.Contains("1\t2026/03/01 10:00:00.2000\tLog\tT\tDATA\t\t1560", File.ReadAllLines(sOut));
                // Index 3 holds row 3's 12.5 + 0.3 = 12.8, so the empty cell in row 2 does not
                // shift the later points.
                Assert.Equal(12.8, app.Chart.ViewXY.PointLineSeries[0].Points[3].Y, 6);
            }
        }

        [Fact]
        public void BlackboxIsNotOfferedWithoutBlock1OrWhileRecording()
        {
            using (var app = new TestApp().Start())
            {
                // The menu item is read from the form's field and its Enabled state is checked
                // after each popup.
                var item = TestApp.Get<DevExpress.XtraBars.BarItem>(app.Form, "menuGenerateBlackboxDAT");
                Action popup = () => TestApp.Call(app.Form, "menuFile_Popup", null, EventArgs.Empty);
                popup();
                // Without a block1 file in the data folder the item stays disabled.
                Assert.False(item.Enabled);
                app.Write("block1", TestApp.Sample);
                app.Write("rdb.txt", "CRS_CONTROL=1\n");
                // The static InitRDBVar reads rdb.txt, which config.ini names as the system file.
                TestApp.Call(typeof(frmMain).Assembly.GetType("DataLogBrowser.Program"), "InitRDBVar");
                popup();
                // CRS_CONTROL=1 keeps the item disabled even with block1 present.
                Assert.False(item.Enabled);
                app.Write("rdb.txt", "CRS_CONTROL=0\n");
                popup();
                // The file is rewritten without a second InitRDBVar call, and the next popup
                // enables the item.
                Assert.True(item.Enabled);
            }
        }

        [Fact]
        public void VideoTriggerChanSetsTheVideosStartRow()
        {
            using (var app = new TestApp())
            {
                // Flag is 0 in rows 0 to 2 and 1 from row 3, which is 0.3 s in at 100 ms per row.
                string sPath = app.Write("run.dat", TestApp.DataLog(new[] { "VideoTriggerChan=Flag", "VideoFileName=clip.avi" },
                    new[] { "Speed", "Flag" }, new[] { "rpm", "" }, 10, (r, c) => (c == 0 ? 1500 + r : (r >= 3 ? 1 : 0)).ToString()));
                File.WriteAllBytes(Path.Combine(app.DataDir, "clip.avi"), JobTests.Avi(40000, 25));
                app.Start();
                app.Open(sPath);
                app.Tick("Speed");
                // The cursor is read from the panel's private field and compared to six decimals.
                Assert.Equal(36000.3, TestApp.Get<Arction.WinForms.Charting.Views.ViewXY.LineSeriesCursor>(app.Panel, "cursor").ValueAtXAxis, 6);
            }
        }

        [Fact]
        public void FindSaysSoWhenNothingMatches()
        {
            using (var app = new TestApp())
            {
                app.Write("a.dat", TestApp.Sample);
                app.Start();
                // No node in the tree contains "zzz".
                var dlg = new DlgTreeFind(app.Tree) { FindText = "zzz" };
                bool bFound = true;
                List<string> dialogs = app.Dialogs(() => bFound = dlg.FindNext());
                Assert.False(bFound);
                // FindNext returns false and also shows a message naming the search text.
                Assert.Contains(dialogs, d => d.Contains("'zzz' was not found."));
            }
        }
    }
}
