// Stand-in for Unity's player loop: lifecycle messages, frames, coroutines, Invoke, Destroy, Instantiate (stub-only API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal class Invocation { public MonoBehaviour owner; public string name; public double at; public bool cancelled; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static bool building, inFrame;
		static double fixedAcc;
		static int fixedCount;
		static readonly Dictionary<(Type, string), KeyValuePair<MethodInfo, Type>[]> methodCache = new Dictionary<(Type, string), KeyValuePair<MethodInfo, Type>[]>();

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			building = inFrame = false;
			fixedAcc = 0; fixedCount = 0;
			Time.Reset();
			Input.SetTouches();
			PlayerPrefs.Load();
			Random.Reseed();
			SceneManagement.SceneManager.Reset();
		}

		public static void Run(float seconds)
		{
			double end = Time.unscaled + seconds;
			while (Time.unscaled < end - 1e-6) Step();
		}

		public static void Step()
		{
			inFrame = true;
			Time.frameCount++;
			Time.frameDelta = FrameTime * Time.timeScale;
			Time.unscaled += FrameTime;
			Time.now += Time.frameDelta;

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start", null, false); }

			fixedAcc += Time.frameDelta;
			while (fixedAcc >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAcc -= Time.fixedDeltaTime;
				fixedCount++;
				Time.inFixed = true;
				Send("FixedUpdate");
				Time.inFixed = false;
				Physics.Simulate();
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && c.wait is WaitForFixedUpdate && c.stepFixed < fixedCount) Resume(c);
			}

			Send("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.cancelled || Time.now < i.at - 1e-5) continue;
				i.cancelled = true;
				if (!i.owner.destroyed) Call(i.owner, i.name, null, false);
			}
			invokes.RemoveAll(i => i.cancelled);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.stepFrame < Time.frameCount && Ready(c)) Resume(c);
			Animator.TickAll(Time.deltaTime);

			Send("LateUpdate");

			FlushDestroy();
			SceneManagement.SceneManager.EndOfFrame();
			objects.RemoveAll(g => g.destroyed || g.isPrefab);
			behaviours.RemoveAll(b => b.destroyed || b.go == null || b.go.isPrefab);
			coroutines.RemoveAll(c => c.done);
			inFrame = false;
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live) Call(b, "OnApplicationPause", true, true);
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.awoken && !b.destroyed) Call(b, "OnApplicationQuit", null, false);
		}

		public static GameObject Prefab(GameObject go)
		{
			if (go.transform.parentT != null) { go.transform.parentT.children.Remove(go.transform); go.transform.parentT = null; }
			MarkPrefab(go);
			objects.RemoveAll(g => g.isPrefab);
			foreach (MonoBehaviour b in behaviours) if (b.go != null && b.go.isPrefab && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			behaviours.RemoveAll(b => b.go != null && b.go.isPrefab);
			return go;
		}
		static void MarkPrefab(GameObject go)
		{
			go.isPrefab = true;
			foreach (Transform c in go.transform.children) MarkPrefab(c.gameObject);
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Call(b, message, null, false);
		}

		// ---- lifecycle ----
		internal static void Refresh(GameObject go)
		{
			if (building || go == null || go.isPrefab || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) UpdateState(b);
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void UpdateState(MonoBehaviour b)
		{
			if (building || b.destroyed || b.go == null || b.go.isPrefab) return;
			if (!b.awoken && b.go.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null, false); }
			bool act = b.go.activeInHierarchy;
			if (b.destroyed) return;
			if (act && b._enabled && !b.live) { b.live = true; Call(b, "OnEnable", null, false); }
			else if (!(act && b._enabled) && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			if (!act) StopAll(b);
		}

		static void StopAll(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
			foreach (Invocation i in invokes) if (i.owner == b) i.cancelled = true;
		}

		internal static void AfterBuild()
		{
			building = false;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.isPrefab) continue;
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) UpdateState(b);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				var all = new List<GameObject>();
				Gather(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.live && !b.destroyed) { b.live = false; Call(b, "OnDisable", null, false); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) { Call(b, "OnDestroy", null, false); StopAll(b); }
				Transform p = go.transform.parentT;
				if (p != null) p.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour b)
				{
					if (b.live) { b.live = false; Call(b, "OnDisable", null, false); }
					if (b.awoken) Call(b, "OnDestroy", null, false);
					StopAll(b);
				}
				c.destroyed = true;
				if (c.go != null) c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}
		internal static void FlushDestroy()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var p in pendingDestroy.ToArray())
				{
					if (Time.now < p.Value - 1e-5) continue;
					pendingDestroy.Remove(p);
					any = true;
					DestroyNow(p.Key);
				}
			}
		}

		static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.children) Gather(t.gameObject, all);
		}

		// ---- messages ----
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg, bool runCoroutine = true)
		{
			MethodInfo m = null;
			Type pt = null;
			foreach (var c in Methods(b.GetType(), name))
			{
				if (hasArg && c.Value != null && (arg == null ? !c.Value.IsValueType : c.Value.IsInstanceOfType(arg))) { m = c.Key; pt = c.Value; break; }
				if (c.Value == null && m == null) m = c.Key;
			}
			if (m == null) return null;
			object result;
			try { result = m.Invoke(b, pt != null ? new[] { arg } : null); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
			if (runCoroutine && result is IEnumerator routine) StartCoroutine(b, routine, null);
			return result;
		}

		// a message's methods on a class (private and inherited too): 0 or 1 parameter, the parameter's type (null if none)
		static KeyValuePair<MethodInfo, Type>[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<KeyValuePair<MethodInfo, Type>>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = mi.GetParameters();
					if (mi.Name != name || mi.IsGenericMethodDefinition || ps.Length > 1) continue;
					Type p = ps.Length == 1 ? ps[0].ParameterType : null;
					if (!list.Exists(x => (x.Value == null) == (p == null))) list.Add(new KeyValuePair<MethodInfo, Type>(mi, p));
				}
			return methodCache[(type, name)] = list.ToArray();
		}

		internal static void LogException(Exception e)
		{
			string where = "";
			foreach (StackFrame f in new StackTrace(e, true).GetFrames())
			{
				MethodBase m = f.GetMethod();
				if (m == null || m.DeclaringType == null || m.DeclaringType.Assembly == typeof(Engine).Assembly || m.DeclaringType.Namespace?.StartsWith("System") == true) continue;
				where = "\n  at " + m.DeclaringType.FullName + "." + m.Name + (f.GetFileName() != null ? " (" + System.IO.Path.GetFileName(f.GetFileName()) + ":" + f.GetFileLineNumber() + ")" : "");
				break;
			}
			Debug.LogError(e.GetType().Name + ": " + e.Message + where);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.now >= c.wakeAt - 1e-5;
				case WaitForFixedUpdate _: return false;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				c.stepFrame = Time.frameCount;
				c.stepFixed = fixedCount;
				c.wait = y;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (y is WaitForSeconds w) c.wakeAt = Time.now + w.seconds;
				return;
			}
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null) return original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneObject(src, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			clone.transform.position = position ?? src.transform.position;
			clone.transform.rotation = rotation ?? src.transform.rotation;
			clone.transform.localScale = src.transform.localScale;
			Refresh(clone);
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			if (src.transform.GetType() != typeof(Transform)) go.AddComponent(src.transform.GetType());
			map[src.transform] = go.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				if (c is Behaviour sb) ((Behaviour)copy)._enabled = sb._enabled;
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform t in src.transform.children)
			{
				GameObject child = CloneObject(t.gameObject, map, pairs);
				child.transform.parentT = go.transform;
				go.transform.children.Add(child.transform);
				child.transform.localPosition = t.localPosition;
				child.transform.localRotation = t.localRotation;
				child.transform.localScale = t.localScale;
			}
			return go;
		}

		static readonly Assembly stubs = typeof(Engine).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Unity serialises public (non-[NonSerialized]) fields of serialisable types; stand-in classes copy all their fields.
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (t.Assembly == stubs ? Kept(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType) : f.IsPublic && Serialisable(f.FieldType)) list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}

		static bool Kept(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Marked(t);
		}

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"); }

		static bool Serialisable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialisable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace != null && t.Namespace.StartsWith("UnityEngine") || Marked(t);
			return t.IsClass && !t.IsAbstract && Marked(t);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(CopyValue(e, map, depth));
					return nl;
				case Delegate d:
					if (d.Target is Object t && map.TryGetValue(t, out Object nt) && d.GetInvocationList().Length == 1)
						return Delegate.CreateDelegate(d.GetType(), nt, d.Method);
					return d;
			}
			Type type = v.GetType();
			if (type.IsValueType || type == typeof(string) || depth > 7 || !Marked(type)) return v;
			object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
