using System.Diagnostics;

// Starts the game as a player does (the host program) with the given commands on standard input,
// and returns what it printed.
static class HostRun
{
	// The start as far as character select, with the first start's guide closed; then the menu opened.
	public const string Start = "wait 8; call UIGuide.HideGuide; ";
	public const string Menu = Start + "call UIManager.ShowMenuUI; wait 1; ";

	public static string Run(string commands, string args = "", string data = null)
	{
		data ??= Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		var psi = new ProcessStartInfo("dotnet", $"Host.dll --data {data} --seed 7 {args}")
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		using var p = Process.Start(psi);
		var err = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + err.Result;
	}

	// A --data folder standing for an earlier start: its PlayerPrefs.txt lines ("type<TAB>key<TAB>value").
	public static string Data(string prefs)
	{
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), prefs);
		return data;
	}

	// The same, after the tutorial and its reward.
	public static string Played(string prefs = "") => Data("i\tisPlayedTutorial\t1\ni\tisPlayedTutorialReward\t1\n" + prefs);

	// What the `call`s printed: the lines that are a whole number, or with bools also True and False.
	public static string Values(string output, bool bools = true) => string.Join(" ", output.Split('\n').Select(l => l.Trim())
		.Where(l => int.TryParse(l, out _) || bools && (l == "True" || l == "False")));

	// The same start inside the test process, for a test that must first switch a stand-in (the billing
	// stand-in to paid). Only one such run can take place in a process: the game's statics stay.
	public static string RunHere(string commands, string args = "")
	{
		var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		var output = new StringWriter();
		var (stdin, stdout) = (Console.In, Console.Out);
		Console.SetIn(new StringReader(commands.Replace("; ", "\n") + "\nquit\n"));
		Console.SetOut(output);
		try { Program.Main(($"--data {data} --seed 7 " + args).Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
		finally { Console.SetIn(stdin); Console.SetOut(stdout); }
		return output.ToString();
	}
}
