// Stand-in for DevExpress XtraEditors: forms, message box, split container, track bar, check button, progress window.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        /// <summary>
        /// LookAndFeel is only stored and no skin is painted in this stub, unlike XtraForm, whose
        /// LookAndFeel decides how the form is drawn.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraUserControl : UserControl { }

    public static class XtraMessageBox
    {
        /// <summary>
        /// This shows a plain Windows Forms MessageBox, unlike XtraMessageBox, which draws its own
        /// dialog in the application's skin.
        /// </summary>
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
    }

    public enum SplitPanelVisibility { Both, Panel2 }

    // Horizontal puts the panels side by side; SplitterPosition is Panel1's size, kept within the control.
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        int _pos = 100;
        bool _applying;
        SplitPanelVisibility _vis;

        public SplitContainerControl()
        {
            FixedPanel = FixedPanel.Panel1;
            SplitterMoved += (s, e) => { if (!_applying) _pos = SplitterDistance; };
        }

        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; Apply(); }
        }

        public int SplitterPosition
        {
            get { return _pos; }
            set { _pos = value; Apply(); }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return _vis; }
            set
            {
                _vis = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Apply();
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Apply(); }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Apply();
        }

        void Apply()
        {
            int size = (Horizontal ? Width : Height) - SplitterWidth - Panel2MinSize;
            int d = Math.Max(Panel1MinSize, Math.Min(_pos, size));
            if (size <= Panel1MinSize || d == SplitterDistance) return;
            _applying = true;
            try { SplitterDistance = d; } catch (Exception) { }
            _applying = false;
        }
    }

    // A track bar; Properties holds its range, EditValueChanged follows Value.
    public class ZoomTrackBarControl : TrackBar, ISupportInitialize
    {
        public ZoomTrackBarControl()
        {
            Properties = new RepositoryItemZoomTrackBar(this);
            TickStyle = TickStyle.None;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler EditValueChanged;

        // Raised before the track bar moves on a press, and after it has moved on release.
        public new event MouseEventHandler MouseDown, MouseUp;
        protected override void OnMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); MouseUp?.Invoke(this, e); }

        public RepositoryItemZoomTrackBar Properties { get; }
        public object MenuManager { get; set; }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class ImageOptions
    {
        readonly CheckButton _owner;
        internal ImageOptions(CheckButton owner) { _owner = owner; }
        public ImageList ImageList { get { return _owner.List; } set { _owner.List = value; _owner.ShowImage(); } }
        public int ImageIndex { get { return _owner.ImageIndex; } set { _owner.ImageIndex = value; } }
    }

    // A button that stays in while Checked; ImageIndex picks the image from ImageOptions.ImageList.
    public class CheckButton : CheckBox
    {
        int _index = -1;
        internal ImageList List;

        public CheckButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            ImageOptions = new ImageOptions(this);
        }

        public ImageOptions ImageOptions { get; }

        public new int ImageIndex
        {
            get { return _index; }
            set { _index = value; ShowImage(); }
        }

        internal void ShowImage()
        {
            Image = (List != null && _index >= 0 && _index < List.Images.Count) ? List.Images[_index] : null;
        }
    }

    // A small modeless window with a caption and a progress bar, centred on its owner.
    public class ProgressWindow : Form
    {
        readonly Label _label = new Label();
        readonly ProgressBar _bar = new ProgressBar();

        public ProgressWindow()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(320, 64);
            _label.SetBounds(10, 8, 300, 20);
            _bar.SetBounds(10, 32, 300, 20);
            Controls.Add(_label);
            Controls.Add(_bar);
        }

        public void DisableCancel() { }

        public void ShowCenter(Form owner)
        {
            Rectangle r = (owner != null && owner.Visible) ? owner.Bounds : Screen.PrimaryScreen.WorkingArea;
            Location = new Point(r.X + (r.Width - Width) / 2, r.Y + (r.Height - Height) / 2);
            if (owner != null && owner.Visible) Owner = owner;
            Show();
            Refresh();
        }

        public void SetMarqueProgress(string caption)
        {
            _label.Text = Text = caption;
            _label.Refresh();
        }

        public void SetProgress(int percent)
        {
            _bar.Value = Math.Max(0, Math.Min(100, percent));
            _bar.Refresh();
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemZoomTrackBar : ISupportInitialize
    {
        readonly TrackBar _owner;
        internal RepositoryItemZoomTrackBar(TrackBar owner) { _owner = owner; }
        public int Minimum { get { return _owner.Minimum; } set { _owner.Minimum = value; } }
        public int Maximum { get { return _owner.Maximum; } set { _owner.Maximum = value; } }
        public int Middle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder = 1 }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Skin }

    public class UserLookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
    }
}
