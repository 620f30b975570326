/*
 * Builds the game's one scene in code and lets the start program press its buttons and move its
 * sliders by path. Build creates every object under an inactive root, adds the managers and UI
 * components, and wires each button to a manager method. It then fills the managers' fields by
 * reflection and only after that activates Main Camera, Manager and Canvas, so each Awake finds
 * its fields set. The canvas and blocker fields keep the built objects for Find, Click and Slide.
 * These locate a control by its full path or by a unique path ending, and refuse input while the
 * control is hidden or the blocker is up.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code as Unity's loader builds it from a scene file: objects inactive,
/// components added, serialized fields set, then Main Camera, Manager and Canvas activated in that
/// order. Art, audio and fonts are blank named placeholders; the text data comes from data/.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// This runs before the first use of MainScene, which here is the start program's call to
	/// Build, so scene 0 is registered before any script awakes.
	/// </summary>
	static MainScene() { SceneManager.Register(0, Build); }

	/// <summary>
	/// Both are set by Build and read by the input methods below. They stay null until Build runs.
	/// </summary>
	static GameObject canvas, blocker;

	public static void Build()
	{
		GameObject camera = Root("Main Camera");
		camera.AddComponent<Camera>().aspect = 16f / 9f;

		GameObject manager = Root("Manager");
		// These are added while Manager is inactive, so no Awake runs yet. Those that are
		// MonoBehaviours awake in this order when Manager is activated below.
		var data = manager.AddComponent<DataManager>();
		var lang = manager.AddComponent<LanguageManager2>();
		var stat = manager.AddComponent<StatModManager>();
		var opt = manager.AddComponent<OptionManager2>();
		var fade = manager.AddComponent<FadeController>();
		var block = manager.AddComponent<InputBlockManager>();
		var mm = manager.AddComponent<MainManager>();
		var im = manager.AddComponent<IngameManager>();
		var msg = manager.AddComponent<MessageController>();
		var ecc = manager.AddComponent<EndingCardController>();
		// The start program's show command finds these two sources by these names.
		Child(manager, "aud_background").AddComponent<AudioSource>();
		Child(manager, "aud_effect").AddComponent<AudioSource>();

		canvas = Root("Canvas");
		canvas.AddComponent<CanvasScaler>();
		GameObject main = BuildMain(canvas, mm, opt, ecc);
		GameObject ingame = BuildIngame(canvas, im, opt);
		GameObject option = BuildOption(canvas, opt);
		GameObject ending = Child(canvas, "ending", false);
		Img(ending, "background");
		for (int i = 0; i < 6; i++)
		{
			// Every card's click does the same thing, closing the ending through
			// EndingCardController.
			GameObject card = Btn(Child(ending, "card" + i, false), () => ecc.closeEnding());
			Img(card, "front");
			Img(card, "back");
		}
		GameObject message = BuildMessage(canvas, msg);
		GameObject fadeObj = Child(canvas, "fade");
		fadeObj.AddComponent<Image>();
		Animator fadeAnim = fadeObj.AddComponent<Animator>();
		blocker = Child(canvas, "blocker", false);
		blocker.AddComponent<Image>();

		// Set reaches private fields as well as public ones. Every field must be filled before the
		// activation at the end of Build.
		Set(data, "removeGameData", false);
		Set(data, "load_code", -1);
		Set(lang, "text_source", Data("text.csv"));
		// This gives four fonts named font_source_0 to font_source_3; the arrays below are named
		// the same way.
		Set(lang, "font_source", Assets("font_source", 4, n => new Font(n)));
		Set(stat, "stat_mod_source_week", Data("stat_mod_week.csv"));
		Set(stat, "stat_mod_source_conversation", Data("stat_mod_conversation.csv"));
		Set(opt, "option", option);
		Set(opt, "bgms", Assets("bgms", 10, n => new AudioClip(n)));
		Set(opt, "effects", Assets("effects", 2, n => new AudioClip(n)));
		Set(fade, "fade_anim", fadeAnim);
		Set(block, "blocker", blocker);
		Set(mm, "main", main);
		// Each intro field gets six sprites, for example intro_logo_cn_0 to intro_logo_cn_5.
		foreach (string field in new[] { "intro_background", "intro_button_frame", "intro_option_button", "intro_exit_button", "intro_logo_en_kr", "intro_logo_cn", "intro_logo_tw" })
			Set(mm, field, Sprites(field, 6));
		Set(mm, "eventline_checks", Sprites("eventline_checks", 16));
		Set(im, "ingame", ingame);
		foreach (string field in new[] { "face_dorothy", "face_alice", "face_gretel", "face_cindy" })
			Set(im, field, Sprites(field, 10));
		Set(im, "background_image", Sprites("background_image", 13));
		Set(im, "background_ending", Sprites("background_ending", 5));
		Set(im, "background_tree", Sprites("background_tree", 4));
		Set(msg, "message", message);
		Set(ecc, "ending", ending);

		// Activation follows the scene order: Main Camera, then Manager's components and its
		// children, then Canvas. As a result, Manager's scripts awake before any script under
		// Canvas.
		camera.SetActive(true);
		manager.SetActive(true);
		canvas.SetActive(true);
	}

	static GameObject BuildMain(GameObject canvas, MainManager mm, OptionManager2 opt, EndingCardController ecc)
	{
		GameObject main = Child(canvas, "main");
		GameObject intro = Child(main, "intro");
		Img(intro, "background");
		Btn(Img(intro, "option"), () => opt.OpenOption(true));
		Btn(Img(intro, "exit"), () => mm.InteractButton_QuitGame());
		// play passes 2 and archive passes 1 to InteractButton_SwitchInMain. foreach variables are
		// new on each pass, so these lambdas need no copy.
		foreach (var (name, index) in new[] { ("play", 2), ("archive", 1) })
		{
			GameObject button = Btn(Img(intro, name), () => mm.InteractButton_SwitchInMain(index));
			Txt(button, "label");
			Img(button, "frame");
		}
		Img(intro, "logo");
		Img(intro, "logo_cn");

		GameObject archive = Child(main, "archive", false);
		Img(archive, "background");
		GameObject menu = Child(archive, "menu");
		Btn(Child(menu, "endings"), () => mm.InteractButton_SwitchInArchive(1));
		Btn(Child(menu, "eventlines"), () => mm.InteractButton_SwitchInArchive(2));
		Btn(Child(menu, "back"), () => mm.InteractButton_SwitchInMain(0));
		GameObject endings = Child(archive, "endings", false);
		for (int i = 0; i < 6; i++)
		{
			// This copy is needed because the lambdas capture the variable itself. The for loop
			// shares one counter, so without the copy every mark would call showEnding(6). The
			// same holds for the index copies in the loops further down.
			int index = i;
			Btn(Img(Img(endings, "ending" + i), "mark"), () => ecc.showEnding(index));
		}
		Localized(Txt(Btn(Child(endings, "back"), () => mm.InteractButton_SwitchInArchive(0)), "Text"));
		GameObject eventlines = Child(archive, "eventlines", false);
		for (int i = 0; i < 4; i++)
		{
			GameObject group = Child(eventlines, "group" + i);
			Txt(group, "label");
			for (int row = 0; row < 2; row++)
			{
				GameObject rowObj = Child(group, "row" + row);
				for (int j = 0; j < 5; j++) Img(rowObj, j.ToString());
			}
		}
		Localized(Txt(Btn(Child(eventlines, "back"), () => mm.InteractButton_SwitchInArchive(0)), "Text"));
		// Title adds a child named title under archive, with frame, line and a text named
		// archive_title keyed Archive.
		Title(archive, "archive_title", "Archive");

		GameObject toPlay = Child(main, "toPlay", false);
		Img(toPlay, "background");
		GameObject buttons = Child(toPlay, "buttons");
		Btn(Child(buttons, "newGame"), () => mm.InteractButton_StartGame(true));
		Btn(Child(buttons, "continue"), () => mm.InteractButton_StartGame(false));
		Btn(Child(buttons, "back"), () => mm.InteractButton_SwitchInMain(0));
		return main;
	}

	static GameObject BuildIngame(GameObject canvas, IngameManager im, OptionManager2 opt)
	{
		GameObject ingame = Child(canvas, "ingame", false);
		GameObject conversation = Child(ingame, "conversation", false);
		GameObject background = Child(conversation, "background");
		Img(background, "room");
		Img(background, "tree");
		GameObject characters = Child(conversation, "characters");
		foreach (string name in new[] { "dorothy", "alice", "gretel", "cindy" })
		{
			GameObject character = Child(characters, name);
			character.AddComponent<Animator>();
			Img(character, "body");
			Img(character, "face");
			Img(character, "face_before");
		}
		GameObject script = Child(conversation, "script");
		GameObject text = Btn(Txt(script, "Text"), () => im.InteractButton_scriptBox());
		text.AddComponent<JuicedText>();
		Child(text, "arrow").AddComponent<Animator>();
		GameObject continueSelect = Child(script, "continueSelect", false);
		Btn(Child(continueSelect, "yes"), () => im.InteractButton_continue(true));
		Btn(Child(continueSelect, "no"), () => im.InteractButton_continue(false));
		Txt(Child(conversation, "week"), "week_text");
		GameObject dreamTime = Child(conversation, "dreamTime");
		dreamTime.AddComponent<Animator>();
		Txt(dreamTime, "value");
		Btn(Child(conversation, "option"), () => opt.OpenOption(false));
		GameObject statMods = Child(conversation, "statMods");
		for (int i = 0; i < 4; i++) Child(statMods, "stat" + i).AddComponent<Animator>();

		GameObject selectCharacter = Child(ingame, "selectCharacter", false);
		Img(selectCharacter, "background");
		GameObject buttons = Child(selectCharacter, "buttons");
		string[] names = { "dorothy", "alice", "gretel", "cindy", "endWeek" };
		for (int i = 0; i < names.Length; i++)
		{
			int index = i;
			Btn(Child(buttons, names[i]), () => im.InteractButton_selectCharacter(index));
		}

		GameObject selectAnswer = Child(ingame, "selectAnswer", false);
		Img(selectAnswer, "background");
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			GameObject answer = Btn(Child(selectAnswer, "answer" + i), () => im.InteractButton_selectAnswer(index));
			Img(answer, "frame");
			Localized(Txt(answer, "Text"));
		}

		GameObject result = Child(ingame, "result", false);
		Img(result, "background");
		Txt(result, "title");
		for (int i = 0; i < 4; i++)
		{
			GameObject row = Child(result, "stat" + i);
			Img(row, "gauge_content");
			Img(row, "gauge_frame");
			Img(row, "icon");
			Txt(row, "label");
			Txt(row, "status");
		}
		Txt(result, "autosave").AddComponent<JuicedText>();
		Btn(Child(result, "next"), () => im.InteractButton_result(true));
		Btn(Child(result, "toMain"), () => im.InteractButton_result(false));

		GameObject loading = Child(ingame, "loading", false);
		Img(loading, "background");
		Txt(loading, "week");
		Txt(loading, "title");
		Txt(loading, "part");
		return ingame;
	}

	static GameObject BuildOption(GameObject canvas, OptionManager2 opt)
	{
		GameObject option = Child(canvas, "option", false);
		Img(option, "background");
		GameObject main = Child(option, "option_main");
		Txt(main, "effect_label");
		// The new value is not passed on. SyncVolume gets only which slider moved: false for
		// effects, true for music.
		Slide(Child(main, "effect_slider"), v => opt.SyncVolume(false));
		Txt(main, "music_label");
		Slide(Child(main, "music_slider"), v => opt.SyncVolume(true));
		Txt(main, "text_animation_label");
		GameObject textAnimation = Child(main, "text_animation");
		Btn(Img(textAnimation, "on"), () => opt.InteractButton_TextAnimation(true));
		Btn(Img(textAnimation, "off"), () => opt.InteractButton_TextAnimation(false));
		GameObject buttons = Child(main, "Buttons");
		Btn(Child(buttons, "language"), () => opt.InteractButton_SwitchOption(1));
		Btn(Child(buttons, "credit"), () => opt.InteractButton_SwitchOption(2));
		Btn(Child(buttons, "toMain"), () => opt.InteractButton_CloseOption(true));
		Btn(Child(buttons, "close"), () => opt.InteractButton_CloseOption(false));
		// Close and resume call the same CloseOption(false).
		Btn(Child(buttons, "resume"), () => opt.InteractButton_CloseOption(false));

		GameObject language = Child(option, "option_language");
		GameObject checks = Child(language, "checks");
		string[] names = { "korean", "english", "chinese_simplified", "chinese_traditional" };
		for (int i = 0; i < names.Length; i++)
		{
			int index = i;
			Btn(Img(checks, names[i]), () => opt.InteractButton_SelectLanguage(index));
		}
		Localized(Txt(Btn(Child(language, "back"), () => opt.InteractButton_SwitchOption(0)), "label"), "Language");
		Btn(Child(Child(option, "option_credit"), "back"), () => opt.InteractButton_SwitchOption(0));
		Title(option, "option_title", "pc_option");
		return option;
	}

	static GameObject BuildMessage(GameObject canvas, MessageController msg)
	{
		GameObject message = Child(canvas, "message", false);
		Img(message, "background");
		Img(message, "box");
		GameObject text = Btn(Localized(Txt(message, "Text")), () => msg.InteractButton_Text());
		text.AddComponent<JuicedText>();
		Img(text, "arrow");
		GameObject buttons = Child(message, "buttons");
		Btn(Child(buttons, "yes"), () => msg.InteractButton_Choice(true));
		Btn(Child(buttons, "no"), () => msg.InteractButton_Choice(false));
		Img(message, "front");
		return message;
	}

	#region building
	static GameObject Root(string name)
	{
		var go = new GameObject(name);
		// The root is turned off at once, before any component is added, so nothing under it
		// awakes until Build activates it.
		go.SetActive(false);
		return go;
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		// A new GameObject starts as an active root. Parenting it here puts it under the inactive
		// root, so the AddComponent calls that follow run no Awake yet. Passing false also keeps
		// the object and its subtree hidden after activation.
		go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static GameObject Img(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Image>();
		return go;
	}

	static GameObject Txt(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Text>();
		return go;
	}

	static GameObject Title(GameObject parent, string name, string key)
	{
		GameObject title = Child(parent, "title");
		Img(title, "frame");
		Img(title, "line");
		return Localized(Txt(title, name), key);
	}

	// Unity serializes an unset string as "", not null.
	static GameObject Localized(GameObject go, string key = "")
	{
		// The component is added while Canvas is still inactive, so any Awake waits for activation
		// and sees the key set here.
		Set(go.AddComponent<TextLocalizer>(), "key", key);
		return go;
	}

	static GameObject Btn(GameObject go, UnityAction onClick)
	{
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	static void Slide(GameObject go, UnityAction<float> onChange)
	{
		go.AddComponent<Slider>().onValueChanged.AddListener(onChange);
	}

	static void Set(object target, string field, object value)
	{
		// GetField gives null for a name that is not an instance field of the type, so a misspelt
		// name throws NullReferenceException during Build. A value of the wrong type makes
		// SetValue throw.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static T[] Assets<T>(string field, int count, Func<string, T> make)
	{
		// Each name is the field name plus an index: Sprites("face_alice", 10) gives face_alice_0
		// to face_alice_9.
		return Enumerable.Range(0, count).Select(i => make(field + "_" + i)).ToArray();
	}

	static Sprite[] Sprites(string field, int count) { return Assets(field, count, n => new Sprite(n)); }

	static TextAsset Data(string file)
	{
		// The file is read from the data folder beside the program. A missing file throws, and
		// Build stops there.
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)));
	}
	#endregion

	#region input
	/// <summary>
	/// The object at a path under Canvas ("main/intro/play"), or, where the path's end names one
	/// active button or slider, its object; looking for a control, that wins over a plain object.
	/// </summary>
	public static GameObject Find(string path, bool control = false)
	{
		Transform exact = canvas.transform;
		foreach (string name in path.Split('/'))
		{
			// Children are enumerated whether active or not, so an exact path also reaches hidden
			// objects. A name with no match makes exact null, and the ?. carries that null through
			// the remaining names.
			exact = exact?.Cast<Transform>().FirstOrDefault(t => t.gameObject.name == name);
		}
		// An exact hit wins unless a control was asked for and the hit is not one. In that case
		// the search falls through to path endings.
		if (exact != null && (!control || IsControl(exact.gameObject))) return exact.gameObject;
		// GetComponentsInChildren collects only objects active in the hierarchy, so only visible
		// controls compete. For example, "play" is no direct child of Canvas, but main/intro/play
		// is the one active control ending in /play, so that object is returned.
		var matches = canvas.GetComponentsInChildren<Transform>()
			.Select(t => t.gameObject)
			.Where(g => IsControl(g) && PathOf(g).EndsWith("/" + path))
			.ToList();
		// With no match, or with two or more (several visible back buttons, for example), the
		// exact object is returned instead, which may be null.
		return matches.Count == 1 ? matches[0] : exact?.gameObject;
	}

	static bool IsControl(GameObject go) { return go.GetComponent<Button>() != null || go.GetComponent<Slider>() != null; }

	static string PathOf(GameObject go)
	{
		string path = go.name;
		// Names are joined up to Canvas but not including it, so paths read like main/intro/play.
		for (Transform t = go.transform.parent; t != null && t.gameObject != canvas; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	/// <summary>Clicks the button at a path; returns null, or the reason the click was refused.</summary>
	public static string Click(string path)
	{
		GameObject go = Find(path, true);
		Button button = go == null ? null : go.GetComponent<Button>();
		// A null from Find and an object without a Button both end here.
		if (button == null) return "no active button at " + path;
		// This is reached through an exact path to an object under a hidden parent, since the
		// ending search finds only active objects.
		if (!go.activeInHierarchy) return path + " is hidden";
		// The blocker is a full-screen panel over everything: it catches the click.
		if (blocker.activeInHierarchy) return "input is blocked";
		// The listeners added by Btn run at once, inside this command.
		button.onClick.Invoke();
		return null;
	}

	public static string Slide(string path, float value)
	{
		GameObject go = Find(path, true);
		Slider slider = go == null ? null : go.GetComponent<Slider>();
		if (slider == null) return "no active slider at " + path;
		if (!go.activeInHierarchy) return path + " is hidden";
		if (blocker.activeInHierarchy) return "input is blocked";
		slider.value = value;
		return null;
	}
	#endregion
}
