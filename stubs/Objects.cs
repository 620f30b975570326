// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, GameObject,
// Transform, Behaviour, MonoBehaviour), written from what the game's scripts call. Unity is not
// on these machines and no registry serves it. Only the members the scripts and the scene use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// In Unity, setting enabled on a MonoBehaviour of an active object calls OnEnable or
		/// OnDisable. This stub only stores the flag.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform newParent)
		{
			bool was = gameObject.activeInHierarchy;
			if (parentTransform is null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent is null) Engine.roots.Add(gameObject); else newParent.children.Add(this);
			gameObject.HierarchyChanged(was);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform { gameObject = this, name = name };
			components.Add(t);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			HierarchyChanged(was);
		}

		internal void HierarchyChanged(bool was)
		{
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) Activate(); else Deactivate();
		}

		void Activate()
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
			{
				if (!activeInHierarchy) return;
				mb.Enter();
			}
			foreach (var child in transform.children.ToList())
			{
				if (child.gameObject.activeSelf && activeInHierarchy) child.gameObject.Activate();
			}
		}

		internal void Deactivate()
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToList()) mb.Leave();
			foreach (var child in transform.children.ToList())
			{
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
			}
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy) return;
			foreach (var c in components) if (c is T t) found.Add(t);
			foreach (var child in transform.children) child.gameObject.Collect(found);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// The name is copied here, so a later rename of the GameObject does not reach its
			// components. In Unity, a component's name is always its GameObject's name.
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (activeInHierarchy) mb.Enter();
			}
			return c;
		}

		/// <summary>Active objects only: by name anywhere, or by a "a/b/c" path from a root.</summary>
		public static GameObject Find(string name)
		{
			var path = name.Split('/');
			if (path.Length > 1)
			{
				var cur = Engine.roots.FirstOrDefault(r => r.name == path[0] && r.activeInHierarchy);
				for (int i = 1; i < path.Length && cur != null; i++)
				{
					cur = cur.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == path[i] && g.activeInHierarchy);
				}
				return cur;
			}
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		bool entered;

		internal void Call(string method)
		{
			var m = GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
			{
				try { m.Invoke(this, null); }
				catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}

		// The object became active in the hierarchy: Awake once, then OnEnable.
		internal void Enter()
		{
			if (destroyed || entered) return;
			entered = true;
			if (!awoken) { awoken = true; Call("Awake"); }
			if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
		}

		// The object left the hierarchy's active part or is destroyed: OnDisable, coroutines stop.
		internal void Leave()
		{
			if (!entered) return;
			entered = false;
			if (enabled && awoken) Call("OnDisable");
			StopAllCoroutines();
		}

		/// <summary>
		/// Unity refuses to start a coroutine on an inactive GameObject and logs an error. This
		/// stub starts it anyway and runs it to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
		}
	}
}
