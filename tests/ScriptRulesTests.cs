/*
 * Unit checks of the game's rules: stat bands, dreamtime differences, the digit layout of script
 * codes, result gauge fills, save defaults and fallbacks, and stat and eventline updates. It also
 * covers text lookups and two FlowManager and SoundManager behaviours built from bare objects.
 * Most tests use Play only for a fresh save folder and FreshData, which rebuilds DataManager's
 * singleton there without the scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptRulesTests
{
	[Fact]
	public void StatLevelsFallInFourBandsPerStat()
	{
		// The bands differ by stat. Stat 0 maps 0 to 0, 10 to 1 and 36 to 3. The other stats map 1
		// and 6 to 0, 7 to 1, 13 to 2, and 19 and 24 to 3.
		Assert.Equal(new[] { 0, 0, 0, 3 }, ConstData.getStatLevel(new[] { 0, 6, 1, 24 }));
		Assert.Equal(new[] { 1, 1, 2, 3 }, ConstData.getStatLevel(new[] { 10, 7, 13, 19 }));
		Assert.Equal(new[] { 3, 0, 0, 0 }, ConstData.getStatLevel(new[] { 36, 0, 0, 0 }));
	}

	[Fact]
	public void DreamtimeDiffFollowsWeekAndHeldDreamtime()
	{
		Assert.Equal(5, ConstData.getDreamtimeDiff(98, 9));
		Assert.Equal(4, ConstData.getDreamtimeDiff(99, 0));
		Assert.Equal(1, ConstData.getDreamtimeDiff(22, 8));
		// The checks repeat because getDreamtimeDiff(22, 3) varies between 8 and 10 from call to
		// call, while the other two results must stay fixed on every call.
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(6, ConstData.getDreamtimeDiff(22, 4));
			Assert.InRange(ConstData.getDreamtimeDiff(22, 3), 8, 10);
			Assert.Equal(4, ConstData.getDreamtimeDiff(4, 0));
		}
	}

	[Fact]
	public void CodesSplitIntoTheirPartsAndBuildBack()
	{
		int question = WhoAmILib.toQuestion(23, 2, 1);
		// A question code reads as type 3, week 23, C index 2, Q index 1, then three zeros. A
		// response reads as type 4, the same parts, A index 2, then 01 for the D index. The stat
		// code is the response with its last two digits dropped.
		Assert.Equal(32321000, question);
		Assert.Equal((3, 23, 2, 1), (WhoAmILib.getType(question), WhoAmILib.getWeek(question), WhoAmILib.getCIdx(question), WhoAmILib.getQIdx(question)));
		int response = WhoAmILib.toResponse(23, 2, 1, 2);
		Assert.Equal(42321201, response);
		Assert.Equal((2, 1, 423212), (WhoAmILib.getAIdx(response), WhoAmILib.getDIdx(response), WhoAmILib.getStatCode(response)));
		Assert.Equal(12300000, WhoAmILib.toMonologue(23));
		Assert.Equal((19720000, 19721000), (WhoAmILib.toGoodbye_Stat(2), WhoAmILib.toGoodbye_Final(2)));
		Assert.Equal("line", WhoAmILib.filterFaceCode("$03$line"));
	}

	[Fact]
	public void ResultFillMovesBetweenClampedRatios()
	{
		// In the first call, 0 and 24 of 24 are ratios 0 and 1, so halfway gives 0.5. In the
		// second, 30 and 40 of 24 both clamp to 1. In the third, 12 and 18 of 24 are 0.5 and 0.75,
		// and a last argument of 2 lands on the end, 0.75.
		Assert.Equal(0.5f, WhoAmILib.getResultFill(0, 24, 24, 0.5f), 3);
		Assert.Equal(1f, WhoAmILib.getResultFill(30, 40, 24, 0.2f), 3);
		Assert.Equal(0.75f, WhoAmILib.getResultFill(12, 18, 24, 2f), 3);
	}

	[Fact]
	public void AFreshSaveFolderGetsDefaultsWrittenBack()
	{
		using var play = new Play(build: false);
		DataManager data = Play.FreshData(play.SaveDir);
		Assert.Equal(LOAD_TYPE.FIRST_STARTER, data.LoadType);
		Assert.Equal(new[] { 19, 12, 12, 12 }, data.Flow.stats);
		Assert.Equal(5, data.Archive.recentEnding);
		Assert.Equal(-1, data.CurWeekCode);
		// On a fresh folder only the flow file is left unwritten; the archive, sound and prefs
		// files are written back at once.
		Assert.False(File.Exists(Path.Combine(play.SaveDir, "FlowData.dat")));
		foreach (string file in new[] { "ArchiveData.Dat", "SoundData.dat", "PlayerPrefs.json" })
			Assert.True(File.Exists(Path.Combine(play.SaveDir, file)), file);

		// From FIRST_STARTER only NEXT_STARTER is taken; after that any type is.
		data.LoadType = LOAD_TYPE.LOAD_AT_RESULT;
		Assert.Equal(LOAD_TYPE.FIRST_STARTER, data.LoadType);
		data.LoadType = LOAD_TYPE.NEXT_STARTER;
		data.LoadType = LOAD_TYPE.LOAD_AT_MONOLOGUE;
		Assert.Equal(LOAD_TYPE.LOAD_AT_MONOLOGUE, data.LoadType);
	}

	[Fact]
	public void AMalformedFlowFileFallsBackToDefaults()
	{
		using var play = new Play(build: false);
		DataManager first = Play.FreshData(play.SaveDir);
		first.Flow.stats[1] = 20;
		first.LoadType = LOAD_TYPE.NEXT_STARTER;
		first.Save();
		DataManager reloaded = Play.FreshData(play.SaveDir);
		Assert.Equal((20, LOAD_TYPE.NEXT_STARTER), (reloaded.Flow.stats[1], reloaded.LoadType));

		// The load type is kept apart from the flow file, so corrupting the flow file resets stats
		// and daycode while NEXT_STARTER survives.
		File.WriteAllText(Path.Combine(play.SaveDir, "FlowData.dat"), "{ not json");
		DataManager data = Play.FreshData(play.SaveDir);
		Assert.Equal(new[] { 19, 12, 12, 12 }, data.Flow.stats);
		Assert.Equal(-1, data.Flow.daycode);
		Assert.Equal(LOAD_TYPE.NEXT_STARTER, data.LoadType);
	}

	[Fact]
	public void StatsClampWithALowerCapInWeeksEndingIn3()
	{
		using var play = new Play(build: false);
		DataManager data = Play.FreshData(play.SaveDir);
		data.updateStat(new[] { -30, 20, 20, 20 }, 23);
		// Starting from 19,12,12,12 in week 23, 19−30 stops at 0, stats 1 and 3 stop at 24, and
		// stat 2 stops at 23. In week 3, stat 0 caps at 36.
		Assert.Equal(new[] { 0, 24, 23, 24 }, data.Flow.stats);
		data.updateStat(new[] { 50, 0, 0, 0 }, 3);
		Assert.Equal(36, data.Flow.stats[0]);

		data.updateEventline(new[] { 2, 0, 0, 0, 0, 0, 0, 5 });
		data.updateEventline(new[] { 1, 3, 0, 0, 0, 0, 0, 4 });
		// Each eventline slot keeps its maximum: 2 beats 1, 3 beats 0 and 5 beats 4.
		Assert.Equal(new[] { 2, 3, 0, 0, 0, 0, 0, 5 }, data.Eventline);
	}

	[Fact]
	public void TextLookupsLogMissingKeysAndBreakLines()
	{
		using var play = new Play(build: false);
		DataManager data = Play.FreshData(play.SaveDir);
		data.Language = GAME_LANGUAGE.ENGLISH;
		var lang = data.gameObject.AddComponent<LanguageManager2>();
		var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		// Private serialized fields are filled by reflection with a one-row table. Its English
		// cell holds a literal backslash-n, which getText turns into a newline.
		typeof(LanguageManager2).GetField("text_source", flags).SetValue(lang, new TextAsset("Key,Korean,English,ChineseSimplified,ChineseTraditional\n7,ko,one\\ntwo,cn,tw\n"));
		typeof(LanguageManager2).GetField("font_source", flags).SetValue(lang, new[] { new Font("ko"), new Font("en"), new Font("cn"), new Font("tw") });

		Assert.Equal("one\ntwo", LanguageManager2.Instance.getText(7));
		var log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		// stderr is swapped for a StringWriter to catch the missing-key log, and restored in
		// finally.
		System.Console.SetError(log);
		try { Assert.Null(LanguageManager2.Instance.getText(8)); }
		finally { System.Console.SetError(stderr); }
		Assert.Contains("there's no key: 8", log.ToString());
		Assert.False(LanguageManager2.Instance.keyExists(8));
		// An empty string key throws, rather than answering false as the int key 8 does.
		Assert.Throws<UnityException>(() => LanguageManager2.Instance.keyExists(""));
		// Fonts are picked in the table's column order, with English second.
		Assert.Equal("en", LanguageManager2.Instance.getFont(GAME_LANGUAGE.ENGLISH).name);
	}

	[Fact]
	public void ATutorialMessageNeedsAKey()
	{
		using var play = new Play();
		Assert.Throws<UnityException>(() => MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, false));
	}

	[Fact]
	public void EarlierFlowGivesGretelTwoConversationsAndTheOthersThree()
	{
		using var play = new Play(build: false);
		new GameObject("Main Camera").AddComponent<Camera>();
		var canvas = new GameObject("Canvas");
		canvas.AddComponent<CanvasScaler>();
		var tutorial = new GameObject("tutorial");
		tutorial.transform.SetParent(canvas.transform);
		var manager = new GameObject("FlowManager");
		// The object stays inactive while the component's fields are set and is activated
		// afterwards, so code that runs on activation finds them in place.
		manager.SetActive(false);
		FlowManager flow = manager.AddComponent<FlowManager>();
		(flow.tutorial, flow.selectCharacter, flow.fade) = (tutorial, new GameObject("selectCharacter"), canvas.AddComponent<Animator>());
		manager.SetActive(true);

		flow.CharacterSelect((int)Character.Gretel);
		// The private field E is read by reflection: it is 2 after selecting Gretel and 3 after
		// selecting Dorothy.
		Assert.Equal(2, Play.Field<int>(flow, "E"));
		flow.CharacterSelect((int)Character.Dorothy);
		Assert.Equal(3, Play.Field<int>(flow, "E"));
	}

	[Fact]
	public void EarlierFlowMusicStartedDuringAFadeOutKeepsPlaying()
	{
		using var play = new Play(build: false);
		var manager = new GameObject("SoundManager");
		manager.AddComponent<SaveLoadManager>();
		SoundManager sound = manager.AddComponent<SoundManager>();
		(sound.aud_b, sound.aud_e) = (manager.AddComponent<AudioSource>(), manager.AddComponent<AudioSource>());
		(sound.vol_bgm, sound.vol_effect) = (manager.AddComponent<Slider>(), manager.AddComponent<Slider>());
		sound.bgms = new[] { new AudioClip("bgms_0"), new AudioClip("bgms_1") };
		sound.PlayBGM(0);
		play.Wait(1.2f);

		// A clip started 0.5 s after StopBGM must still be playing 1.5 s later.
		sound.StopBGM();
		play.Wait(0.5f);
		sound.PlayBGM(1);
		play.Wait(1.5f);
		Assert.Equal(("bgms_1", true), (sound.aud_b.clip.name, sound.aud_b.isPlaying));
	}
}
