/*
 * Tests the leaderboard through the game's own process against a local score server. xUnit builds
 * a new class instance for each fact, so each fact gets its own server: the constructor starts
 * ScoreServer.dll on a free port and points SCORES_SERVER at it, and Dispose kills it. Named and
 * Board build command scripts that Play.Run types into the game.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Job J17 typed from the start against the score server stand-in, started here on a free local port.
public class LeaderboardJobTests : IDisposable
{
    /// <summary>
    /// One server process per test instance; killed in Dispose.
    /// </summary>
    readonly Process _server;

    // A new profile of that name, then the leaderboard form.
    static string Named(string name)
    {
        // Dismisses the dragon popup and waits half a second between screens before opening the
        // leaderboards.
        return "press Play\npress Go\ntype Name " + name + "\npress Confirm\nwait 0.5\npress DragonClose\nwait 0.5\npress Leaderboards\n";
    }

    static string Board(string board, string pass, string button)
    {
        // Fills in the board's name and password, presses the given button, waits half a second
        // and dumps the screen.
        return "type BoardName " + board + "\ntype BoardPass " + pass + "\npress " + button + "\nwait 0.5\nscreen\n";
    }

    static int FreePort()
    {
        // Port 0 has the OS pick an unused port; it is read back, and the listener is stopped so
        // the port can be used again.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public LeaderboardJobTests()
    {
        int port = FreePort();
        _server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll") + "\" " + port) { RedirectStandardOutput = true });
        // Blocks until the server prints its first line.
        _server.StandardOutput.ReadLine();
        // Play.Run's ProcessStartInfo copies this process's environment, so the games it starts
        // reach this server.
        Environment.SetEnvironmentVariable("SCORES_SERVER", "http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        _server.Kill();
        _server.Dispose();
    }

    [Fact]
    public void TwoProfilesJoinOneBoardAndItListsBoth()
    {
        Assert.Contains("LbName1: Bob", Play.Run(Named("Bob") + Board("Club", "secret", "BoardCreate")));
        // Ann is joined with a fresh prefs file; under BoardTotal she is listed first with 0 best
        // and 0 total, Bob second, and the third row empty.
        string output = Play.Run(Named("Ann") + Board("Club", "secret", "BoardJoin") + "press BoardTotal\nscreen");
        Assert.Contains("BoardTitle: Club", output);
        Assert.Contains("LbName1: Ann\nLbBest1: 0\nLbTotal1: 0", output);
        Assert.Contains("LbName2: Bob", output);
        Assert.Contains("LbName3: ---", output);
    }

    [Fact]
    public void AWrongPasswordOrNoServerFailsAndSavesNothing()
    {
        Play.Run(Named("Bob") + Board("Den", "secret", "BoardCreate"));
        // One prefs file shared by the next three runs, so the last can show what the failed joins
        // left saved.
        string prefs = Path.GetTempFileName();
        Assert.Contains("BoardInfo: Password incorrect", Play.Run(Named("Ann") + Board("Den", "guess", "BoardJoin"), prefs));
        string server = Environment.GetEnvironmentVariable("SCORES_SERVER");
        // A freshly freed port with nothing listening; the previous address is restored right
        // after.
        Environment.SetEnvironmentVariable("SCORES_SERVER", "http://127.0.0.1:" + FreePort());
        Assert.Contains("BoardInfo: Could not connect to \"Den\"", Play.Run("press Leaderboards\n" + Board("Den", "secret", "BoardJoin"), prefs));
        Environment.SetEnvironmentVariable("SCORES_SERVER", server);
        // Neither failure kept the board: the form comes back empty.
        Assert.Contains("BoardInfo: Name can't be empty", Play.Run("press Leaderboards\npress BoardJoin\nwait 0.5\nscreen", prefs));
    }
}
