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
        return LoggedInWith(new string[0], replies);
    }

    /// <summary>LoggedIn, in a build with the named VersionMgr flags on.</summary>
    public static HostRun LoggedInWith(string[] versionFlagsOn, params string[] replies)
    {
        List<string> all = new List<string> { "login" };
        all.AddRange(replies);
        HostRun run = new HostRun(new ServerStandIn(all.ToArray()), versionFlagsOn);
        run.ShowWhen("UI Root/MJLoginWindow/Ipt_Account");
        run.Do("type UI Root/MJLoginWindow/Ipt_Account tester");
        run.Do("type UI Root/MJLoginWindow/Ipt_Password secret");
        run.Do("click UI Root/MJLoginWindow/Btn_Confirm");
        run.ShowWhen("UI Root/GameLoginWindow/Lbl_ServerName");
        run.Do("click UI Root/GameLoginWindow/Btn_Login");
        run.ShowWhen("UI Root/MainWindow/");
        return run;
    }

    public void Do(string line)
    {
        host.StandardInput.WriteLine(line);
    }

    /// <summary>The screen as `show` lists it.</summary>
    public string Show()
    {
        Do("show");
        StringBuilder screen = new StringBuilder();
        string line;
        while (true)
        {
            if (!output.TryTake(out line, TimeSpan.FromMinutes(2)))
                throw new TimeoutException("the host printed no screen");
            if (line.Length == 0)
                return screen.ToString();
            screen.AppendLine(line);
        }
    }

    /// <summary>The screen once it shows the text, letting game time pass meanwhile; after a generous
    /// limit, the screen as it is.</summary>
    public string ShowWhen(string text)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(60);
        string screen = Show();
        while (!screen.Contains(text) && DateTime.UtcNow < end)
        {
            Do("wait 0.5");
            screen = Show();
        }
        return screen;
    }

    /// <summary>The line of the game's log (its standard error) that holds the text, letting game time
    /// pass until it is logged; fails after a generous limit.</summary>
    public string LogWhen(string text)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(60);
        string found;
        while ((found = Array.Find(log.ToArray(), line => line.Contains(text))) == null)
        {
            if (DateTime.UtcNow > end)
                throw new TimeoutException("the game never logged " + text + ":\n" + string.Join("\n", log.ToArray()));
            Do("wait 0.5");
            Show();
        }
        return found;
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
