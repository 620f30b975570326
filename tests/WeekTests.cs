/*
 * Drives whole play sessions through the Play harness: clicks and taps go to scene paths, waits
 * advance time in seconds, and displayed texts are compared with numeric key strings. WeekTests
 * walks the tutorial week from loading through all four character talks to the result.
 * CounsellingWeekTests resumes a save at the result to reach week code 15, then checks dreamtime
 * spending, stat-mod triggers, stats_mod totals and the saved result. NewGameTests covers the
 * questions asked when starting a new game over a save, and how a click finishes a text reveal.
 */
using UnityEngine;
using Xunit;

public class WeekTests
{
	static string Script() { return Play.TextAt("ingame/conversation/script/Text"); }
	static string Message() { return Play.TextAt("message/Text"); }

	[Fact]
	public void ANewGameOnAFirstStartPlaysTheTutorialWeek()
	{
		using var play = new Play();
		play.Click("main/intro/play", 0.2f);
		play.Click("newGame", 4.5f);
		Assert.Equal("WEEK 0", Play.TextAt("ingame/loading/week"));
		Assert.Equal("Tutorial", Play.TextAt("ingame/loading/title"));
		play.Wait(1.2f);
		for (int key = 19800000; key <= 19800009; key++)
		{
			Assert.Equal(key.ToString(), Message());
			play.Tap("message/Text");
		}
		for (int key = 19800010; key <= 19800024; key++)
		{
			// Key 19800010 is the first key read from the script box after the message keys, so it
			// gets a longer wait than the keys that follow a tap.
			play.Wait(key == 19800010 ? 3.1f : 0.1f);
			Assert.Equal(key.ToString(), Script());
			play.Tap("script/Text");
		}
		Assert.Equal("60000072", Script());
		Assert.Equal("5", Play.TextAt("ingame/conversation/dreamTime/value"));
		play.Tap("script/Text");
		for (int key = 19800025; key <= 19800029; key++)
		{
			Assert.Equal(key.ToString(), Message());
			play.Tap("message/Text");
		}
		string[] names = { "dorothy", "alice", "gretel", "cindy" };
		// Each character c shifts its keys by c * 10000: for c = 2 (gretel), the messages are
		// 29820000 and 29820001, the script starts at 39820000, and the answers are 49820000,
		// 49820100 and 49820200.
		for (int c = 0; c < 4; c++)
		{
			play.Wait(1);
			// End week must stay hidden before each of the four visits.
			Assert.False(Play.Shown("ingame/selectCharacter/buttons/endWeek"));
			play.Tap("selectCharacter/buttons/" + names[c]);
			play.Wait(2.5f);
			Assert.Equal((29800000 + c * 10000).ToString(), Message());
			play.Tap("message/Text");
			Assert.Equal((29800001 + c * 10000).ToString(), Message());
			play.Tap("message/Text");
			Assert.Equal((39800000 + c * 10000).ToString(), Script());
			while (!Play.Shown("ingame/selectAnswer")) play.Tap("script/Text");
			for (int a = 0; a < 3; a++)
				Assert.Equal((49800000 + c * 10000 + a * 100).ToString(), Play.TextAt("ingame/selectAnswer/answer" + a + "/Text"));
			// Picking answer 1 leads to the reply key one above that answer's key, 49800101 + c *
			// 10000.
			play.Tap("selectAnswer/answer1");
			Assert.Equal((49800101 + c * 10000).ToString(), Script());
			while (Script() != (60000000 + c).ToString()) play.Tap("script/Text");
			// The first three talks take one more tap before the next character button; after the
			// fourth, the tap after the loop leads on to 59800000.
			if (c < 3) play.Tap("script/Text");
		}
		play.Tap("script/Text");
		Assert.Equal("59800000", Message());
		play.Tap("message/Text");
		Assert.Equal("59800001", Message());
		play.Tap("message/Text");
		play.Wait(3.2f);
		Assert.True(Play.Shown("ingame/result"));
		for (int key = 59800002; key <= 59800008; key++)
		{
			Assert.Equal(key.ToString(), Message());
			play.Tap("message/Text");
		}
		// After the last result message the message box is gone, and the load type is checked both
		// in DataManager and in PlayerPrefs.
		Assert.False(Play.Shown("message"));
		Assert.Equal(LOAD_TYPE.NEXT_STARTER, DataManager.Instance.LoadType);
		Assert.Equal(1, PlayerPrefs.GetInt("load type"));
	}
}

public class CounsellingWeekTests
{
	static string Script() { return Play.TextAt("ingame/conversation/script/Text"); }
	/// <summary>
	/// Returns the last trigger recorded on the Animator at that path, used to see whether a
	/// stat-mod icon went up or down.
	/// </summary>
	static string Trigger(string path) { return Play.At(path).GetComponent<Animator>().lastTrigger; }

	/// <summary>Alice's stat at 0 makes DecideWeekCode pick candidate 3: week 15.</summary>
	static Play Week15(int stat0 = 19)
	{
		// The save sits at the result, so Continue moves on to the next week; the tests then
		// expect code 15 and weekNum 2.
		Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, new[] { stat0, 0, 12, 12 });
		play.Continue(2);
		return play;
	}

	/// <summary>Plays the monologue to 60000072 and returns the dreamtime it brings.</summary>
	static int Monologue(Play play)
	{
		// After a 7 s wait the monologue shows its five keys before the dreamtime key.
		play.Wait(7);
		for (int key = 11500000; key <= 11500004; key++)
		{
			Assert.Equal(key.ToString(), Script());
			play.Tap("script/Text");
		}
		Assert.Equal("60000072", Script());
		return int.Parse(Play.TextAt("ingame/conversation/dreamTime/value"));
	}

	static void Answer(Play play, int question, int answer)
	{
		Assert.Equal(question.ToString(), Script());
		while (!Play.Shown("ingame/selectAnswer")) play.Tap("script/Text");
		play.Tap("selectAnswer/answer" + answer);
		// The reply key is question + 10000000 + answer * 100 + 1: question 31510000 with answer 0
		// gives 41510001, and 31511000 with answer 2 gives 41511201.
		Assert.Equal((question + 10000000 + answer * 100 + 1).ToString(), Script());
	}

	[Fact]
	public void ACounsellingWeekRunsFromMonologueToResult()
	{
		using Play play = Week15();
		Assert.Equal(15, DataManager.Instance.CurWeekCode);
		Assert.Equal(LOAD_TYPE.LOAD_AT_MONOLOGUE, (LOAD_TYPE)PlayerPrefs.GetInt("load type"));
		Assert.Equal(2, DataManager.Instance.Flow.weekNum);
		Assert.Equal(new[] { "WEEK 2", "In The Illusion", "1st" },
			new[] { Play.TextAt("ingame/loading/week"), Play.TextAt("ingame/loading/title"), Play.TextAt("ingame/loading/part") });
		int dreamtime = Monologue(play);
		// Dreamtime falls between 6 and 8, so later checks are relative to the value read here.
		Assert.InRange(dreamtime, 6, 8);
		Assert.Equal(("up", "down"), (Trigger("ingame/conversation/statMods/stat0"), Trigger("ingame/conversation/statMods/stat1")));
		play.Tap("script/Text");
		Assert.False(Play.Shown("ingame/selectCharacter/buttons/endWeek"));

		play.Tap("selectCharacter/buttons/alice");
		play.Wait(2.1f);
		Answer(play, 31510000, 0);
		play.Tap("script/Text");
		Assert.Equal("60000061", Script());
		play.Tap("continueSelect/yes");
		// Continuing with the same character costs 2 dreamtime.
		Assert.Equal((dreamtime - 2).ToString(), Play.TextAt("ingame/conversation/dreamTime/value"));
		Answer(play, 31511000, 0);
		play.Tap("script/Text");
		Assert.Equal("60000061", Script());
		play.Tap("continueSelect/no");
		// Declining leads to 60000011, and afterwards Alice's button is hidden.
		Assert.Equal("60000011", Script());
		play.Tap("script/Text");
		play.Wait(1.6f);
		Assert.False(Play.Shown("ingame/selectCharacter/buttons/alice"));
		play.Tap("selectCharacter/buttons/endWeek");
		Assert.Equal("60000050", Script());
		play.Tap("script/Text");

		play.Wait(2);
		Assert.True(Play.Shown("ingame/result"));
		Assert.False(Play.Shown("ingame/result/autosave"));
		// The gauge fills stat / 36: it starts at the old 19 (about 0.528) and, 4 s later, once
		// autosave shows, reaches 22 (about 0.611), compared to 3 decimals.
		Assert.Equal(19f / 36, Play.At("ingame/result/stat0/gauge_content").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		play.Wait(4);
		Assert.True(Play.Shown("ingame/result/autosave"));
		Assert.Equal(22f / 36, Play.At("ingame/result/stat0/gauge_content").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		Assert.Equal("60000082", Play.TextAt("ingame/result/stat0/status"));
		// Stat 0 rose from 19 to 22 while the others stay; the spent dreamtime and the result load
		// type are saved along with them.
		Assert.Equal(new[] { 22, 0, 12, 12 }, DataManager.Instance.Flow.stats);
		Assert.Equal(dreamtime - 2, DataManager.Instance.Flow.dreamTime);
		Assert.Equal(LOAD_TYPE.LOAD_AT_RESULT, (LOAD_TYPE)PlayerPrefs.GetInt("load type"));
	}

	[Fact]
	public void OverEmotionCostsTheCharacterTwo()
	{
		using Play play = Week15();
		Monologue(play);
		play.Tap("script/Text");
		play.Tap("selectCharacter/buttons/alice");
		play.Wait(2.1f);
		Answer(play, 31510000, 0);
		play.Tap("script/Text");
		play.Tap("continueSelect/yes");
		Answer(play, 31511000, 2);
		while (!Script().StartsWith("6000")) play.Tap("script/Text");
		Assert.Equal("60000021", Script());
		Assert.Equal("down", Trigger("ingame/conversation/statMods/stat1"));
		object week = Play.Field<object>(IngameManager.Instance, "cur_week");
		// stats_mod is read by reflection from cur_week: stat 0 totals 1 + 2 + 1 = 4 and stat 1
		// totals -2 + 1 - 2 = -3.
		Assert.Equal(new[] { 1 + 2 + 1, -2 + 1 - 2, 0, 0 }, Play.Field<int[]>(week, "stats_mod"));
		play.Tap("script/Text");
		play.Wait(1.6f);
		Assert.True(Play.Shown("ingame/selectCharacter"));
	}

	[Fact]
	public void DreamtimeAtZeroEndsTheWeekAndTheResultMovesOn()
	{
		using Play play = Week15(18);
		Monologue(play);
		object week = Play.Field<object>(IngameManager.Instance, "cur_week");
		// Setting the public dreamtime field to 1 means the talk with Gretel brings it to 0, as
		// the saved dreamTime later shows.
		week.GetType().GetField("dreamtime").SetValue(week, 1);
		play.Tap("script/Text");
		play.Tap("selectCharacter/buttons/gretel");
		play.Wait(2.1f);
		Answer(play, 31520000, 0);
		while (Script() != "60000040") play.Tap("script/Text");
		// One tap past 60000040 leaves the conversation; the result needs the 7 s wait that
		// follows.
		play.Tap("script/Text");
		play.Wait(7);
		// Stat 0 moves from 18 to 20 (week +1, answer +1): its status fades to the next level.
		Assert.Equal("60000082", Play.TextAt("ingame/result/stat0/status"));
		Assert.Equal(0, DataManager.Instance.Flow.dreamTime);
		play.Tap("result/next");
		// Alice is still at 0: her candidate again, one event further.
		Assert.Equal(16, DataManager.Instance.CurWeekCode);
		Assert.Equal(3, DataManager.Instance.Flow.weekNum);
	}
}

public class NewGameTests
{
	static string Message() { return Play.TextAt("message/Text"); }

	[Fact]
	public void ANewGameOverASavedOneAsksTwice()
	{
		using Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, new[] { 19, 0, 12, 12 }, 15);
		play.Click("main/intro/play", 0.2f);
		play.Click("newGame");
		// Unlike a NEXT_STARTER save, this LOAD_AT_RESULT save makes newGame ask 60000070 before
		// 60000071.
		Assert.Equal("60000070", Message());
		play.Tap("message/buttons/no");
		Assert.False(Play.Shown("message"));
		// No closes the box; after a short wait newGame can be clicked again.
		play.Wait(0.2f);
		play.Click("newGame");
		play.Tap("message/buttons/yes");
		Assert.Equal("60000071", Message());
		play.Tap("message/buttons/no");
		// No to skipping wipes the flow and starts the tutorial.
		Assert.Equal(new[] { 19, 12, 12, 12 }, DataManager.Instance.Flow.stats);
		play.Wait(2);
		Assert.Equal("Tutorial", Play.TextAt("ingame/loading/title"));
	}

	[Fact]
	public void SkippingTheTutorialStartsACounsellingWeek()
	{
		using Play play = Play.Saved(LOAD_TYPE.NEXT_STARTER, new[] { 19, 0, 12, 12 });
		play.Click("main/intro/play", 0.2f);
		play.Click("newGame");
		Assert.Equal("60000071", Message());
		play.Tap("message/buttons/yes");
		// Yes picks one of the codes 5, 15, 25 or 35 and starts at week 1; the monologue key is
		// then derived from that code by WhoAmILib.toMonologue.
		Assert.Contains(DataManager.Instance.CurWeekCode, new[] { 5, 15, 25, 35 });
		Assert.Equal(1, DataManager.Instance.Flow.weekNum);
		play.Wait(9.2f);
		Assert.Equal(WhoAmILib.toMonologue(DataManager.Instance.CurWeekCode).ToString(), Play.TextAt("ingame/conversation/script/Text"));
	}

	[Fact]
	public void AClickDuringTheRevealCompletesIt()
	{
		using Play play = Play.Saved(LOAD_TYPE.NEXT_STARTER, new[] { 19, 0, 12, 12 });
		play.Click("main/intro/play", 0.2f);
		play.Click("newGame");
		// While JuicedText is still revealing, the buttons stay hidden.
		Assert.False(Play.Shown("message/buttons"));
		Assert.True(Play.At("message/Text").GetComponent<JuicedText>().IsPlaying);
		play.Wait(0.2f);
		// A click during the reveal finishes the text at once and shows the buttons, but not the
		// arrow.
		play.Click("message/Text");
		Assert.False(Play.At("message/Text").GetComponent<JuicedText>().IsPlaying);
		Assert.True(Play.Shown("message/buttons"));
		Assert.False(Play.Shown("message/Text/arrow"));
		play.Tap("message/buttons/yes");
		play.Wait(9.2f);
		GameObject arrow = Play.At("ingame/conversation/script/Text/arrow");
		// The script arrow is still inactive after the 9.2 s wait and turns on with the first
		// click on the script text.
		Assert.False(arrow.activeSelf);
		play.Click("script/Text");
		Assert.True(arrow.activeSelf);
	}
}
