// Runs the start (example/) as a player does: its own process, commands typed on standard input.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

public static class Play
{
    /// <summary>
    /// Everything the player reaches first: a new profile named Bob, the tutorial left at once (it
    /// starts by itself the first time) and declined when offered again, then the Game level with
    /// the dragon. Ends in Game, a few seconds in.
    /// </summary>
    public const string ToGame =
        "press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5\npress DragonClose\nwait 0.5\n" +
        "press Play\nwait 2\npress Pause\npress Quit\npress Confirm\nwait 2\n" +
        "press Play\npress Cancel\nwait 0.5\npress Go\nwait 3\n";

    /// <summary>
    /// The run's standard output, then its standard error. Saved data goes to prefsFile, or to a
    /// fresh temporary file.
    /// </summary>
    public static string Run(string commands, string prefsFile = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetTempPath(),
        };
        start.Environment["PLAYERPREFS_FILE"] = prefsFile ?? Path.GetTempFileName();
        using (Process p = Process.Start(start))
        {
            Task<string> err = p.StandardError.ReadToEndAsync();
            Task<string> output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(commands + "\nquit\n");
            p.StandardInput.Close();
            p.WaitForExit();
            return output.Result + err.Result;
        }
    }
}
