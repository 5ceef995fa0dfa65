// Stand-in for the maker's tool-panel contracts, panel attributes, small extensions and About box.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Console.Shared
{
    public interface IXmlNodeSerialize
    {
        void ReadWrite(bool Read, XmlNode node);
    }

    public interface IConsoleToolPanel
    {
        bool CanShow { get; }
        void OnUpdateData();
        void OnUpdateUI();
        void OnMessage(string Message);
        int CircuitIndex { set; }
        bool IsDirty { get; set; }
        DevExpress.XtraBars.PopupMenu Actions { get; }
        bool ReadOnly { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ConsolePanelAttribute : Attribute { }

    // The panel's image: the static property sKey of a resource class.
    [AttributeUsage(AttributeTargets.Class)]
    public class ImageAttribute : Attribute
    {
        public ImageAttribute(Type typeResources, string sKey) { }
    }

    public static class Extensions
    {
        public static int Enforce(this int i, int iMin, int iMax)
        {
            return Math.Max(iMin, Math.Min(iMax, i));
        }

        // A minimized form comes back to normal.
        public static void Restore(this Form form)
        {
            if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
        }
    }

    public static class PTLIBUtil
    {
        public static void ShowAboutDialog(string sPath, string sTitle)
        {
            using (var dlg = new AboutDialog(sPath, sTitle)) dlg.ShowDialog();
        }
    }

    // A modal box with the title and the program's name, version and file date, read from the file at sPath.
    public class AboutDialog : Form
    {
        public AboutDialog(string sPath, string sTitle)
        {
            string sVersion = FileVersionInfo.GetVersionInfo(sPath).FileVersion;
            if (string.IsNullOrEmpty(sVersion)) sVersion = AssemblyName.GetAssemblyName(sPath).Version.ToString();
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 130);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(270, 95, 80, 25) };
            Controls.Add(new Label
            {
                Bounds = new Rectangle(12, 12, 336, 75),
                Text = string.Format("{0}\nVersion {1}\n{2}", Path.GetFileNameWithoutExtension(sPath), sVersion, File.GetLastWriteTime(sPath))
            });
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }
    }
}
