/*
 * Plays saved games past the end of a week and checks what follows: a character's goodbye, a final
 * farewell, a bad ending, the true ending and a game over. Week opens a LOAD_AT_RESULT save and
 * continues past the result into the next week. TapUntil advances the script box to a given line.
 * AssertEndingRecorded checks that the ending reached the archive, its file and the load type.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EndingTests
{
	static string Script() { return Play.TextAt("ingame/conversation/script/Text"); }

	/// <summary>Continues the saved game and plays its week's monologue to 60000072.</summary>
	static Play Week(int[] stats, int[] events = null, bool[] merged = null)
	{
		Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, stats, events: events, merged: merged);
		play.Continue(9);
		return play;
	}

	static void TapUntil(Play play, string text)
	{
		// The loop stops after at most 40 taps, so a line that never comes fails on the assertion
		// and shows the last text instead of looping forever. Each Tap may itself wait up to 900
		// frames.
		for (int i = 0; i < 40 && Script() != text; i++) play.Tap("script/Text");
		Assert.Equal(text, Script());
	}

	static void AssertEndingRecorded(Play play, int ending)
	{
		// Input must already be blocked as the ending starts. After 1.6 s the ending is stored,
		// the load type is back to NEXT_STARTER and the card has replaced the in-game view.
		Assert.True(InputBlockManager.Instance.isBlocking);
		play.Wait(1.6f);
		Assert.True(DataManager.Instance.Archive.endingOccurred[ending]);
		Assert.Equal(ending, DataManager.Instance.Archive.recentEnding);
		Assert.Equal(LOAD_TYPE.NEXT_STARTER, (LOAD_TYPE)PlayerPrefs.GetInt("load type"));
		Assert.Contains("\"recentEnding\":" + ending, File.ReadAllText(Path.Combine(play.SaveDir, "ArchiveData.Dat")));
		Assert.True(Play.Shown("ending/card" + ending));
		Assert.False(Play.Shown("ingame"));
	}

	[Fact]
	public void AFullStatSaysGoodbyeAfterTheResult()
	{
		// Alice at 23 makes week 10, whose monologue gives her +1.
		using Play play = Week(new[] { 19, 23, 12, 12 });
		Assert.Equal(10, DataManager.Instance.CurWeekCode);
		TapUntil(play, "60000072");
		play.Tap("script/Text");
		play.Tap("selectCharacter/buttons/cindy");
		play.Wait(2.1f);
		TapUntil(play, "60000003");
		play.Tap("script/Text");
		play.Tap("selectCharacter/buttons/endWeek");
		play.Tap("script/Text");
		play.Wait(8);
		Assert.True(Play.Shown("ingame/result/autosave"));
		Assert.Equal(new[] { false, true, false, false }, DataManager.Instance.Flow.merged);
		play.Tap("result/next");
		play.Wait(2);
		Assert.True(Play.Shown("ingame/conversation/characters/alice"));
		// The goodbye runs through 13 lines, 19710000 to 19710012, one tap each.
		for (int key = 19710000; key <= 19710012; key++)
		{
			Assert.Equal(key.ToString(), Script());
			play.Tap("script/Text");
		}
		// The next week is chosen without her.
		Assert.NotEqual(1, DataManager.Instance.CurWeekCode / 10);
		play.Wait(9);
		TapUntil(play, "60000072");
		play.Tap("script/Text");
		play.Wait(1);
		Assert.False(Play.Shown("ingame/selectCharacter/buttons/alice"));
	}

	[Fact]
	public void AFinalWeekEndsInAFarewell()
	{
		using Play play = Week(new[] { 19, 24, 12, 12 }, new[] { 0, 0, 4, 0, 0, 0, 0, 0 });
		Assert.Equal(14, DataManager.Instance.CurWeekCode);
		TapUntil(play, "60000072");
		play.Tap("script/Text");
		play.Wait(2);
		// These are 16 farewell lines, 19711000 to 19711015. They follow the same layout as
		// toGoodbye_Final(2), which gives 19721000 in the codes test.
		for (int key = 19711000; key <= 19711015; key++)
		{
			Assert.Equal(key.ToString(), Script());
			play.Tap("script/Text");
		}
		Assert.Equal("whiteOut", Play.At("fade").GetComponent<Animator>().lastTrigger);
		play.Wait(3.2f);
		Assert.True(Play.Shown("ingame/selectCharacter"));
		Assert.False(Play.Shown("ingame/selectCharacter/buttons/alice"));
	}

	[Fact]
	public void ABadEndingWeekEndsOnItsCard()
	{
		// Stat 0 high with no stat at 0 gives candidate 1: week 9 after four events.
		using Play play = Week(new[] { 30, 12, 12, 12 }, new[] { 0, 4, 0, 0, 0, 0, 0, 0 });
		Assert.Equal(9, DataManager.Instance.CurWeekCode);
		// Snapshot of the flow file, compared after the ending to show that reaching it rewrote
		// nothing there.
		string flow = File.ReadAllText(Path.Combine(play.SaveDir, "FlowData.dat"));
		// No TapUntil is needed here, because after the continue the script already shows the
		// week's first line, 10900000.
		for (int key = 10900000; key <= 10900006; key++)
		{
			Assert.Equal(key.ToString(), Script());
			play.Tap("script/Text");
		}
		Assert.Equal("blackOut", Play.At("fade").GetComponent<Animator>().lastTrigger);
		AssertEndingRecorded(play, 1);
		Assert.Equal(flow, File.ReadAllText(Path.Combine(play.SaveDir, "FlowData.dat")));
	}

	[Fact]
	public void TheTrueEndingChainsDorothysQuestions()
	{
		using Play play = Week(new[] { 19, 24, 24, 24 }, merged: new[] { false, true, true, true });
		Assert.Equal(99, DataManager.Instance.CurWeekCode);
		TapUntil(play, "60000072");
		play.Tap("script/Text");
		play.Wait(1);
		Assert.False(Play.Shown("ingame/selectCharacter/buttons/alice"));
		play.Tap("selectCharacter/buttons/dorothy");
		for (int q = 0; q < 3; q++)
		{
			// Question q is toQuestion(99, 0, q), giving 39900000, 39901000 and 39902000, per the
			// digit layout checked in the codes test.
			TapUntil(play, (39900000 + q * 1000).ToString());
			while (!Play.Shown("ingame/selectAnswer")) play.Tap("script/Text");
			play.Tap("selectAnswer/answer0");
		}
		TapUntil(play, "39903000");
		// After the three answers, the chain's last part begins with continueSelect hidden.
		Assert.False(Play.Shown("ingame/conversation/script/continueSelect"));
		TapUntil(play, "39903003");
		play.Tap("script/Text");
		Assert.Equal("whiteOut", Play.At("fade").GetComponent<Animator>().lastTrigger);
		AssertEndingRecorded(play, 0);
	}

	[Fact]
	public void StatZeroAtTheTopIsGameOver()
	{
		using Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, new[] { 36, 12, 12, 12 }, 15);
		// Stat 0 at 36 sits in the top band, per the stat-level test. The next tap switches the
		// music to bgms_9 and records ending 5.
		play.Continue(9);
		Assert.True(Play.Shown("ingame/result"));
		play.Tap("result/next");
		Assert.Equal("bgms_9", GameObject.Find("aud_background").GetComponent<AudioSource>().clip.name);
		AssertEndingRecorded(play, 5);
	}
}
