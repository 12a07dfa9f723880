using System;
using System.Diagnostics;
using System.IO;
using LitJson;

/// <summary>
/// The program as a player starts it: the host in a process of its own, its data folder's settings
/// pointing the center server at the test's server stand-in, fed the typed lines. Returns what the
/// host printed.
/// </summary>
public static class HostRun
{
    public static string Play(ServerStandIn server, params string[] lines)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(AppContext.BaseDirectory, "data"), data);
        JsonData settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "Settings.json")));
        settings["CenterServerPort"] = server.centerPort;
        File.WriteAllText(Path.Combine(data, "Settings.json"), settings.ToJson());

        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["GAME_DATA"] = data;
        start.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(data, "persistent");
        using (Process host = Process.Start(start))
        {
            host.ErrorDataReceived += (sender, e) => { };
            host.BeginErrorReadLine();
            foreach (string line in lines)
                host.StandardInput.WriteLine(line);
            host.StandardInput.WriteLine("quit");
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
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
