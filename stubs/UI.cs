// Stand-in for Unity's UI package (UnityEngine.UI), its events (UnityEngine.Events) and the scene
// manager (UnityEngine.SceneManagement): only the members the game's scripts and the scene use.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> call) { listeners.Add(call); }
		public void Invoke(T arg) { foreach (var l in listeners.ToArray()) l(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public bool raycastTarget = true;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Slider : Behaviour
	{
		float current;
		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

		// A change calls the bound handler, as in Unity.
		public float value
		{
			get { return current; }
			set
			{
				float clamped = Mathf.Clamp(value, 0f, 1f);
				if (clamped == current) return;
				current = clamped;
				onValueChanged.Invoke(current);
			}
		}
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();

		/// <summary>Outside Unity's API: a scene built in code registers its builder under a build index.</summary>
		public static void Register(int buildIndex, System.Action build) { scenes[buildIndex] = build; }

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.DestroyAll();
			scenes[sceneBuildIndex]();
		}
	}
}
