using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh in the host, with the game's static state as at a new start.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly FieldInfo[] gunFields = typeof(GunDefinition).GetFields();
	static readonly GunDefinition[] startGuns = GunDefinition.AllGuns.Select(Copy).ToArray();
	static readonly object[] startConstants = typeof(Constants).GetFields().Select(f => f.GetValue(null)).ToArray();

	protected readonly StringWriter log = new StringWriter();
	protected readonly string prefsFile = Path.GetTempFileName();
	protected Host host;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Environment.SetEnvironmentVariable("WWW_HOSTS", null);
		OnePF.OpenIAB.storePays = false;
		Start();
	}

	/// <summary>A new start of the game: its static state as the process begins, the saved settings from the file.</summary>
	void Start()
	{
		for (int i = 0; i < startGuns.Length; i++)
			foreach (FieldInfo f in gunFields)
				f.SetValue(GunDefinition.AllGuns[i], f.GetValue(startGuns[i]));
		FieldInfo[] constants = typeof(Constants).GetFields();
		for (int i = 0; i < constants.Length; i++)
			constants[i].SetValue(null, startConstants[i]);
		host = new Host(log);
	}

	/// <summary>An exception the game logged fails the test it happened in.</summary>
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
		File.Delete(prefsFile);
		Assert.DoesNotMatch(@"(?m)^\w+Exception: ", log.ToString());
	}

	/// <summary>Quits and starts the game again with the same saved settings.</summary>
	protected void Restart()
	{
		host.Quit();
		Start();
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			host.Execute(command);
	}

	/// <summary>From the main menu into the game level, past the splash screen.</summary>
	protected GameManager EnterGame()
	{
		Run("click btnPlay", "wait 2", "click splash");
		return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
	}

	static GunDefinition Copy(GunDefinition gun)
	{
		var copy = new GunDefinition();
		foreach (FieldInfo f in gunFields)
			f.SetValue(copy, f.GetValue(gun));
		return copy;
	}

	protected static GameObject Player { get { return Helpers.GetShooter(); } }

	protected static T Find<T>(string name) where T : Component
	{
		return Engine.FindAny(name).GetComponent<T>();
	}

	/// <summary>A monster from the game's pool, standing still at a place of its own.</summary>
	protected static EnemyHp Monster(GameManager gm, Vector3 position)
	{
		GameObject monster = PoolManager.Pools["Monsters"].Spawn(gm.monsters[0], position, Quaternion.identity);
		EnemyAI ai = monster.GetComponent<EnemyAI>();
		ai.spot1 = ai.spot2 = ai.goTo = new GameObject("spot").transform;
		ai.goTo.position = position;
		return monster.GetComponent<EnemyHp>();
	}

	protected bool Logged(string text) { return log.ToString().Contains(text); }
}
