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
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			int wordsNeeded = words[0] == "press" ? 4 : words[0] == "tap" || words[0] == "release" || words[0] == "wait" || words[0] == "where" ? 2 : 1;
			if (words.Length < wordsNeeded) { Console.WriteLine(words[0] + " needs " + (wordsNeeded - 1) + (wordsNeeded == 2 ? " word" : " words")); continue; }
			GameObject go = words.Length > 1 && words[0] != "wait" ? GameObject.Find(words[1]) : null;
			switch (words[0])
			{
				case "tap": if (Found(go, words[1])) { UICamera.Tap(go); Engine.Step(); } break;
				case "press": if (Found(go, words[1])) { UICamera.Press(go, new Vector2(Num(words[2]), Num(words[3]))); Engine.Step(); } break;
				case "release": if (Found(go, words[1])) { UICamera.Release(go); Engine.Step(); } break;
				case "wait": Engine.Run(Num(words[1])); break;
				case "show": Show(); break;
				case "where": if (Found(go, words[1])) Console.WriteLine(words[1] + " at " + go.transform.position + (go.activeInHierarchy ? " active" : " inactive")); break;
				case "quit": Engine.Quit(); return;
				default: Console.WriteLine("unknown command: " + words[0]); break;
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
