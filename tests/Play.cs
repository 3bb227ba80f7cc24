using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// Drives the game as the host does: the scenes from src/Scenes, taps, waits.
static class Play
{
	// A fresh engine with its own PlayerPrefs file; `prefs` writes saved values before the scene loads.
	public static void Start(string scene = "opening", Action prefs = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Engine.Reset();
		if (prefs != null) prefs();
		Scenes.RegisterAll();
		SceneManager.LoadScene(scene);
		Engine.Step();
		Engine.Step();
	}

	// scene main at a stage (saved as game-stage), with more saved values from `prefs`
	public static void Stage(int stage, Action prefs = null)
	{
		Start("main", () => {
			PlayerPrefs.SetInt("game-stage", stage);
			if (prefs != null) prefs();
		});
	}

	// frames until the time is up or `done` holds
	public static void Wait(float seconds, Func<bool> done = null)
	{
		for (float t = 0f; t < seconds && (done == null || !done()); t += Engine.FrameTime)
		{
			Engine.Step();
		}
	}

	public static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new InvalidOperationException("no active object " + name);
		UICamera.Tap(go);
		Engine.Step();
	}

	// A finger held on NAME at DX,DY pixels from its centre (the joystick), then lifted.
	public static void Press(string name, float dx, float dy)
	{
		UICamera.Press(GameObject.Find(name), new Vector2(dx, dy));
		Engine.Step();
	}

	public static void Release(string name)
	{
		UICamera.Release(GameObject.Find(name));
		Engine.Step();
	}

	// the joystick toward a point on the ground (the camera looks 45 degrees round) until `done` or the time is up, then lifted
	public static void Walk(Vector3 target, Func<bool> done, float seconds = 5f)
	{
		Vector3 d = Quaternion.Euler(0f, -45f, 0f) * (target - GameObject.FindWithTag("Player").transform.position);
		Vector2 stick = new Vector2(d.x, d.z).normalized * 50f;
		Press("UIJoystick", stick.x, stick.y);
		Wait(seconds, done);
		Release("UIJoystick");
	}

	public static RoomManager Rooms { get { return GameObject.FindWithTag("GameManager").GetComponent<RoomManager>(); } }

	public static bool Active(string name) { return GameObject.Find(name) != null; }

	public static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }
}
