/*
 * Groups a FileInfo with two int counts; copying this struct still shares the FileInfo.
 */
using System.IO;

namespace DataLogBrowser
{
    public struct DataLogInfo
    {
        public FileInfo fi;
        public int nRows;
        public int nCols;
    }
}
