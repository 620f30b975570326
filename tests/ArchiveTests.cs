/*
 * Drives the archive screens through the Play helper. A saved game is either continued into an
 * ending or the archive is opened from the main menu. The assertions read back visibility, texts,
 * sprite names, image alpha and the background music clip. Both tests end on the main intro, whose
 * background sprite suffix matches the recorded recent ending.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArchiveTests
{
	static string Music() { return GameObject.Find("aud_background").GetComponent<AudioSource>().clip.name; }
	static float FrameAlpha() { return Play.At("main/intro/play").GetComponent<Image>().color.a; }

	/// <summary>
	/// This uses the same save as the game-over test in EndingTests, so the result's next button
	/// brings up ending 5's card. Closing the card lands on the endings list, with only ending 5
	/// marked. The endings back button reads "Event Line" because it leads to the eventlines list,
	/// and that list's back button returns to the intro.
	/// </summary>
	[Fact]
	public void ClosingAnEndingCardWalksTheArchiveBackToTheMenu()
	{
		using Play play = Play.Saved(LOAD_TYPE.LOAD_AT_RESULT, new[] { 36, 12, 12, 12 }, 15, events: new[] { 0, 2, 0, 0, 0, 0, 0, 0 });
		play.Continue(9);
		play.Tap("result/next");
		play.Wait(1.6f);
		play.Tap("ending/card5");
		play.Wait(2.1f);
		Assert.False(Play.Shown("ending"));
		Assert.True(Play.Shown("main/archive/endings"));
		Assert.True(Play.Shown("main/archive/endings/ending5/mark"));
		Assert.False(Play.Shown("main/archive/endings/ending1/mark"));
		Assert.Equal("Event Line", Play.TextAt("main/archive/endings/back/Text"));
		Assert.Equal("bgms_0", Music());

		play.Tap("endings/back");
		Assert.True(Play.Shown("main/archive/eventlines"));
		play.Tap("eventlines/back");
		play.Wait(1.6f);
		Assert.True(Play.Shown("main/intro"));
		Assert.Equal("intro_background_5", Play.SpriteAt("main/intro/background"));
		Assert.Equal(120f / 255, FrameAlpha(), 3);
	}

	/// <summary>
	/// Endings 0 and 2 are marked exactly as the saved array says. The eventline value 3 reaches
	/// the game under PlayerPrefs key "AS", the fourth key Play.Saved writes. Replaying ending 2
	/// from its mark blinks the fade and switches to bgms_6, and closing the card brings back
	/// bgms_1.
	/// </summary>
	[Fact]
	public void TheArchiveShowsCollectedEndingsAndEventlines()
	{
		using Play play = Play.Saved(LOAD_TYPE.NEXT_STARTER, new[] { 19, 12, 12, 12 }, recentEnding: 0,
			endings: new[] { true, false, true, false, false, false }, eventlines: new[] { 0, 0, 0, 3, 0, 0, 0, 0 });
		Assert.Equal("intro_background_0", Play.SpriteAt("main/intro/background"));
		Assert.Equal(50f / 255, FrameAlpha(), 3);
		Assert.Equal("bgms_1", Music());

		play.Click("main/intro/archive", 0.2f);
		Assert.True(Play.Shown("main/archive/menu"));
		Assert.Equal("Archive", Play.TextAt("main/archive/title/archive_title"));
		play.Tap("menu/endings");
		Assert.Equal("pc_main_ending", Play.TextAt("main/archive/title/archive_title"));
		Assert.Equal(new[] { true, false, true, false, false, false },
			new[] { 0, 1, 2, 3, 4, 5 }.Select(i => Play.Shown("main/archive/endings/ending" + i + "/mark")).ToArray());
		play.Tap("endings/back");
		play.Tap("menu/eventlines");
		Assert.Equal("Event Line", Play.TextAt("main/archive/title/archive_title"));
		// Eventline 3 is the second row of group 1: three of its five marks checked.
		Assert.Equal(new[] { "eventline_checks_6", "eventline_checks_6", "eventline_checks_6", "eventline_checks_7", "eventline_checks_7" },
			new[] { 0, 1, 2, 3, 4 }.Select(j => Play.SpriteAt("main/archive/eventlines/group1/row1/" + j)).ToArray());
		play.Tap("eventlines/back");
		play.Tap("menu/back");
		Assert.True(Play.Shown("main/intro"));

		play.Tap("main/intro/archive");
		play.Tap("menu/endings");
		play.Tap("ending2/mark");
		play.Wait(0.5f);
		Assert.True(Play.Shown("ending/card2"));
		Assert.Equal("blink", Play.At("fade").GetComponent<Animator>().lastTrigger);
		Assert.Equal("bgms_6", Music());
		play.Tap("ending/card2");
		play.Wait(2.1f);
		Assert.False(Play.Shown("ending"));
		Assert.True(Play.Shown("main/archive/endings"));
		Assert.Equal("bgms_1", Music());
	}
}
