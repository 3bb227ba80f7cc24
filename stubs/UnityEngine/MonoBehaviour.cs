// Stand-in for UnityEngine's MonoBehaviour, coroutines, Invoke and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, value, true); }
		Coroutine StartNamed(string methodName, object value, bool hasArg)
		{
			var routine = Engine.Call(this, methodName, value, hasArg, false) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double wakeAt;
		internal int stepFrame, stepFixed;
		internal bool done;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate { }

	public class AsyncOperation
	{
		internal bool done;
		public bool isDone { get { return done; } }
	}
}
