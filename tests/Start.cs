using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the start, the example, in a process of its own (the game keeps static state), with a seed
/// and commands on standard input, as a user does.
/// </summary>
public static class Start
{
    // What each command printed, by the command's number; 0 is what loading printed. Each run has a
    // user config folder of its own, so that it sees no name another run saved.
    public static string[] Run(int seed, params string[] commands)
    {
        string config = Directory.CreateTempSubdirectory().FullName;
        try
        {
            return Run(config, seed, commands);
        }
        finally
        {
            Directory.Delete(config, true);
        }
    }

    // A run over the given user config folder (XDG_CONFIG_HOME), where the game keeps its PlayerPrefs.
    public static string[] Run(string config, int seed, params string[] commands)
    {
        string folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("example", "bin"));
        var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(folder, "Example.dll")}\" --seed {seed}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            Environment = { ["XDG_CONFIG_HOME"] = config }
        };
        using Process process = Process.Start(info);
        process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        var sections = new List<string> { "" };
        foreach (string line in output.Split('\n'))
        {
            if (line.StartsWith("> "))
            {
                sections.Add("");
            }
            else
            {
                sections[sections.Count - 1] += line + "\n";
            }
        }
        return sections.ToArray();
    }

    // The game started by the master with this many players: commands 1 to 4, then these.
    public static string[] Game(int seed, int players, params string[] commands) =>
        Run(seed, new[] { "join " + players, "frames 2", "key backspace", "wait 4" }.Concat(commands).ToArray());
}

public static class Printed
{
    // The first triple printed after the label, as "at (x, y, z)" or "localScale = (x, y, z)".
    public static float[] At(string text, string label = "at") => System.Text.RegularExpressions.Regex.Match(text,
        System.Text.RegularExpressions.Regex.Escape(label) + @" \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)")
        .Groups.Cast<System.Text.RegularExpressions.Group>().Skip(1).Select(g => float.Parse(g.Value)).ToArray();
}
