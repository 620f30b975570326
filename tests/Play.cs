using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the main scene on a fresh save folder, as the start program does, and tears it down.
/// </summary>
public class Play : IDisposable
{
	public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public Play(bool build = true)
	{
		Engine.DestroyAll();
		Application.persistentDataPath = SaveDir;
		if (build) Start();
	}

	public void Start()
	{
		MainScene.Build();
		Engine.RunFrame(0);
	}

	public void Dispose() { Engine.DestroyAll(); }

	public void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30) Engine.RunFrame(1f / 30);
	}

	/// <summary>Clicks as a player does: the click must be taken, then a frame runs.</summary>
	public void Click(string path, float wait = 0)
	{
		Assert.Null(MainScene.Click(path));
		Engine.RunFrame(1f / 30);
		if (wait > 0) Wait(wait);
	}

	/// <summary>Waits, as a player does, until the button is shown, input is free and its line is
	/// revealed, then clicks it.</summary>
	public void Tap(string path)
	{
		for (int i = 0; i < 900; i++)
		{
			GameObject go = At(path);
			JuicedText reveal = go?.GetComponent<JuicedText>();
			if (go != null && go.activeInHierarchy && !InputBlockManager.Instance.isBlocking && (reveal == null || !reveal.IsPlaying))
			{
				Click(path);
				return;
			}
			Engine.RunFrame(1f / 30);
		}
		throw new Xunit.Sdk.XunitException("never clickable: " + path);
	}

	public static GameObject At(string path) { return MainScene.Find(path); }
	public static bool Shown(string path) { return At(path).activeInHierarchy; }
	public static string TextAt(string path) { return At(path).GetComponent<Text>().text; }
	public static string SpriteAt(string path) { return At(path).GetComponent<Image>().sprite?.name; }

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}
}
