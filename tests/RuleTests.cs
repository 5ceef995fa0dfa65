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
                string[] asParams = Enumerable.Range(1, 34).Select(i => "P" + i).ToArray();
                string sWide = app.Write("wide.dat", TestApp.DataLog(new string[0], asParams, asParams.Select(p => "V").ToArray(), 3, (r, c) => (r + c).ToString()));
                string sLong = app.Write("long.dat", TestApp.DataLog(new string[0], new[] { "N" }, new[] { "V" }, 1000002, (r, c) => r.ToString()));
                app.Start();
                app.Open(sWide);
                for (int i = 1; i <= 32; i++) app.Tick("P" + i);
                List<string> dialogs = app.Dialogs(() => app.Tick("P33"));
                Assert.Contains(dialogs, d => d.Contains(String.Format(Properties.Resources.DAT_FILE_SERIES_LIMIT_REACHED, 32)));
                Assert.Equal(32, app.Params.SelectedRowsCount);
                Assert.Equal(32, app.Chart.ViewXY.PointLineSeries.Count);

                // What ticking reads, without a table of a million rows, which Mono's grid is slow to free.
                app.Open(sLong);
                object[] args = { "N", 5, "", null, null };
                TestApp.Call(app.Panel, "LoadColumnData", args);
                double[] aValues = (double[])args[4];
                Assert.Equal(500001, aValues.Length);
                Assert.Equal(new double[] { 0, 2, 4 }, aValues.Take(3).ToArray());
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
                TreeNode tnGone = app.Tree.Nodes.Find(sGone, true)[0];
                File.Delete(sGone);
                app.Tree.SelectedNode = tnGone;
                Assert.Equal(sGood, app.Panel.CurrentFileInfo.fi.FullName);

                var tnLogsetup = new TreeNode("logsetup.dat") { Tag = new FileInfo(sLogsetup) };
                List<string> dialogs = app.Dialogs(() => TestApp.Call(app.Panel, "treeViewDataDir_AfterSelect", null, new TreeViewEventArgs(tnLogsetup)));
                Assert.Contains(dialogs, d => d.Contains(String.Format(Properties.Resources.UNABLE_OPEN_FILE, "logsetup.dat")));
                Assert.Equal(sGood, app.Panel.CurrentFileInfo.fi.FullName);
            }
        }

        [Fact]
        public void AMalformedSettingsFileFailsTheStart()
        {
            using (var app = new TestApp())
            {
                File.WriteAllText(TestApp.SettingsPath, "<DataLogBrowser><Position>");
                app.Form = new frmMain();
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
                app.ColumnMenu("Speed2");
                Assert.Equal(new[] { "Speed" }, menu.LinksPersistInfo.Select(l => l.Item.Caption).ToArray());
                menu.LinksPersistInfo[0].Item.PerformClick();
                Assert.Equal(2, app.Chart.ViewXY.YAxes.Count);

                app.ColumnMenu("Speed2");
                Assert.Equal(new[] { Properties.Resources.DAT_FILE_NEW_AXIS }, menu.LinksPersistInfo.Select(l => l.Item.Caption).ToArray());
                menu.LinksPersistInfo[0].Item.PerformClick();
                Assert.Equal(3, app.Chart.ViewXY.YAxes.Count);
                Assert.Equal(new[] { "rpm", "Nm", "rpm" }, app.Chart.ViewXY.PointLineSeries.Select(s => app.Chart.ViewXY.YAxes[s.AssignYAxisIndex].Title.Text).ToArray());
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
                Assert.Equal(Properties.Resources.DAT_FILE_TIME_AXIS_LABEL, app.Chart.ViewXY.XAxes[0].Title.Text);
                Assert.Equal("Torque", app.Chart.ViewXY.PointLineSeries.Single().Title.Text);
                Assert.Empty(app.Chart.ViewXY.FreeformPointLineSeries);
            }
        }

        [Fact]
        public void AnExportedFileOpensWithTheSameValues()
        {
            using (var app = new TestApp())
            {
                string sPath = app.Write("run.dat", TestApp.Sample);
                string sOut = Path.Combine(app.DataDir, "export.dat");
                app.Start();
                app.Open(sPath);
                app.Tick("Torque");
                app.Tick("Speed2");
                app.Panel.ExportDataFile(sOut);
                TestApp.Until(() => app.Tree.Nodes.Find(sOut, true).Length > 0);
                app.Open(sOut);
                Assert.Equal(10, app.Panel.CurrentFileInfo.nRows);
                Assert.Equal(new[] { "Torque", "Speed2" }, app.Table.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                Assert.Equal(new[] { 1500.0, 1530, 1560 }, app.Chart.ViewXY.PointLineSeries[1].GetYValues().Take(3).ToArray());
            }
        }

        [Fact]
        public void BlackboxIsNotOfferedWithoutBlock1OrWhileRecording()
        {
            using (var app = new TestApp().Start())
            {
                var item = TestApp.Get<DevExpress.XtraBars.BarItem>(app.Form, "menuGenerateBlackboxDAT");
                Action popup = () => TestApp.Call(app.Form, "menuFile_Popup", null, EventArgs.Empty);
                popup();
                Assert.False(item.Enabled);
                app.Write("block1", TestApp.Sample);
                app.Write("rdb.txt", "CRS_CONTROL=1\n");
                TestApp.Call(typeof(frmMain).Assembly.GetType("DataLogBrowser.Program"), "InitRDBVar");
                popup();
                Assert.False(item.Enabled);
                app.Write("rdb.txt", "CRS_CONTROL=0\n");
                popup();
                Assert.True(item.Enabled);
            }
        }

        [Fact]
        public void VideoTriggerChanSetsTheVideosStartRow()
        {
            using (var app = new TestApp())
            {
                string sPath = app.Write("run.dat", TestApp.DataLog(new[] { "VideoTriggerChan=Flag", "VideoFileName=clip.avi" },
                    new[] { "Speed", "Flag" }, new[] { "rpm", "" }, 10, (r, c) => (c == 0 ? 1500 + r : (r >= 3 ? 1 : 0)).ToString()));
                File.WriteAllBytes(Path.Combine(app.DataDir, "clip.avi"), JobTests.Avi(40000, 25));
                app.Start();
                app.Open(sPath);
                app.Tick("Speed");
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
                var dlg = new DlgTreeFind(app.Tree) { FindText = "zzz" };
                bool bFound = true;
                List<string> dialogs = app.Dialogs(() => bFound = dlg.FindNext());
                Assert.False(bFound);
                Assert.Contains(dialogs, d => d.Contains("'zzz' was not found."));
            }
        }
    }
}
