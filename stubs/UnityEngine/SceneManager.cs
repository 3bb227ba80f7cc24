// Stand-in for UnityEngine.SceneManagement (scenes registered in code by the host; swapped at the end of a frame).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> byName = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> byIndex = new Dictionary<int, string>();
		static Scene active = new Scene { name = "" };
		static string pending;
		static int pendingFrame;
		static AsyncOperation pendingOp;

		public static void Register(string name, int buildIndex, Action build)
		{
			byName[name] = build;
			byIndex[buildIndex] = name;
		}

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { Queue(sceneName, Engine.inFrame ? Time.frameCount : Time.frameCount + 1); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName, Time.frameCount + 1); }

		static string NameOf(int index)
		{
			string name;
			if (!byIndex.TryGetValue(index, out name)) throw new ArgumentException("Scene with build index " + index + " is not registered");
			return name;
		}

		static AsyncOperation Queue(string name, int frame)
		{
			if (!byName.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pending = name;
			pendingFrame = frame;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		internal static void EndOfFrame()
		{
			if (pending == null || Time.frameCount < pendingFrame) return;
			string name = pending;
			AsyncOperation op = pendingOp;
			pending = null;
			pendingOp = null;
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && !go.isPrefab && go.transform.parent == null && !go.dontDestroy) Object.Destroy(go);
			Engine.FlushDestroy();
			active = new Scene { name = name };
			Engine.building = true;
			try { byName[name](); }
			catch (Exception e) { Engine.LogException(e); }
			finally { Engine.AfterBuild(); }
			op.done = true;
		}

		internal static void Reset()
		{
			active = new Scene { name = "" };
			pending = null;
			pendingOp = null;
		}
	}
}
