// Stand-in for UnityEngine's GameObject, Component and Behaviour (hierarchy, components, tags, activation, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool active = true, isPrefab, dontDestroy;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return _tag; } set { _tag = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !isPrefab && !destroyed && active && (_transform.parentT == null || _transform.parentT.gameObject.activeInHierarchy); }
		}
		// active state ignoring the prefab flag (for GetComponentsInChildren on prefabs)
		internal bool ActiveChain() { return active && (_transform.parentT == null || _transform.parentT.gameObject.ActiveChain()); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string tag) { return _tag == tag; }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(_transform)) return _transform;
				var t = (Transform)Activator.CreateInstance(type);
				_transform.MoveTo(t);
				components[components.IndexOf(_transform)] = t;
				t.go = this;
				_transform.destroyed = true;
				_transform = t;
				return t;
			}
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.UpdateState(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			var list = new List<T>();
			Collect(list, false, true);
			return list.Count > 0 ? list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive, false);
			return list.ToArray();
		}
		bool Collect<T>(List<T> list, bool includeInactive, bool first)
		{
			if (!includeInactive && !ActiveChain()) return false;
			foreach (Component c in components)
				if (!c.destroyed && c is T t) { list.Add(t); if (first) return true; }
			foreach (Transform ch in _transform.children)
				if (ch.gameObject.Collect(list, includeInactive, first) && first) return true;
			return false;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }
		void SendMessage(string methodName, object value, bool hasArg)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, value, hasArg);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.isPrefab || go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go._transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentT;
					if (t == null || t.gameObject.name != path[i]) break;
				}
				if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects) if (go._tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.objects) if (go._tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go._transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && go != null) Engine.UpdateState(mb);
			}
		}
	}
}
