/*
 * Gives the test classes a common base: a reset world in the constructor, teardown in Dispose, and
 * helpers that make objects, run frames, drive touches and typed commands, and capture console
 * output. The helpers use static state (Engine, Input, Time, Camera.main, Console.Out), so the
 * assembly turns off xUnit's parallel runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world, with its PlayerPrefs in a temporary folder.
public abstract class World : IDisposable
{
	protected World()
	{
		// The fixed seed and zero gravity make random draws repeat and leave bodies moving only by
		// what the tests give them; the Guid path gives each test its own prefs file.
		Engine.Clear();
		Engine.levelBuilder = null;
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		UnityEngine.Random.seed = 7;
		Physics.gravity = Vector3.zero;
	}

	public void Dispose()
	{
		Program.Command("release");
		Engine.Clear();
		File.Delete(PlayerPrefs.path);
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	protected static GameObject Box(string name, float x, float y, float size = 1, string tag = null)
	{
		GameObject g = Make(name, x, y);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		if (tag != null) g.tag = tag;
		return g;
	}

	protected static Camera Cam(float x = 0, float y = 0, float size = 5)
	{
		// Tagging the camera MainCamera is how Camera.main, and through it At, finds it.
		GameObject g = Make("Main Camera", x, y, -10);
		g.tag = "MainCamera";
		Camera c = g.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = size;
		new GameObject("FingerGestures").AddComponent<FingerGestures>();
		return c;
	}

	protected static void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	protected static Vector2 At(Vector3 world) => Camera.main.WorldToScreenPoint(world);

	// A finger that follows the points, one a frame, and lifts.
	protected static void Stroke(int finger, params Vector3[] world)
	{
		// Each point is one frame of touch, and the frame after EndTouch lets the lift be handled,
		// so Tap takes two frames.
		foreach (Vector3 p in world)
		{
			Input.SetTouch(finger, At(p));
			Engine.Frame();
		}
		Input.EndTouch(finger);
		Engine.Frame();
	}

	protected static void Tap(GameObject g) => Stroke(0, g.transform.position);

	protected static string Log(Action action)
	{
		// Restoring Console.Out in finally stops a throwing action from leaving later output
		// captured.
		TextWriter old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	// The main game, as the example runs it, through its typed commands.
	protected static void Play(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	protected static gameManager StartGame()
	{
		Game.Start();
		Play("wait 2.5", "tap start", "wait 5.5");
		return GameObject.Find("GameManager").GetComponent<gameManager>();
	}

	protected static T Get<T>(string name) where T : Component => Engine.Lookup(name).GetComponent<T>();
	protected static string Text(string name) => Get<TextMesh>(name).text;
}
