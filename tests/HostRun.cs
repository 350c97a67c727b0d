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
}
