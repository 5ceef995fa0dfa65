// Stand-in for the maker's property window and its localized property attributes, on a Windows Forms PropertyGrid.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Console.Shared
{
    public static class Resources
    {
        public static string PropertyManager { get { return "Properties"; } }

        // The text of the static string property sKey of a resource class, or sKey when it has none.
        internal static string Lookup(Type typeResources, string sKey)
        {
            PropertyInfo pi = typeResources == null ? null : typeResources.GetProperty(sKey, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (pi == null ? null : pi.GetValue(null, null) as string) ?? sKey;
        }
    }

    public class DisplayNameLocalizedAttribute : DisplayNameAttribute
    {
        Type _type; string _sKey;
        public DisplayNameLocalizedAttribute(Type typeResources, string sKey) { _type = typeResources; _sKey = sKey; }
        public override string DisplayName { get { return Resources.Lookup(_type, _sKey); } }
    }

    public class DescriptionLocalizedAttribute : DescriptionAttribute
    {
        Type _type; string _sKey;
        public DescriptionLocalizedAttribute(Type typeResources, string sKey) { _type = typeResources; _sKey = sKey; }
        public override string Description { get { return Resources.Lookup(_type, _sKey); } }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class FilterStringLocalizedAttribute : Attribute
    {
        Type _type; string _sKey;
        public FilterStringLocalizedAttribute(Type typeResources, string sKey) { _type = typeResources; _sKey = sKey; }
        public string FilterString { get { return Resources.Lookup(_type, _sKey); } }
    }

    // Browsable false hides the property from the property window.
    [AttributeUsage(AttributeTargets.Property)]
    public class ConsoleBrowsableAttribute : Attribute
    {
        public ConsoleBrowsableAttribute(bool bBrowsable, bool bAdvanced) { Browsable = bBrowsable; }
        public bool Browsable { get; private set; }
    }

    // Edits a path through an open-file dialog filtered by the property's FilterStringLocalized.
    public class FilePathEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var filter = context == null ? null : context.PropertyDescriptor.Attributes.OfType<FilterStringLocalizedAttribute>().FirstOrDefault();
            using (var dlg = new OpenFileDialog())
            {
                if (filter != null) dlg.Filter = filter.FilterString;
                dlg.FileName = value as string ?? "";
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : value;
            }
        }
    }

    // A property grid of obj's public properties that carry DisplayNameLocalized and are not hidden by ConsoleBrowsable.
    public class PropertyManager : UserControl
    {
        PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill };

        public PropertyManager(object context)
        {
            Controls.Add(_grid);
        }

        public void ShowProperties(object obj, object context)
        {
            // The object's own descriptor is filtered, so that the grid lists the same properties whenever it refreshes.
            if (obj != null) TypeDescriptor.AddProvider(new Filter(TypeDescriptor.GetProvider(obj)), obj);
            _grid.SelectedObject = obj;
        }

        class Filter : TypeDescriptionProvider
        {
            public Filter(TypeDescriptionProvider parent) : base(parent) { }
            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) { return new View(base.GetTypeDescriptor(objectType, instance)); }
        }

        class View : CustomTypeDescriptor
        {
            public View(ICustomTypeDescriptor parent) : base(parent) { }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                var list = base.GetProperties(attributes).Cast<PropertyDescriptor>().Where(pd =>
                {
                    var a = pd.Attributes.OfType<Attribute>();
                    return a.OfType<DisplayNameLocalizedAttribute>().Any() && a.OfType<ConsoleBrowsableAttribute>().All(b => b.Browsable);
                });
                return new PropertyDescriptorCollection(list.ToArray());
            }

            public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
        }
    }
}
