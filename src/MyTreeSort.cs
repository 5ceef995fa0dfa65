using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace DataLogBrowser
{
  /// <summary>
  /// The data tree's node sorter: by name, or by last write time, newest first, measured from Current.
  /// </summary>
  public class MyTreeSort : IComparer
  {
    public bool ByLastWrite { get; set; }
    public DateTime Current { get; set; }

    public int Compare(object x, object y)
    {
      TreeNode tnX = (TreeNode)x;
      TreeNode tnY = (TreeNode)y;
      if (!ByLastWrite)
      {
        return String.Compare(tnX.Text, tnY.Text, true);
      }
      return (Current - GetLastWrite(tnX)).CompareTo(Current - GetLastWrite(tnY));
    }

    static DateTime GetLastWrite(TreeNode tn)
    {
      FileInfo fi = tn.Tag as FileInfo;
      if (fi != null)
      {
        return fi.LastWriteTime;
      }
      MyDirectoryInfo di = tn.Tag as MyDirectoryInfo;
      return (di != null) ? di.LastWriteTime : DateTime.MinValue;
    }
  }
}
