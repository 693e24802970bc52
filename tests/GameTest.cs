using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh in the host, with the game's static state as at a new start.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();
	protected Host host;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
		Environment.SetEnvironmentVariable("WWW_HOSTS", null);
		foreach (Type type in new[] { typeof(GunDefinition), typeof(Constants), typeof(Helpers), typeof(FollowObjectSorter) })
			type.TypeInitializer?.Invoke(null, null);
		OnePF.OpenIAB.storePays = false;
		host = new Host(log);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			host.Execute(command);
	}

	/// <summary>From the main menu into the game level, past the splash screen.</summary>
	protected GameManager EnterGame()
	{
		Run("click btnPlay", "wait 2", "click splash", "wait 0.1");
		return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Engine.FindAny(name).GetComponent<T>();
	}
}
