// Stand-in for the Unity engine's player loop and coroutines. Outside Unity's API, Engine lets the
// start program and the tests run a frame of a given length and destroy every object.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		// When it is due: the time of its yield for `yield return null`, the end of a wait otherwise.
		internal float dueAt;
		internal int yieldedFrame;
		internal bool Ready { get { return yieldedFrame < Engine.frame && Time.time >= dueAt; } }

		// Runs to the next yield, or to the end.
		internal void Step()
		{
			if (!routine.MoveNext())
			{
				Engine.coroutines.Remove(this);
				return;
			}
			yieldedFrame = Engine.frame;
			dueAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
		}
	}

	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static int frame;

		internal class Pending { public MonoBehaviour owner; public string method; public float at; }

		internal static IEnumerable<GameObject> AllObjects()
		{
			var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0)
			{
				var g = stack.Pop();
				yield return g;
				for (int i = g.transform.childCount - 1; i >= 0; i--) stack.Push(g.transform.GetChild(i).gameObject);
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of the given length: pending Starts, Updates, coroutines, invokes.</summary>
		public static void RunFrame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (var mb in behaviours.ToList())
			{
				if (!mb.started && Live(mb)) { mb.started = true; mb.Call("Start"); }
			}
			foreach (var mb in behaviours.ToList())
			{
				if (mb.started && Live(mb)) mb.Call("Update");
			}
			// As in Unity, coroutines due earlier resume first.
			foreach (var co in coroutines.Where(c => c.Ready).OrderBy(c => c.dueAt).ToList())
			{
				if (coroutines.Contains(co) && co.Ready) co.Step();
			}
			foreach (var inv in invokes.ToList())
			{
				if (Time.time >= inv.at && !inv.owner.destroyed)
				{
					invokes.Remove(inv);
					inv.owner.Call(inv.method);
				}
			}
		}

		/// <summary>Destroys every object, as a scene change does.</summary>
		public static void DestroyAll()
		{
			foreach (var root in roots.ToList())
			{
				if (root.activeInHierarchy) root.Deactivate();
			}
			foreach (var g in AllObjects().ToList())
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
		}
	}
}
