// Stand-in for the maker's settings-XML helpers: child elements converted by the type's TypeConverter in the invariant culture.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Console.Shared
{
    public static class Xml
    {
        // <Position><Bounds>x, y, w, h</Bounds><Maximized>bool</Maximized></Position> with the form's normal bounds.
        public static XmlNode SaveFormBounds(Form form, XmlDocument doc)
        {
            XmlNode node = doc.CreateElement("Position");
            bool bNormal = form.WindowState == FormWindowState.Normal;
            WriteChildElement(node, "Bounds", bNormal ? form.DesktopBounds : form.RestoreBounds);
            WriteChildElement(node, "Maximized", form.WindowState == FormWindowState.Maximized);
            return node;
        }

        // A null node, or bounds off every screen when bOnScreen, leave bounds as they are.
        public static void RestoreFormBounds(XmlNode node, ref Rectangle bounds, ref bool bMaximized, bool bOnScreen)
        {
            if (node == null) return;
            Rectangle r = ReadChildElement(node, "Bounds", Rectangle.Empty);
            if (r.Width > 0 && r.Height > 0 && (!bOnScreen || Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(r))))
                bounds = r;
            bMaximized = ReadChildElement(node, "Maximized", bMaximized);
        }

        public static T ReadChildElement<T>(XmlNode node, string sName, T tDefault)
        {
            XmlNode child = node == null ? null : node[sName];
            if (child == null) return tDefault;
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(child.InnerText);
            }
            catch (Exception)
            {
                return tDefault;
            }
        }

        public static XmlNode WriteChildElement<T>(XmlNode node, string sName, T tValue)
        {
            XmlNode child = node[sName] ?? node.AppendChild((node.OwnerDocument ?? (XmlDocument)node).CreateElement(sName));
            child.InnerText = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(tValue) ?? "";
            return child;
        }

        // Writes the value, or on read sets obj's property sName from the element when it is there.
        public static void ReadWritePropertyElement<T>(bool bRead, XmlNode node, object obj, string sName, T tValue)
        {
            if (!bRead)
                WriteChildElement(node, sName, tValue);
            else if (node != null && node[sName] != null)
                obj.GetType().GetProperty(sName).SetValue(obj, ReadChildElement(node, sName, tValue), null);
        }
    }
}
