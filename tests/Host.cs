/*
 * Makes a fresh temporary folder with optional prefs, runs Example.dll there through dotnet with
 * the script on standard input, and splits the output into lines. The extension methods rely on
 * the app echoing each command as "> command" before what that command prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Runs the start in a child process, in its own folder, with a script on standard input.
static class Host {
	public const string HelpSeen = "__helpState\t63";

	public static string Folder (params string[] prefs){
		string folder = Directory.CreateTempSubdirectory("car").FullName;
		if(prefs.Length > 0) File.WriteAllLines(Path.Combine(folder, "playerprefs.txt"), prefs);
		return folder;
	}

	public static string[] Run (string folder, string script, string args = ""){
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + args){
			WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true,
		};
		using Process p = Process.Start(start);
		// Each ';' becomes a line break, so no single command may contain a ';'.
		p.StandardInput.Write(script.Replace(';', '\n') + "\n");
		p.StandardInput.Close();
		// Reading all output before WaitForExit keeps a full output pipe from stalling the child
		// while the test waits.
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		Assert.Equal(0, p.ExitCode);
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	// The lines printed after the command line, up to the next command.
	public static string[] After (this string[] lines, string command, int nth = 1){
		// The echo must match the command exactly, so "wait 1" never picks "wait 1.2"; ElementAt
		// throws when there are fewer than nth matches.
		int at = Enumerable.Range(0, lines.Length).Where(i => lines[i] == "> " + command).ElementAt(nth - 1);
		return lines.Skip(at + 1).TakeWhile(l => !l.StartsWith("> ")).ToArray();
	}

	public static string Show (this string[] lines, string name, int nth = 1){
		return lines.After("show " + name, nth).Single();
	}

	public static float Number (this string shown, string label, int index = 0){
		// For "pos (-300.00, -100.00, 0.00)", index 0 gives -300 and index 1 gives -100; a third
		// figure cannot be read.
		Match m = Regex.Match(shown, label + @" \(?(-?[\d.]+)(?:, (-?[\d.]+))?");
		return float.Parse(m.Groups[index + 1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}
}
