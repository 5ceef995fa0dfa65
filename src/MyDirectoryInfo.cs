using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DataLogBrowser
{
  /// <summary>
  /// A folder of the data tree: lists its data files and gives the tree sort its time.
  /// </summary>
  public class MyDirectoryInfo
  {
    DirectoryInfo _di;

    public MyDirectoryInfo(string sDirPath)
    {
      _di = new DirectoryInfo(sDirPath);
    }

    public DateTime LastWriteTime
    {
      get { return _di.LastWriteTime; }
    }

    /// <summary>
    /// The paths of the folder's *.dat and *.mf4 files, not recursive.
    /// </summary>
    public IEnumerable<string> EnumerateFiles()
    {
      return _di.EnumerateFiles("*.dat").Concat(_di.EnumerateFiles("*.mf4")).Select(fi => fi.FullName);
    }
  }
}
