// Stand-in for the maker's separate updater program, which FormDownload starts as
// "Updater.exe SyncIt" once the new files have landed. It prints the arguments it got and exits 0.
// Build it into the folder that stubs/update-server serves: mcs -out:FOLDER/Updater.exe stubs/Updater.cs
using System;

internal static class Updater
{
    private static int Main(string[] args)
    {
        Console.WriteLine(string.Join(" ", args));
        return 0;
    }
}
