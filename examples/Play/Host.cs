// The host's commands: it builds the levels through the start, loads level 0, runs frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Receives every command echo, failure report, show line and [gui] change line; the
	/// constructor also makes it Engine.Log, so the engine's own log lines land in the same stream.
	/// </summary>
	readonly TextWriter output;
	/// <summary>
	/// The GUI.Drawn entries as last printed, joined with commas; starting empty means no [gui]
	/// line appears until something is drawn.
	/// </summary>
	string lastGui = string.Empty;

	public Host(TextWriter output)
	{
		this.output = output;
		Engine.Log = output;
		// Reset comes before Boot so the prefabs and level builders register into a fresh engine;
		// level 0 then gets two frames, the same load pattern the level command uses.
		Engine.Reset();
		GameStart.Boot();
		Application.LoadLevel(0);
		Engine.Step();
		Engine.Step();
	}

	/// <summary>Runs one command; returns false on quit.</summary>
	public bool Execute(string line)
	{
		// Group 1 is a double-quoted run with its quotes dropped, group 2 any run of non-blanks;
		// for click "Play Game" the words are click and Play Game.
		List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
			.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
		if (words.Count == 0)
			return true;
		output.WriteLine("> " + line.Trim());
		string command = words[0];
		List<string> args = words.Skip(1).ToList();
		// Arguments are read by index with no count check, so a command short of words throws
		// instead of printing a message.
		switch (command)
		{
			case "quit":
				return false;
			case "wait":
				Engine.Run(Number(args[0]));
				break;
			case "level":
				Application.LoadLevel(int.Parse(args[0]));
				Engine.Step();
				Engine.Step();
				break;
			case "click":
				Click(args[0]);
				break;
			case "slide":
				Slide(args[0], Number(args[1]));
				Engine.Step();
				break;
			case "drag":
				Report(dfInputManager.Drag(Control(args[0]), Control(args[1])), "no drag from " + args[0] + " to " + args[1]);
				Engine.Step();
				break;
			case "type":
				// The first word names the target and the rest are rejoined with single spaces:
				// type box hello world sends hello world to box.
				GUI.Type(args[0], string.Join(" ", args.Skip(1)));
				Engine.Step();
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0]));
				Engine.Step();
				break;
			case "axis":
				// No frame runs here, so the axis value is only seen once a later command steps
				// the engine.
				Input.SetAxis(args[0], Number(args[1]));
				break;
			case "touch":
				Report(dfInputManager.Touch(Control(args[0]), Number(args[1]), Number(args[2])), args[0] + " takes no input");
				Engine.Step();
				break;
			case "rpc":
				Report(Network.Receive(Engine.FindAny(args[0]), args[1], args.Skip(2).ToArray()), "no RPC " + args[1] + " on " + args[0]);
				break;
			case "show":
				output.WriteLine(Show(args[0]));
				break;
			default:
				output.WriteLine("unknown command " + command);
				break;
		}
		// Runs after every handled command, unknown ones included, so each change in the drawn
		// immediate-mode GUI is reported once.
		ShowGuiChanges();
		return true;
	}

	public void Quit()
	{
		Engine.Quit();
	}

	/// <summary>
	/// Invariant culture makes 0.5 parse the same under any machine locale; level's int.Parse
	/// passes no culture.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static dfControl Control(string name)
	{
		GameObject go = Engine.FindAny(name);
		return go == null ? null : go.GetComponent<dfControl>();
	}

	void Report(bool done, string failure)
	{
		if (!done)
			output.WriteLine(failure);
	}

	/// <summary>A control by object name, else an immediate-GUI button by its text.</summary>
	void Click(string name)
	{
		// A dfControl wins over a same-named immediate-GUI button; the fallback matches the exact
		// GUI.Drawn entry button "Name" and runs two frames instead of one.
		dfControl control = Control(name);
		if (control != null)
		{
			Report(dfInputManager.Click(control), name + " takes no input");
			Engine.Step();
		}
		else if (GUI.Drawn.Contains("button \"" + name + "\""))
		{
			GUI.Click(name);
			Engine.Step();
			Engine.Step();
		}
		else
			output.WriteLine("nothing to click named " + name);
	}

	void Slide(string name, float value)
	{
		GameObject go = Engine.FindAny(name);
		DemoListField list = go == null ? null : go.GetComponent<DemoListField>();
		// A DemoListField takes the number truncated to an index (2.7 becomes 2) with no success
		// check; anything else must be a dfSlider whose Slide call succeeds.
		if (list != null)
			list.SelectedIndex = (int)value;
		else
			Report(go != null && go.GetComponent<dfSlider>() != null && dfInputManager.Slide(go.GetComponent<dfSlider>(), value), name + " is no slider that takes input");
	}

	static string Show(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (go == null)
			return name + ": not found";
		var control = go.GetComponent<dfControl>();
		var parts = new List<string> { go.activeInHierarchy ? "active" : "inactive" };
		// Objects without a dfControl report world position and Euler angles; controls report
		// visibility, enabled state, opacity and their relative position as a 2D vector.
		if (control == null)
			parts[0] += " at " + go.transform.position + " facing " + go.transform.eulerAngles;
		else
			parts.Add((control.IsVisible ? "visible" : "hidden") + (control.IsEnabled ? "" : " disabled") + " opacity " + control.Opacity.ToString("0.##", CultureInfo.InvariantCulture) + " on screen at " + (Vector2)control.RelativePosition);
		if (go.GetComponent<dfLabel>() != null)
			parts.Add("text \"" + go.GetComponent<dfLabel>().Text + "\"");
		if (go.GetComponent<dfButton>() != null)
			parts.Add("text \"" + go.GetComponent<dfButton>().Text + "\" sprite \"" + go.GetComponent<dfButton>().BackgroundSprite + "\"");
		if (go.GetComponent<dfSlider>() != null)
			parts.Add("value " + go.GetComponent<dfSlider>().Value.ToString(CultureInfo.InvariantCulture));
		if (go.GetComponent<dfProgressBar>() != null)
			parts.Add("value " + go.GetComponent<dfProgressBar>().Value.ToString(CultureInfo.InvariantCulture));
		foreach (AudioSource source in go.GetComponents<AudioSource>())
			parts.Add("audio " + (source.clip == null ? "none" : "\"" + source.clip.name + "\"") + (source.isPlaying ? " playing" : "") + " volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture) + (source.lastOneShot == null ? "" : " last shot \"" + source.lastOneShot.name + "\""));
		if (go.GetComponent<Renderer>() != null && go.GetComponent<Renderer>().material != null)
			parts.Add("material " + go.GetComponent<Renderer>().material.name);
		if (go.GetComponent<Animation>() != null && go.GetComponent<Animation>().isPlaying)
			parts.Add("animation " + string.Join(", ", go.GetComponent<Animation>().clips.Where(c => go.GetComponent<Animation>().IsPlaying(c.name)).Select(c => c.name)));
		if (go.GetComponent<NetworkView>() != null)
			parts.Add("view " + go.GetComponent<NetworkView>().viewID);
		return name + ": " + string.Join("; ", parts);
	}

	void ShowGuiChanges()
	{
		string drawn = string.Join(", ", GUI.Drawn);
		// Prints only when the joined list differs from the last one; an empty list prints as
		// nothing.
		if (drawn != lastGui)
			output.WriteLine("[gui] " + (drawn.Length == 0 ? "nothing" : drawn));
		lastGui = drawn;
	}
}
