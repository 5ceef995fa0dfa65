// Stand-in for DevExpress XtraBars: BarManager, bars, bar items and PopupMenu, built on Windows Forms tool strips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public enum BarDockStyle { Top, Bottom }
    public enum BarCanDockStyle { Bottom }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        // Tool strip items for the links, a separator before each begin-group link.
        internal ToolStripItem[] CreateViews(bool status)
        {
            var list = new List<ToolStripItem>();
            foreach (var l in this)
            {
                if (l.BeginGroup && list.Count > 0 && !status) list.Add(new ToolStripSeparator());
                list.Add(l.Item.CreateView(status));
            }
            return list.ToArray();
        }

        // Disposes tool strip items made by CreateViews, so the bar items forget them.
        internal static void Drop(ToolStripItemCollection items)
        {
            var a = new ToolStripItem[items.Count];
            items.CopyTo(a, 0);
            foreach (var i in a)
            {
                if (i is ToolStripMenuItem) Drop(((ToolStripMenuItem)i).DropDownItems);
                i.Dispose();
            }
        }
    }

    public class BarItems : List<BarItem> { }

    public class BarItemAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public abstract class BarItem : Component
    {
        string _caption = "";
        bool _enabled = true;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        protected BarItem() { }
        protected BarItem(BarManager manager, string caption)
        {
            Caption = caption;
            manager?.Items.Add(this);
        }

        public event ItemClickEventHandler ItemClick;
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public BarItemAppearance ItemAppearance { get; } = new BarItemAppearance();
        public BorderStyles Border { get; set; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? ""; ForViews(v => v.Text = _caption); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; ForViews(v => v.Enabled = value); }
        }

        public void Reset() { Caption = ""; }

        public virtual void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }

        internal void ForViews(Action<ToolStripItem> a)
        {
            Views.RemoveAll(v => v.IsDisposed);
            foreach (var v in Views) a(v);
        }

        internal ToolStripItem CreateView(bool status)
        {
            ToolStripItem v = status ? new ToolStripStatusLabel() : NewView();
            v.Text = _caption;
            v.Enabled = _enabled;
            if (ItemAppearance.Normal.Options.UseFont && ItemAppearance.Normal.Font != null) v.Font = ItemAppearance.Normal.Font;
            var sl = v as ToolStripStatusLabel;
            if (sl != null && Border != BorderStyles.NoBorder)
            {
                sl.BorderSides = ToolStripStatusLabelBorderSides.All;
                sl.BorderStyle = Border3DStyle.SunkenOuter;
            }
            Views.Add(v);
            return v;
        }

        protected virtual ToolStripItem NewView()
        {
            var mi = new ToolStripMenuItem();
            mi.Click += (s, e) => PerformClick();
            return mi;
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
    }

    public class BarStaticItem : BarItem
    {
        protected override ToolStripItem NewView() { return new ToolStripLabel(); }
    }

    public class BarHeaderItem : BarItem
    {
        protected override ToolStripItem NewView() { return new ToolStripLabel(); }
    }

    public class BarCheckItem : BarItem
    {
        bool _checked;

        // Raised on every change of Checked, also when code sets it.
        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                ForViews(v => { if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = value; });
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this));
            }
        }

        public override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }

        protected override ToolStripItem NewView()
        {
            var mi = (ToolStripMenuItem)base.NewView();
            mi.Checked = _checked;
            return mi;
        }
    }

    public class BarSubItem : BarItem
    {
        // Raised before the drop-down opens.
        public event EventHandler Popup;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public void AddItem(BarItem item) { LinksPersistInfo.Add(new LinkPersistInfo(item)); }
        public void ClearLinks() { LinksPersistInfo.Clear(); }

        protected override ToolStripItem NewView()
        {
            var mi = new ToolStripMenuItem();
            mi.DropDownItems.AddRange(LinksPersistInfo.CreateViews(false));
            mi.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                LinksInfo.Drop(mi.DropDownItems);
                mi.DropDownItems.AddRange(LinksPersistInfo.CreateViews(false));
            };
            return mi;
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container?.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// AllowCustomization and AllowMoveBarOnToolbar are only stored here. EndInit never reads
        /// them, so the tool strips it builds can't be customized or moved.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }

        public void BeginInit() { }

        // The dock controls come in the designer's order top, bottom, left, right; the main menu
        // goes into the top one as a MenuStrip, the status bar into the bottom one as a StatusStrip.
        public void EndInit()
        {
            var docks = new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            // Only MainMenu and StatusBar are shown, in the first two dock controls. Other bars in
            // Bars, and each bar's DockStyle, DockRow, DockCol and OptionsBar, are ignored in this
            // stub, unlike XtraBars, which shows every bar as a toolbar where it is docked.
            for (int i = 0; i < DockControls.Count && i < 4; i++)
            {
                var dc = DockControls[i];
                dc.Dock = docks[i];
                dc.Size = new Size(0, 0);
                ToolStrip ts = null;
                if (i == 0 && MainMenu != null) ts = new MenuStrip();
                if (i == 1 && StatusBar != null) ts = new StatusStrip();
                if (ts == null) continue;
                ts.Items.AddRange((i == 0 ? MainMenu : StatusBar).LinksPersistInfo.CreateViews(i == 1));
                ts.Dock = DockStyle.Fill;
                dc.Controls.Add(ts);
                dc.Height = ts.PreferredSize.Height;
                if (i == 0 && Form is Form) ((Form)Form).MainMenuStrip = (MenuStrip)ts;
            }
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip _menu;

        public PopupMenu(IContainer container) { container?.Add(this); }

        public event CancelEventHandler BeforePopup;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        // Raises BeforePopup (Cancel stops it), then shows the links at the screen point.
        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            if (_menu != null) { LinksInfo.Drop(_menu.Items); _menu.Dispose(); }
            _menu = new ContextMenuStrip();
            _menu.Items.AddRange(LinksPersistInfo.CreateViews(false));
            var m = _menu;
            m.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _menu?.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class ApplicationMenu : Component, ISupportInitialize
    {
        public ApplicationMenu(IContainer container) { container?.Add(this); }
        public bool AllowRibbonQATMenu { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
