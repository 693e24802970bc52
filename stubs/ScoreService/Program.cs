// Runs the score server stand-in on loopback until the process is stopped; the port is the first argument, else 11148.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 11148;
		new ScoreServer(port, Console.Out).Start();
		Console.WriteLine("score service listening on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
