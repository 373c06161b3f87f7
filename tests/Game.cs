using System;
using System.Diagnostics;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the built example as its own process, as a new launch would: a save folder, a seed and a
// command script on standard input; returns what it printed.
static class Game
{
    public static string NewData() => Directory.CreateTempSubdirectory("game").FullName;

    public static string Run(string script, string data = null, string args = "", int seed = 1)
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "example.dll");
        var info = new ProcessStartInfo("dotnet", $"\"{dll}\" --data \"{data ?? NewData()}\" --seed {seed} {args}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using Process p = Process.Start(info);
        p.ErrorDataReceived += (s, e) => { };
        p.BeginErrorReadLine();
        p.StandardInput.Write(script);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    // What each show printed, in order.
    public static string[] Shows(string output) => output.Split("[scene] ")[1..];
}
