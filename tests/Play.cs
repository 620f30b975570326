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

	/// <summary>A save folder prepared with the game's own save files, then the scene started on it.</summary>
	public static Play Saved(LOAD_TYPE type, int[] stats, int weekCode = -1, bool[] merged = null, int[] events = null, int weekNum = 1, int dreamTime = 0, int recentEnding = 5, bool[] endings = null, int[] eventlines = null)
	{
		var play = new Play(build: false);
		var flow = new FlowData();
		flow.Synchronize(merged ?? new bool[4], events ?? new int[8], stats, weekNum, -1, dreamTime);
		File.WriteAllText(Path.Combine(play.SaveDir, "FlowData.dat"), JsonUtility.ToJson(flow));
		var archive = new ArchiveData { recentEnding = recentEnding, endingOccurred = endings ?? new bool[6] };
		File.WriteAllText(Path.Combine(play.SaveDir, "ArchiveData.Dat"), JsonUtility.ToJson(archive));
		PlayerPrefs.SetInt("load type", (int)type);
		PlayerPrefs.SetInt("cur week code", weekCode);
		string[] eventlineKeys = { "DH", "DS", "AH", "AS", "GH", "GS", "CH", "CS" };
		for (int i = 0; eventlines != null && i < 8; i++) PlayerPrefs.SetInt(eventlineKeys[i], eventlines[i]);
		PlayerPrefs.Save();
		play.Start();
		return play;
	}

	/// <summary>A DataManager outside the scene, made by its singleton on a save folder.</summary>
	public static DataManager FreshData(string dir)
	{
		Engine.DestroyAll();
		Application.persistentDataPath = dir;
		return DataManager.Instance;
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

	/// <summary>Main menu > play > continue, then waits.</summary>
	public void Continue(float wait)
	{
		Click("main/intro/play", 0.2f);
		Click("continue", wait);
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
