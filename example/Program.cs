// Starts the game from scene 0 and plays the host's part on typed commands, one a line:
// wait SECONDS, tap NAME, drag NAME X, release, hit A B, key escape, tilt X Y, show NAME, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The number of fingers that drag commands have left held down. Each new tap or drag uses the
	/// next finger id, and release lifts them all.
	/// </summary>
	static int fingers;

	static void Main()
	{
		Game.Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Command(line); }
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
			{
				Console.WriteLine("? " + line + " (wait SECONDS, tap NAME, drag NAME X, release, hit A B, key escape, tilt X Y, show NAME, quit)");
			}
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static Vector3 ScreenPoint(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);

	/// <summary>Carries out one typed command.</summary>
	public static void Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length > 0 ? w[0] : "")
		{
			case "":
				break;
			case "wait":
				// Each step is a 1/30 s frame, so "wait 1" runs about 30 frames. The seconds are
				// parsed again on every step, and the loop stops early if the game quits.
				for (float t = 0; t < Number(w[1]) && !Engine.quit; t += 1 / 30f) Game.Frame();
				break;
			case "tap":
				// The finger goes down for one frame and lifts on the next.
				Input.SetTouch(fingers, ScreenPoint(GameObject.Find(w[1])));
				Game.Frame();
				Input.EndTouch(fingers);
				Game.Frame();
				break;
			case "drag":
				Vector3 world = GameObject.Find(w[1]).transform.position;
				Vector3 from = Camera.main.WorldToScreenPoint(world);
				// Only x changes. The eleven steps, i from 0 to 10, take eleven frames and leave
				// the finger down.
				Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(Number(w[2]), world.y, world.z));
				for (int i = 0; i <= 10; i++)
				{
					Input.SetTouch(fingers, Vector3.Lerp(from, to, i / 10f));
					Game.Frame();
				}
				fingers++;
				break;
			case "release":
				// Fingers are lifted from the highest id down to 0, followed by a single frame.
				for (; fingers > 0; fingers--) Input.EndTouch(fingers - 1);
				Game.Frame();
				break;
			case "hit":
				Engine.Contact(GameObject.Find(w[1]), GameObject.Find(w[2]));
				Game.Frame();
				break;
			case "key":
				if (w[1] == "escape") Input.PressKey(KeyCode.Escape);
				Game.Frame();
				break;
			case "tilt":
				// The tilt is stored without running a frame.
				Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "show":
				GameObject g = Engine.Lookup(w[1]);
				TextMesh text = g.GetComponent<TextMesh>();
				Renderer look = g.renderer;
				Console.WriteLine(g.name + ": active " + g.active + ", position " + g.transform.position
					+ (text != null ? ", text \"" + text.text + "\"" : "")
					+ (look != null && look.material.mainTexture != null ? ", texture " + look.material.mainTexture.name : ""));
				break;
			default:
				throw new FormatException();
		}
	}
}
