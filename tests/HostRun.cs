using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using LitJson;

/// <summary>
/// The program as a player starts it: the host in a process of its own, its data folder's settings
/// pointing the center server at the test's server stand-in, driven by typed lines.
/// </summary>
public sealed class HostRun : IDisposable
{
    readonly Process host;
    readonly System.Collections.Concurrent.BlockingCollection<string> output = new System.Collections.Concurrent.BlockingCollection<string>();
    readonly System.Collections.Concurrent.ConcurrentQueue<string> log = new System.Collections.Concurrent.ConcurrentQueue<string>();
    readonly List<string> sent = new List<string>();

    /// <summary>The host against the server stand-in; the VersionMgr flags named (e.g. "fastLogin")
    /// are switched on in its settings, as a build with them ships. The daily first-recharge advert
    /// (firstBuyTips), which opens over any screen 10 s into the city from level 6, is off.</summary>
    public HostRun(ServerStandIn server, params string[] versionFlagsOn)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(AppContext.BaseDirectory, "data"), data);
        JsonData settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "Settings.json")));
        settings["CenterServerPort"] = server.centerPort;
        settings["VersionMgr"]["firstBuyTips"] = false;
        foreach (string flag in versionFlagsOn)
            settings["VersionMgr"][flag] = true;
        File.WriteAllText(Path.Combine(data, "Settings.json"), settings.ToJson());

        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["GAME_DATA"] = data;
        start.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(data, "persistent");
        host = Process.Start(start);
        host.ErrorDataReceived += (sender, e) => { if (e.Data != null) log.Enqueue(e.Data); };
        host.BeginErrorReadLine();
        host.OutputDataReceived += (sender, e) => { if (e.Data != null) output.Add(e.Data); };
        host.BeginOutputReadLine();
    }

    /// <summary>Logs the sample user (stubs/GameServer/replies/login.json) in, with the named or given
    /// replies besides, and waits for the main window.</summary>
    public static HostRun LoggedIn(params string[] replies)
    {
        List<string> all = new List<string> { "login" };
        all.AddRange(replies);
        HostRun run = new HostRun(new ServerStandIn(all.ToArray()));
        run.LogIn("UI Root/MainWindow/");
        return run;
    }

    /// <summary>The sample user at level 30 (arenas.json, then the replies named or given) in the
    /// arena hub, opened from the main window.</summary>
    public static HostRun InArenaHub(params string[] replies)
    {
        List<string> all = new List<string> { "arenas" };
        all.AddRange(replies);
        HostRun game = LoggedIn(all.ToArray());
        game.Do("click UI Root/MainWindow/Tge_Function/PanelHorizontal/Function/Btn_Pvp");
        game.ShowWhen("UI Root/ArenaSelectWindow/");
        return game;
    }

    /// <summary>Types the sample user's account and password into the login screen and confirms.</summary>
    public void EnterAccount()
    {
        ShowWhen("UI Root/MJLoginWindow/Ipt_Account");
        Do("type UI Root/MJLoginWindow/Ipt_Account tester");
        Do("type UI Root/MJLoginWindow/Ipt_Password secret");
        Do("click UI Root/MJLoginWindow/Btn_Confirm");
    }

    /// <summary>Logs the sample user in on the server offered and returns the screen once it shows the text.</summary>
    public string LogIn(string shows)
    {
        EnterAccount();
        ShowWhen("UI Root/GameLoginWindow/Lbl_ServerName");
        Do("click UI Root/GameLoginWindow/Btn_Login");
        return ShowWhen(shows);
    }

    /// <summary>Opens the card detail from the main window's hero button or, with team, the team
    /// window, and returns the screen once it shows; the guide's tip over a new player's main
    /// window is closed first.</summary>
    public string CardWindow(bool team = false)
    {
        if (Show().Contains("UI Root/NpcGuideWindow/Btn_Close"))
            Do("click UI Root/NpcGuideWindow/Btn_Close");
        Do("click UI Root/MainWindow/Tge_Function/" + (team ? "PanelHorizontal/Function/Btn_Team" : "PanelVertical/Function/Btn_Hero"));
        return ShowWhen(team ? "UI Root/CardTeamWindow/Lbl_Power" : "UI Root/CardDetailWindow/Container_Hero/Lbl_CardName");
    }

    public void Do(string line)
    {
        sent.Add(line);
        host.StandardInput.WriteLine(line);
    }

    /// <summary>The screen as `show` lists it; a click or typing since the last screen that found
    /// nothing at its path fails the test.</summary>
    public string Show()
    {
        Do("show");
        StringBuilder screen = new StringBuilder();
        string line;
        while (true)
        {
            if (!output.TryTake(out line, TimeSpan.FromMinutes(2)))
                throw new TimeoutException("the host printed no screen");
            if (line == "no such object" || line == "no input there")
                throw new InvalidOperationException(line + " after: " + string.Join(" | ", sent));
            if (line.Length == 0)
            {
                sent.Clear();
                return screen.ToString();
            }
            screen.AppendLine(line);
        }
    }

    /// <summary>The screen once it shows the text, letting game time pass meanwhile; the test fails
    /// when it has not shown within a generous limit of game time.</summary>
    public string ShowWhen(string text)
    {
        return Until(screen => screen.Contains(text), "never showed " + text);
    }

    /// <summary>The screen once it no longer shows the text, within the same limit.</summary>
    public string ShowWhenGone(string text)
    {
        return Until(screen => !screen.Contains(text), "never left " + text);
    }

    /// <summary>The first line the game logged (its standard error) that holds the text, letting game
    /// time pass meanwhile, within the same limit.</summary>
    public string LogWhen(string text)
    {
        string found = null;
        Until(screen =>
        {
            foreach (string line in log)
                if (found == null && line.Contains(text))
                    found = line;
            return found != null;
        }, "never logged " + text);
        return found;
    }

    string Until(Func<string, bool> done, string failure)
    {
        string screen = Show();
        for (int poll = 0; !done(screen); poll++)
        {
            if (poll == 120)
                throw new TimeoutException(failure + "; the screen:\n" + screen);
            Do("wait 0.5");
            screen = Show();
        }
        return screen;
    }

    public void Dispose()
    {
        Do("quit");
        if (!host.WaitForExit(30000))
            host.Kill(true);
        host.Dispose();
    }

    static void CopyFolder(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from))
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string folder in Directory.GetDirectories(from))
            CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
    }
}
