using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataLogBrowser.Tests
{
    /// <summary>
    /// Runs the program in this process: a fresh data folder named by config.ini beside the
    /// program, the real main form with its panel, and the user's actions through the handlers
    /// that the menus and controls call.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        public static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;
        public static string SettingsPath { get { return Path.ChangeExtension(typeof(frmMain).Assembly.Location, "xml"); } }
        public static string MailslotName { get { return (string)typeof(frmMain).GetField("MAILSLOT_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }
        public readonly string DataDir;
        public frmMain Form;
        public DatFileBrowserPanel Panel;
        readonly List<string> _messages = new List<string>();

        /// <summary>bNextStart: a later start of the program, which keeps its settings.</summary>
        public TestApp(bool bNextStart = false, string sDataDir = null)
        {
            DataDir = sDataDir ?? Path.Combine(Path.GetTempPath(), "dlb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(BinDir, "config.ini"),
                "DATADIR=" + DataDir + "\nSUPPORTDIR=" + DataDir + "\nSysFile=" + Path.Combine(DataDir, "rdb.txt") +
                "\nDRHoldForReviewDir=" + Path.Combine(DataDir, "HoldForReview") + "\nSystemType=Standalone\n");
            // A mailslot of its own, so that the program started by each test is the first instance.
            typeof(frmMain).GetField("MAILSLOT_NAME", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, @"\\.\mailslot\DataLogBrowser" + Guid.NewGuid().ToString("N"));
            if (!bNextStart)
            {
                File.Delete(SettingsPath);
            }
        }

        /// <summary>Starts the program as Main does: the form, Init, then the window shown.</summary>
        public TestApp Start()
        {
            Form = new frmMain();
            Panel = Get<DatFileBrowserPanel>(Form, "_browser");
            Assert.True(Form.Init());
            Form.Show();
            Pump();
            return this;
        }

        public string Write(string sName, string sText)
        {
            string sPath = Path.Combine(DataDir, sName);
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllText(sPath, sText);
            return sPath;
        }

        /// <summary>Starts the program, opens the sample as run.dat and ticks the params; gives the file's path.</summary>
        public string StartWithSample(params string[] asTicked)
        {
            string sPath = Write("run.dat", Sample);
            Start();
            Open(sPath);
            foreach (string sParam in asTicked) Tick(sParam);
            return sPath;
        }

        /// <summary>A data-log file: header lines, PARAMS and UNITS rows, then the DATA rows.</summary>
        public static string DataLog(string[] asHeaders, string[] asParams, string[] asUnits, int nRows, Func<int, int, string> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in asHeaders) sb.Append(s).Append('\n');
            sb.Append("1\t\t\t\tPARAMS\t").Append(String.Join("\t", asParams)).Append('\n');
            sb.Append("1\t\t\t\tUNITS\t").Append(String.Join("\t", asUnits)).Append('\n');
            DateTime dt = new DateTime(2026, 3, 1, 10, 0, 0);
            for (int r = 0; r < nRows; r++)
            {
                sb.Append("1\t").Append(dt.AddMilliseconds(100 * r).ToString("yyyy/MM/dd HH:mm:ss.ffff")).Append("\tLog\tT\tDATA");
                for (int c = 0; c < asParams.Length; c++) sb.Append('\t').Append(value(r, c));
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Speed and Speed2 in rpm, Torque in Nm, over 10 rows.</summary>
        public static readonly string Sample = DataLog(new[] { "Test=Brake run 7" }, new[] { "Speed", "Torque", "Speed2" },
            new[] { "rpm", "Nm", "rpm" }, 10, (r, c) => (c == 1 ? (12.5 + r / 10.0).ToString("F1") : (1500 + 10 * r * (c + 1)).ToString()));

        public TreeView Tree { get { return Get<TreeView>(Panel, "treeViewDataDir"); } }
        public DataGridView Table { get { return Get<DataGridView>(Panel, "dataGridView1"); } }
        public Arction.WinForms.Charting.LightningChartUltimate Chart { get { return Get<Arction.WinForms.Charting.LightningChartUltimate>(Panel, "chartData"); } }
        public DevExpress.XtraGrid.Views.Grid.GridView Params { get { return Get<DevExpress.XtraGrid.Views.Grid.GridView>(Panel, "gridViewParams"); } }

        /// <summary>Selects the file's tree node, as a click does, and waits for it to load.</summary>
        public void Open(string sPath)
        {
            TreeNode[] tns = Tree.Nodes.Find(sPath, true);
            Assert.NotEmpty(tns);
            Tree.SelectedNode = tns[0];
            Pump();
        }

        /// <summary>Ticks (or unticks) a param's row in the param grid.</summary>
        public void Tick(string sParam, bool bTick = true)
        {
            int iRow = (int)Call(Panel, "GetParamIndex", sParam);
            int iHandle = Params.GetRowHandle(iRow);
            if (bTick) Params.SelectRow(iHandle); else Params.UnselectRow(iHandle);
            Pump();
        }

        public int Column(string sParam)
        {
            return Table.Columns[sParam].Index;
        }

        /// <summary>Opens the column menu of a table header, as a right click does.</summary>
        public void ColumnMenu(string sParam)
        {
            Set(Panel, "_colTarget", Column(sParam));
            Call(Panel, "popupMenuColumn_BeforePopup", null, new System.ComponentModel.CancelEventArgs());
        }

        /// <summary>Clicks a menu item of the panel or the form by its field name.</summary>
        public void Click(object owner, string sItem)
        {
            Get<DevExpress.XtraBars.BarItem>(owner, sItem).PerformClick();
            Pump();
        }

        /// <summary>Runs an action and closes, and records, each message box or dialog it opens.</summary>
        public List<string> Dialogs(Action action)
        {
            _messages.Clear();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.Modal)
                    {
                        // Mono's message box keeps its text in a field of its own, not in a control.
                        IEnumerable<object> fields = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(f));
                        _messages.Add(f.Text + "|" + String.Join("|", AllText(f).Concat(fields)));
                        f.DialogResult = DialogResult.Cancel;
                        f.Close();
                    }
                }
            };
            t.Start();
            try { action(); } finally { t.Stop(); t.Dispose(); }
            return _messages;
        }

        static IEnumerable<string> AllText(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x.Text }.Concat(AllText(x)));
        }

        public static void Pump(int ms = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Until(Func<bool> cond, int ms = 10000, [System.Runtime.CompilerServices.CallerLineNumber] int iLine = 0)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                Assert.True(DateTime.Now < end, "timed out at line " + iLine);
                Pump(50);
            }
        }

        public static T Get<T>(object o, string sName)
        {
            return (T)Field(o, sName).GetValue(o);
        }

        public static void Set(object o, string sName, object value)
        {
            Field(o, sName).SetValue(o, value);
        }

        static FieldInfo Field(object o, string sName)
        {
            return o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        }

        public static object Call(object o, string sName, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | (o is Type ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo mi = t.GetMethods(bf).First(m => m.Name == sName && m.GetParameters().Length == args.Length);
            try { return mi.Invoke(o is Type ? null : o, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>Closes the program, which saves its settings.</summary>
        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                if (Form.Visible) Form.Close(); else Form.Dispose();
            }
            Pump(100);
        }
    }
}
