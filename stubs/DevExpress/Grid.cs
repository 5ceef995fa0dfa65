// Stand-in for DevExpress XtraGrid: GridControl showing its GridView in a virtual-mode DataGridView, with a find box and check-box row selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem { }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType type) { SummaryType = type; }
        public SummaryItemType SummaryType { get; }
    }

    // Caption on top, then a find box, then the rows of MainView, then the footer.
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        object _source;
        GridView _view;
        internal readonly GridTable Table;
        internal readonly Label Caption = new Label { Dock = DockStyle.Top, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
        internal readonly TextBox Find = new TextBox { Dock = DockStyle.Fill };
        internal readonly Panel Footer = new Panel { Dock = DockStyle.Bottom, Visible = false };

        public GridControl()
        {
            Table = new GridTable(this) { Dock = DockStyle.Fill };
            // The find panel is always visible in this stub, unlike XtraGrid, where it stays
            // hidden until the user opens it or it is set to be always visible.
            var findPanel = new Panel { Dock = DockStyle.Top, Height = Find.PreferredHeight };
            findPanel.Controls.Add(Find);
            findPanel.Controls.Add(new Label { Text = "Find", Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft });
            Footer.Height = Find.PreferredHeight;
            Footer.Paint += (s, e) => _view?.PaintFooter(e.Graphics);
            Controls.Add(Table);
            Controls.Add(Footer);
            Controls.Add(findPanel);
            Controls.Add(Caption);
            Find.TextChanged += (s, e) => { if (_view != null) _view.FindFilterText = Find.Text; };
        }

        // Raised for each key pressed in the grid; Handled swallows the key.
        public event KeyEventHandler ProcessGridKey;
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public GridView MainView
        {
            get { return _view; }
            set { _view = value; if (value != null) { value.GridControl = this; value.SetSource(_source); } }
        }

        public object DataSource
        {
            get { return _source; }
            set { _source = value; _view?.SetSource(value); }
        }

        public void RefreshDataSource() { _view?.RefreshData(); }

        public void BeginInit() { }
        public void EndInit() { _view?.Sync(); }

        internal bool RaiseKey(KeyEventArgs e)
        {
            ProcessGridKey?.Invoke(this, e);
            return e.Handled;
        }
    }

    // The rows; values come from the view on demand.
    internal class GridTable : DataGridView
    {
        readonly GridControl _grid;
        bool _blocked;
        internal bool Syncing;

        public GridTable(GridControl grid)
        {
            _grid = grid;
            VirtualMode = true;
            // The table is always read-only, so cells are never edited here whatever
            // OptionsBehavior holds. In XtraGrid, an editable view lets the user edit cells.
            ReadOnly = true;
            AllowUserToAddRows = AllowUserToDeleteRows = AllowUserToResizeRows = false;
            AllowUserToOrderColumns = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
        }

        GridView View { get { return _grid.MainView; } }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            var col = Columns[e.ColumnIndex].Tag as GridColumn;
            if (View != null && col != null) e.Value = View.GetCellValue(e.RowIndex, col);
            base.OnCellValueNeeded(e);
        }

        // MouseDown first, then BeforeLeaveRow when the click would move the focused row.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _blocked = false;
            if (View == null) { base.OnMouseDown(e); return; }
            View.RaiseMouseDown(e);
            var hit = HitTest(e.X, e.Y);
            int cur = CurrentCellAddress.Y;
            if (hit.Type == DataGridViewHitTestType.Cell && cur >= 0 && hit.RowIndex != cur)
            {
                var a = new RowAllowEventArgs(true);
                View.RaiseBeforeLeaveRow(a);
                _blocked = !a.Allow;
            }
            if (!_blocked) base.OnMouseDown(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (!_blocked && e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0
                && View != null && Columns[e.ColumnIndex].Tag == View.CheckColumn)
                View.ToggleRow(e.RowIndex);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_grid.RaiseKey(e)) return;
            base.OnKeyDown(e);
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            if (Syncing || View == null) return;
            int off = View.CheckMode ? 1 : 0;
            foreach (DataGridViewColumn c in Columns)
                if (c.Tag is GridColumn && c.Tag != View.CheckColumn) ((GridColumn)c.Tag).SetVisibleIndex(Math.Max(0, c.DisplayIndex - off));
        }

        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); _grid.Footer.Invalidate(); }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!Syncing && e.Column.Tag is GridColumn) ((GridColumn)e.Column.Tag).Width = e.Column.Width;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        string _field = "", _caption;
        int _vi = -1;
        bool _visible = true;
        internal GridView View;
        internal bool Fit;

        public string Name { get; set; }
        public int Width { get; set; }
        public List<GridSummaryItem> Summary { get; } = new List<GridSummaryItem>();
        public string FieldName { get { return _field; } set { _field = value ?? ""; View?.LayoutChanged(); } }
        public string Caption { get { return _caption ?? _field; } set { _caption = value; View?.LayoutChanged(); } }
        public bool Visible { get { return _visible; } set { _visible = value; View?.LayoutChanged(); } }

        // Display order; a negative value hides the column.
        public int VisibleIndex
        {
            get { return _visible ? (View != null ? View.VisibleColumns.IndexOf(this) : _vi) : -1; }
            set { _visible = value >= 0; _vi = value; View?.LayoutChanged(); }
        }

        internal void SetVisibleIndex(int i) { _vi = i; }
        internal int Order { get { return _vi < 0 ? 100000 + (View?.Columns.IndexOf(this) ?? 0) : _vi; } }

        public void BestFit() { Fit = true; View?.LayoutChanged(); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly GridView _view;
        internal GridColumnCollection(GridView view) { _view = view; }

        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }

        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }

        public GridColumn AddVisible(string fieldName) { return AddVisible(fieldName, fieldName); }
        public GridColumn AddVisible(string fieldName, string caption)
        {
            var c = new GridColumn { FieldName = fieldName, Caption = caption, Name = "col" + fieldName };
            Add(c);
            return c;
        }

        protected override void InsertItem(int index, GridColumn item) { base.InsertItem(index, item); item.View = _view; _view.LayoutChanged(); }
        protected override void RemoveItem(int index) { this[index].View = null; base.RemoveItem(index); _view.LayoutChanged(); }
        protected override void ClearItems() { foreach (var c in this) c.View = null; base.ClearItems(); _view.LayoutChanged(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(bool allow) { Allow = allow; }
        public bool Allow { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridColumn Column { get; internal set; }
        public bool InColumnPanel { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { CheckBoxRowSelect = 2 }

    public class GridOptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } }
    public class GridOptionsCustomization { public bool AllowGroup { get; set; } = true; }

    public class GridOptionsView
    {
        /// <summary>
        /// This stub has no group panel, so ShowGroupPanel and AllowGroup are only stored. In
        /// XtraGrid, the group panel shows by default and rows can be grouped by dragging a column
        /// header into it.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowFooter { get; set; }
    }

    public class GridOptionsSelection
    {
        public int CheckBoxSelectorColumnWidth { get; set; } = 20;
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridViewAppearances { public AppearanceObject ViewCaption { get; } = new AppearanceObject(); }

    // Row handles are positions among the rows that pass the find filter; selection is kept by data-source row.
    public class GridView : BaseView
    {
        object _source;
        List<object> _items = new List<object>();
        List<int> _rows = new List<int>();
        readonly HashSet<int> _selected = new HashSet<int>();
        string _find = "";
        int _lock;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public event SelectionChangedEventHandler SelectionChanged;
        public event RowFilterEventHandler CustomRowFilter;
        public event RowAllowEventHandler BeforeLeaveRow;
        public event MouseEventHandler MouseDown;

        public GridColumnCollection Columns { get; }
        public string ViewCaption { get; set; }
        /// <summary>
        /// ActiveFilterString is only stored. Rows are filtered only by the find text and
        /// CustomRowFilter, unlike XtraGrid, which filters the view by this criteria string.
        /// </summary>
        public string ActiveFilterString { get; set; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        internal readonly GridColumn CheckColumn = new GridColumn { Name = "DX$CheckboxSelectorColumn", FieldName = "DX$CheckboxSelectorColumn" };
        /// <summary>
        /// Check-box selection follows MultiSelectMode alone here and OptionsSelection.MultiSelect
        /// is never read, unlike XtraGrid, where the mode takes effect only while MultiSelect is
        /// true.
        /// </summary>
        internal bool CheckMode { get { return OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect; } }

        // A DataTable source shows as its DefaultView.
        public object DataSource { get { return _source; } }

        public List<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).OrderBy(c => c.Order).ToList(); }
        }

        public int RowCount { get { return _rows.Count; } }
        public int SelectedRowsCount { get { return _selected.Count; } }

        public string FindFilterText
        {
            get { return _find; }
            set
            {
                value = value ?? "";
                if (_find == value) return;
                _find = value;
                var box = GridControl?.Find;
                if (box != null && box.Text != value) box.Text = value;
                ApplyFilter();
            }
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            int i = _rows.IndexOf(dataSourceIndex);
            return i < 0 ? GridControl.InvalidRowHandle : i;
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsValid(rowHandle) ? _rows[rowHandle] : GridControl.InvalidRowHandle;
        }

        public bool IsRowSelected(int rowHandle) { return IsValid(rowHandle) && _selected.Contains(_rows[rowHandle]); }

        public int[] GetSelectedRows()
        {
            return Enumerable.Range(0, _rows.Count).Where(h => _selected.Contains(_rows[h])).ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            if (IsValid(rowHandle) && _selected.Add(_rows[rowHandle])) Changed(CollectionChangeAction.Add, rowHandle);
        }

        public void UnselectRow(int rowHandle)
        {
            if (IsValid(rowHandle) && _selected.Remove(_rows[rowHandle])) Changed(CollectionChangeAction.Remove, rowHandle);
        }

        public void ClearSelection()
        {
            if (_selected.Count == 0) return;
            _selected.Clear();
            Changed(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void BeginUpdate() { _lock++; }
        public void EndUpdate() { if (_lock > 0 && --_lock == 0) Sync(); }

        public void RefreshData()
        {
            var src = _source is IListSource ? ((IListSource)_source).GetList() : _source as IEnumerable;
            _items = src == null ? new List<object>() : src.Cast<object>().ToList();
            ApplyFilter();
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo();
            var t = GridControl?.Table;
            if (t == null) return info;
            var hit = t.HitTest(pt.X, pt.Y);
            if (hit.ColumnIndex >= 0) info.Column = t.Columns[hit.ColumnIndex].Tag as GridColumn;
            info.InColumnPanel = hit.Type == DataGridViewHitTestType.ColumnHeader;
            return info;
        }

        public override void EndInit() { Sync(); }

        internal void SetSource(object source)
        {
            _source = source is DataTable ? ((DataTable)source).DefaultView : source;
            _selected.Clear();
            RefreshData();
        }

        internal object GetCellValue(int rowHandle, GridColumn col)
        {
            if (col == CheckColumn) return IsRowSelected(rowHandle);
            return IsValid(rowHandle) ? Value(_rows[rowHandle], col.FieldName) : null;
        }

        internal void ToggleRow(int rowHandle)
        {
            if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle);
        }

        // Each column's Count summary, the rows that pass the find filter, under that column.
        internal void PaintFooter(Graphics g)
        {
            var t = GridControl.Table;
            foreach (DataGridViewColumn dc in t.Columns)
            {
                var r = t.GetColumnDisplayRectangle(dc.Index, false);
                // Only Count summaries are drawn, so any other summary type leaves its footer cell
                // empty in this stub. XtraGrid also computes sums, averages and the other summary
                // kinds.
                if (((GridColumn)dc.Tag).Summary.OfType<GridColumnSummaryItem>().Any(i => i.SummaryType == SummaryItemType.Count))
                    TextRenderer.DrawText(g, RowCount.ToString(), t.Font, new Rectangle(r.X, 0, r.Width, GridControl.Footer.Height), t.ForeColor, TextFormatFlags.VerticalCenter);
            }
        }

        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void RaiseBeforeLeaveRow(RowAllowEventArgs e) { BeforeLeaveRow?.Invoke(this, e); }

        internal void LayoutChanged() { Sync(); }

        bool IsValid(int rowHandle) { return rowHandle >= 0 && rowHandle < _rows.Count; }

        object Value(int index, string field)
        {
            object item = _items[index];
            var drv = item as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(field) ? drv.Row[field] : null;
            var pd = TypeDescriptor.GetProperties(item).Find(field, false);
            return pd?.GetValue(item);
        }

        void Changed(CollectionChangeAction action, int rowHandle)
        {
            GridControl?.Table.Invalidate();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(action, rowHandle));
        }

        // Rows with a visible cell containing the find text stay; CustomRowFilter is asked first.
        void ApplyFilter()
        {
            _rows = new List<int>();
            var cols = VisibleColumns;
            for (int i = 0; i < _items.Count; i++)
            {
                bool visible = true;
                if (_find != "")
                {
                    var e = new RowFilterEventArgs(i, true);
                    CustomRowFilter?.Invoke(this, e);
                    visible = e.Handled ? e.Visible : cols.Any(c =>
                        Convert.ToString(Value(i, c.FieldName)).IndexOf(_find, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                if (visible) _rows.Add(i);
            }
            Sync();
        }

        // Brings the grid control up to date unless BeginUpdate holds it.
        internal void Sync()
        {
            var g = GridControl;
            if (g == null || g.MainView != this || _lock > 0) return;
            var t = g.Table;
            g.Caption.Visible = OptionsView.ShowViewCaption;
            g.Caption.Text = ViewCaption;
            if (Appearance.ViewCaption.Options.UseFont && Appearance.ViewCaption.Font != null) g.Caption.Font = Appearance.ViewCaption.Font;
            g.Caption.Height = g.Caption.Font.Height + 8;
            g.Footer.Visible = OptionsView.ShowFooter;
            var cols = VisibleColumns;
            if (CheckMode) cols.Insert(0, CheckColumn);
            t.Syncing = true;
            t.RowHeadersVisible = OptionsView.ShowIndicator;
            t.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (!cols.SequenceEqual(t.Columns.Cast<DataGridViewColumn>().Select(c => c.Tag)) ||
                t.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText != ((GridColumn)c.Tag).Caption && c.Tag != CheckColumn))
            {
                t.RowCount = 0;
                t.Columns.Clear();
                foreach (var c in cols)
                {
                    DataGridViewColumn dc = c == CheckColumn ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    dc.Name = c.Name ?? c.FieldName;
                    dc.Tag = c;
                    // Columns are never sortable in this stub, unlike XtraGrid, where clicking a
                    // column header sorts the rows by that column.
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dc.HeaderText = c == CheckColumn ? "" : c.Caption;
                    if (c == CheckColumn) { dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; dc.Width = OptionsSelection.CheckBoxSelectorColumnWidth; dc.Resizable = DataGridViewTriState.False; }
                    else if (c.Width > 0) dc.Width = c.Width;
                    t.Columns.Add(dc);
                }
            }
            if (_rows.Count < t.RowCount) t.RowCount = 0;
            t.RowCount = t.Columns.Count == 0 ? 0 : _rows.Count;
            foreach (DataGridViewColumn dc in t.Columns)
            {
                var c = (GridColumn)dc.Tag;
                if (c.Fit && !OptionsView.ColumnAutoWidth) { t.AutoResizeColumn(dc.Index, DataGridViewAutoSizeColumnMode.AllCells); c.Width = dc.Width; }
                c.Fit = false;
            }
            t.Syncing = false;
            t.Invalidate();
        }
    }
}
