/*
 * Exercises the options screen and leaving or resuming a game. It covers the volume sliders, text
 * animation, language and credits, then quitting from the menu and from a game, and continuing at
 * a monologue or at a result. Source, Alpha and Message read an audio source, an image alpha and
 * the message box text by path. A selected toggle shows at alpha 1 and an unselected one at
 * 70/255.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests
{
	static AudioSource Source(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }
	static float Alpha(string path) { return Play.At(path).GetComponent<Image>().color.a; }
	static string Message() { return Play.TextAt("message/Text"); }

	[Fact]
	public void OptionsSetVolumesTextAnimationAndLanguage()
	{
		using var play = new Play();
		play.Wait(0.6f);
		play.Click("main/intro/option", 0.2f);
		Assert.Equal(0.5f, Play.At("option/option_main/music_slider").GetComponent<Slider>().value);
		Assert.Equal((1f, 70f / 255), (Alpha("option/option_main/text_animation/on"), Alpha("option/option_main/text_animation/off")));
		Assert.False(Play.Shown("option/option_main/Buttons/toMain"));
		// Setting Slider.value fires onValueChanged only when the value, clamped to 0..1, actually
		// changes, so moving from 0.5 to 0.8 reaches the background source. Slide returns null
		// when the change is taken.
		Assert.Null(MainScene.Slide("music_slider", 0.8f));
		Assert.Null(MainScene.Slide("effect_slider", 0.3f));
		Assert.Equal((0.8f, 0.3f), (Source("aud_background").volume, Source("aud_effect").volume));
		play.Tap("text_animation/off");
		Assert.Equal((70f / 255, 1f), (Alpha("option/option_main/text_animation/on"), Alpha("option/option_main/text_animation/off")));

		play.Tap("Buttons/language");
		Assert.Equal(1f, Alpha("option/option_language/checks/english"));
		play.Tap("checks/chinese_simplified");
		Assert.Equal(1f, Alpha("option/option_language/checks/chinese_simplified"));
		// Choosing a language swaps fonts at once, so the title now uses font_source_2.
		Assert.Equal("font_source_2", Play.At("option/title/option_title").GetComponent<Text>().font.name);
		play.Tap("option_language/back");
		play.Tap("Buttons/credit");
		Assert.True(Play.Shown("option/option_credit"));
		play.Tap("option_credit/back");
		play.Tap("Buttons/close");
		Assert.False(Play.Shown("option"));
		Assert.Equal("intro_logo_cn_5", Play.SpriteAt("main/intro/logo_cn"));
		Assert.False(Play.Shown("main/intro/logo"));
		// With text animation off, the stored int is 1, and a reload reads that back as
		// TextAnimation false.
		Assert.Equal("ChineseSimplified", PlayerPrefs.GetString("Language", ""));
		Assert.Equal(1, PlayerPrefs.GetInt("TextAnimation"));
		Assert.Contains("\"vol_b\":0.8", File.ReadAllText(Path.Combine(play.SaveDir, "SoundData.dat")));

		// Another run on the same folder starts with what this one saved.
		DataManager.Instance.updateEventline(new[] { 0, 2, 0, 0, 0, 0, 0, 0 });
		DataManager.Instance.Save();
		Engine.DestroyAll();
		Application.persistentDataPath = Path.Combine(play.SaveDir, "elsewhere");
		Application.persistentDataPath = play.SaveDir;
		// The rebuilt scene starts with the saved volume, language and text animation, plus the
		// eventline raised to 2 just before saving.
		play.Start();
		play.Wait(0.6f);
		Assert.Equal(0.8f, Source("aud_background").volume, 3);
		Assert.Equal((GAME_LANGUAGE.CHINESE_CN, false, 2), (DataManager.Instance.Language, DataManager.Instance.TextAnimation, DataManager.Instance.Eventline[1]));
		Assert.True(Play.Shown("main/intro/logo_cn"));
	}

	[Fact]
	public void WithTextAnimationOffLinesShowWhole()
	{
		using Play play = Play.Saved(LOAD_TYPE.NEXT_STARTER, new[] { 19, 0, 12, 12 });
		play.Click("main/intro/option");
		play.Tap("text_animation/off");
		play.Tap("Buttons/close");
		play.Tap("main/intro/play");
		play.Tap("newGame");
		Assert.True(Play.Shown("message/buttons"));
		play.Tap("message/buttons/yes");
		play.Wait(9.2f);
		// With animation off, the whole monologue line for the current week code shows at once,
		// together with its arrow.
		Assert.Equal(WhoAmILib.toMonologue(DataManager.Instance.CurWeekCode).ToString(), Play.TextAt("ingame/conversation/script/Text"));
		Assert.True(Play.Shown("ingame/conversation/script/Text/arrow"));
	}

	[Fact]
	public void LeavingAGameSavesItsWeekAndContinueResumesIt()
	{
		using Play play = Play.Saved(LOAD_TYPE.LOAD_AT_MONOLOGUE, new[] { 19, 0, 12, 12 }, 15, weekNum: 2);
		play.Click("main/intro/play", 0.2f);
		Assert.True(Play.Shown("main/toPlay/buttons/continue"));
		play.Click("continue", 9);
		// 11500000 is toMonologue(15): a leading 1, week 15, then zeros, just as 12300000 is for
		// week 23 in the codes test.
		Assert.Equal(("WEEK 2", "11500000"), (Play.TextAt("ingame/conversation/week/week_text"), Play.TextAt("ingame/conversation/script/Text")));
		Assert.Equal(2, DataManager.Instance.Flow.weekNum);

		play.Tap("conversation/option");
		play.Tap("Buttons/toMain");
		Assert.Equal("pc_ingame_exit", Message());
		// The in-game exit message has an opaque background at alpha 1, unlike the main menu's
		// exit message at alpha 0.
		Assert.Equal(1f, Play.At("message/background").GetComponent<Image>().color.a);
		play.Tap("message/buttons/no");
		Assert.False(Play.Shown("message"));
		play.Tap("Buttons/toMain");
		play.Tap("message/buttons/yes");
		// Yes stores week code 15 and load type 3 in PlayerPrefs before the fade back to the menu.
		Assert.Equal((15, 3), (PlayerPrefs.GetInt("cur week code"), PlayerPrefs.GetInt("load type")));
		play.Wait(1.6f);
		Assert.True(Play.Shown("main/intro"));
		Assert.False(Play.Shown("ingame"));
		Assert.False(Play.Shown("option"));
		Assert.Equal("bgms_0", Source("aud_background").clip.name);
	}

	[Fact]
	public void ContinuingAtTheResultShowsItWithoutAnimation()
	{
		using Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, new[] { 19, 0, 12, 12 }, 15);
		play.Continue(6);
		Assert.True(Play.Shown("ingame/result"));
		// Stat 0 fills its gauge out of 36, its top value, so 19 gives 19/36, about 0.528, shown
		// at once.
		Assert.Equal(19f / 36, Play.At("ingame/result/stat0/gauge_content").GetComponent<Image>().fillAmount, 3);
		Assert.False(Play.Shown("ingame/result/autosave"));
		// The result's fade still blocks input.
		Assert.Equal("input is blocked", MainScene.Click("result/next"));
		play.Tap("result/next");
		// Next decides a new week: the week number rises.
		Assert.Equal((15, 2), (DataManager.Instance.CurWeekCode, DataManager.Instance.Flow.weekNum));
	}

	[Fact]
	public void ExitAsksBeforeQuitting()
	{
		using var play = new Play();
		bool quit = false;
		System.Action onQuit = () => quit = true;
		// The handler is removed in finally, so a later quit does not touch this test's local.
		Application.quitting += onQuit;
		try
		{
			play.Click("main/intro/exit");
			Assert.Equal("pc_main_exit", Message());
			Assert.Equal(0f, Play.At("message/background").GetComponent<Image>().color.a);
			play.Tap("message/buttons/no");
			Assert.False(Play.Shown("message"));
			Assert.False(quit);
			play.Tap("main/intro/exit");
			play.Tap("message/buttons/yes");
			Assert.True(quit);
		}
		finally { Application.quitting -= onQuit; }
	}

	[Fact]
	public void LeavingATutorialSavesNoGameToContinue()
	{
		using Play play = Play.Saved(LOAD_TYPE.NEXT_STARTER, new[] { 19, 12, 12, 12 });
		play.Click("main/intro/play", 0.2f);
		play.Click("newGame");
		// No at the new-game prompt leads into the tutorial. Its ten message taps and the 3.1 s
		// wait reach the in-game option button.
		play.Tap("message/buttons/no");
		play.Wait(6);
		for (int i = 0; i < 10; i++) play.Tap("message/Text");
		play.Wait(3.1f);
		play.Tap("conversation/option");
		play.Tap("Buttons/toMain");
		play.Tap("message/buttons/yes");
		play.Wait(1.6f);
		// Leaving the tutorial keeps NEXT_STARTER, so the play screen still offers no continue.
		Assert.Equal(LOAD_TYPE.NEXT_STARTER, (LOAD_TYPE)PlayerPrefs.GetInt("load type"));
		play.Tap("main/intro/play");
		Assert.False(Play.Shown("main/toPlay/buttons/continue"));
	}
}
