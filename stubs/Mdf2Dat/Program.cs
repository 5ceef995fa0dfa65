// Stand-in for the converter Mdf2Dat.exe: here an .mf4 file holds data-log text, copied to the output.
using System;
using System.IO;

static class Program
{
    // Mdf2Dat.exe "<in.mf4>" "<out>": exit 0, or 1 when the input can't be read or the output written.
    static int Main(string[] args)
    {
        try
        {
            File.WriteAllText(args[1], File.ReadAllText(args[0]));
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }
}
