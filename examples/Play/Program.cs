// The console host: it does the engine player's part, reading one command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		var host = new Host(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line))
		{
		}
		host.Quit();
	}
}
