// Stand-in for DevExpress Data and Utils: selection events, summary types, appearance settings.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Data
{
    public enum SummaryItemType { Count }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// Only False is defined here; the DevExpress enum also has True and Default.
    /// </summary>
    public enum DefaultBoolean { False }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}
