// The start program: builds the main scene, runs its Awakes and Starts, then reads commands from
// standard input, one a line, running one frame after each (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Seconds per simulated frame. wait adds this up until the requested time is reached, so wait
	/// 1 runs about 30 frames.
	/// </summary>
	const float Frame = 1f / 30;

	static int Main(string[] args)
	{
		// --save followed by a folder puts the save data there before any script runs. The setter
		// creates the folder, and a trailing --save with nothing after it is ignored.
		int save = Array.IndexOf(args, "--save");
		if (save >= 0 && save + 1 < args.Length) Application.persistentDataPath = args[save + 1];
		bool quit = false;
		// Application.Quit only raises this event, so this flag is what ends the loop once a
		// script quits.
		Application.quitting += () => quit = true;

		MainScene.Build();
		// A first frame of zero length runs the pending Starts without moving the clock.
		Engine.RunFrame(0);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string refused = null;
			switch (words[0])
			{
				case "click" when words.Length == 2:
					refused = MainScene.Click(words[1]);
					break;
				case "slide" when words.Length == 3:
					// A number that float.Parse cannot read throws here, and the exception leaves
					// Main.
					refused = MainScene.Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "wait" when words.Length == 2:
					float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
					// A script may quit mid-wait, so each frame rechecks the flag. continue then
					// skips the single frame that the other commands get.
					for (float t = 0; t < seconds && !quit; t += Frame) Engine.RunFrame(Frame);
					continue;
				case "show":
					Console.Write(Show());
					break;
				case "quit":
					return 0;
				default:
					refused = "unknown command: " + line.Trim();
					break;
			}
			if (refused != null) Console.WriteLine("refused: " + refused);
			// Every command except wait and quit, refused or not, is followed by one frame, so
			// Updates and coroutines react before the next line is read.
			Engine.RunFrame(Frame);
		}
		return 0;
	}

	static string Show()
	{
		var screen = new StringBuilder();
		foreach (string name in new[] { "aud_background", "aud_effect" })
		{
			// GameObject.Find sees only active objects, so this relies on Manager being active, as
			// Build leaves it.
			AudioSource source = GameObject.Find(name).GetComponent<AudioSource>();
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2} volume {3:0.00}",
				name == "aud_background" ? "music" : "effect", source.clip?.name ?? "none", source.isPlaying ? "playing" : "stopped", source.volume));
		}
		screen.AppendLine("input: " + (InputBlockManager.Instance.isBlocking ? "blocked" : "free"));
		foreach (Transform child in GameObject.Find("Canvas").transform) Describe(child.gameObject, 0, screen);
		return screen.ToString();
	}

	static void Describe(GameObject go, int depth, StringBuilder screen)
	{
		// An inactive object is left out together with its whole subtree, even children whose own
		// flag is on.
		if (!go.activeSelf) return;
		var line = new StringBuilder(new string(' ', depth * 2) + go.name);
		Text text = go.GetComponent<Text>();
		if (text != null) line.Append($" text \"{text.text.Replace("\n", "\\n")}\"" + (text.font != null ? $" font {text.font.name}" : ""));
		Image image = go.GetComponent<Image>();
		if (image?.sprite != null) line.Append(" image " + image.sprite.name);
		// Fill and alpha are printed only below 1, so a full, opaque image adds nothing to its
		// line.
		if (image != null && image.fillAmount < 1) line.Append(string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", image.fillAmount));
		if (image != null && image.color.a < 1) line.Append(string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", image.color.a));
		Slider slider = go.GetComponent<Slider>();
		if (slider != null) line.Append(string.Format(CultureInfo.InvariantCulture, " value {0:0.00}", slider.value));
		Animator animator = go.GetComponent<Animator>();
		if (animator?.lastTrigger != null) line.Append(" animation " + animator.lastTrigger);
		if (go.GetComponent<Button>() != null) line.Append(" [button]");
		screen.AppendLine(line.ToString());
		foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, screen);
	}
}
