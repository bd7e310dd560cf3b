// Runs the example's program in a process of its own and a fresh folder, types commands into it and
// gives back what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

static class Game
{
    public const string Login = "wait 1\ntype LoginUIControl.input_loginName tester\ntype LoginUIControl.input_loginPwd pass1\n"
        + "click LoginUIControl.clickLoginGame\nwait 0.5\n";

    public static string NewFolder()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "runs", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    // A copy of the web server's data in a folder of its own, for a test to change.
    public static string DataCopy()
    {
        string folder = NewFolder();
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "WebServerData")))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        return folder;
    }

    public static string Run(string commands, params string[] args) { return RunIn(NewFolder(), commands, args); }

    public static string RunIn(string folder, string commands, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet");
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (string a in args) start.ArgumentList.Add(a);
        start.WorkingDirectory = folder;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.StandardOutputEncoding = Encoding.UTF8;
        start.StandardInputEncoding = new UTF8Encoding(false);
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(commands + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "the example did not end");
            return output;
        }
    }

    // What the game printed after a command, up to the next one (the n-th time it was typed).
    public static string After(string output, string command, int n = 1)
    {
        int at = -1;
        for (int i = 0; i < n; i++)
        {
            at = output.IndexOf("> " + command + "\n", at + 1, StringComparison.Ordinal);
            Assert.True(at >= 0, "no command " + command + " in:\n" + output);
        }
        at += command.Length + 3;
        int end = output.IndexOf("\n> ", at - 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at + 1);
    }
}
