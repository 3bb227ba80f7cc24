// The short example that plays Unity's part: registers the scenes, loads scene 0 and runs typed commands
// (tap, press, release, wait, show, where, quit) from standard input until it ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;		// LANG picks only the game's language: numbers read the same
		Scenes.RegisterAll();
		SceneManager.LoadScene(0);
		Engine.Step();
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			int words = w[0] == "press" ? 4 : w[0] == "tap" || w[0] == "release" || w[0] == "wait" || w[0] == "where" ? 2 : 1;
			if (w.Length < words) { Console.WriteLine(w[0] + " needs " + (words - 1) + (words == 2 ? " word" : " words")); continue; }
			GameObject go = w.Length > 1 && w[0] != "wait" ? GameObject.Find(w[1]) : null;
			switch (w[0])
			{
				case "tap": if (Found(go, w[1])) { UICamera.Tap(go); Engine.Step(); } break;
				case "press": if (Found(go, w[1])) { UICamera.Press(go, new Vector2(Num(w[2]), Num(w[3]))); Engine.Step(); } break;
				case "release": if (Found(go, w[1])) { UICamera.Release(go); Engine.Step(); } break;
				case "wait": Engine.Run(Num(w[1])); break;
				case "show": Show(); break;
				case "where": if (Found(go, w[1])) Console.WriteLine(w[1] + " at " + go.transform.position + (go.activeInHierarchy ? " active" : " inactive")); break;
				case "quit": Engine.Quit(); return;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		Engine.Quit();
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Found(GameObject go, string name)
	{
		if (go == null) Console.WriteLine("no active object " + name);
		return go != null;
	}

	static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			string path = label.name;
			for (Transform t = label.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			Console.WriteLine(path + ": " + label.text);
		}
	}
}
