using System.Diagnostics;

// Starts the game as a player does (the host program) with the given commands on standard input,
// and returns what it printed.
static class HostRun
{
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
