// Stand-in for the blackbox converter bbviewer.exe: here block1 in $DATADIR holds data-log text, copied to the /g path.
using System;
using System.IO;

static class Program
{
    // bbviewer.exe /silent /nobackup /g "<out.dat>": exit 0, or 1 without block1 (or without /g).
    static int Main(string[] args)
    {
        try
        {
            int iOut = Array.FindIndex(args, a => a.Equals("/g", StringComparison.OrdinalIgnoreCase));
            if (iOut < 0) return 1;
            string sOut = args[iOut + 1];
            string sIn = Path.Combine(Console.Shared.INI.Read(null, "$DATADIR", ""), "block1");
            string sText = File.ReadAllText(sIn);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sOut)));
            File.WriteAllText(sOut, sText);
            return 0;
        }
        catch (Exception ex)
        {
            System.Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }
}
