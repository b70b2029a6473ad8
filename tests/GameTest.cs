using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh saves and a fresh GameController, with the example's scenes.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		typeof(Singleton<GameController>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scenes.Register();
	}

	// No script may throw, nor any message or scene go astray, in any test.
	public void Dispose()
	{
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
	}

	protected static GameController Game { get { return Singleton<GameController>.Instance; } }

	protected static void Start(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	// Typed into the example, one command a line.
	protected static void Type(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	// The scene that the command, typed in the given scene, loads once its click sound is over.
	protected static string LoadedAfter(string scene, string command)
	{
		Start(scene);
		Type(command, "wait 0.2");
		return Application.loadedLevelName;
	}

	protected static GameObject Find(string name) { return Engine.Find(name); }
	protected static bool Shown(string name) { return Find(name) != null; }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static int Logged(string line) { return Engine.log.Count(l => l == line); }
}
