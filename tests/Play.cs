using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as `dotnet run --project host` does, and plays it through the host's commands.
public class Play {
	StringWriter output = new StringWriter();
	public Play()
	{
		Console.SetOut(output);
		Host.Start();
	}
	protected static void Do(params string[] commands)
	{
		foreach(string c in commands)
			Host.Command(c);
	}
	protected static void Game()
	{
		// Past the first night's opening.
		Do("click MenuManager.LoadGame", "wait 3");
	}
	protected int Printed(string line) { return Regex.Matches(output.ToString(), "^" + line + "\r?$", RegexOptions.Multiline).Count; }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static Vector3 Angles(string name) { return Find(name).transform.rotation.eulerAngles; }
	// Steps frames until done() holds, for at most that many seconds.
	protected static bool Until(float seconds, Func<bool> done)
	{
		for(int i=0; i<seconds*60 && !done(); i++)
			PlayerLoop.Step(1/60f);
		return done();
	}
}
