/*
 * Checks the main menu on a fresh save: the intro sprites carry suffix 5 with the en/kr logo, and
 * bgms_0 is playing. The play button then leads to a screen without a continue button.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void AFreshSaveStartsAtTheMainMenu()
	{
		using var play = new Play();
		Assert.Equal("intro_background_5", Play.SpriteAt("main/intro/background"));
		Assert.Equal("intro_option_button_5", Play.SpriteAt("main/intro/option"));
		Assert.Equal("intro_exit_button_5", Play.SpriteAt("main/intro/exit"));
		Assert.Equal("intro_button_frame_5", Play.SpriteAt("main/intro/play/frame"));
		Assert.Equal("intro_logo_en_kr_5", Play.SpriteAt("main/intro/logo"));
		Assert.False(Play.Shown("main/intro/logo_cn"));
		AudioSource music = GameObject.Find("aud_background").GetComponent<AudioSource>();
		Assert.Equal("bgms_0", music.clip.name);
		Assert.True(music.isPlaying);

		// MainScene.Click returns null when a click is taken and a reason string when it is
		// refused, as the last two asserts read.
		play.Click("main/intro/play");
		Assert.True(Play.Shown("main/toPlay"));
		Assert.False(Play.Shown("main/intro"));
		Assert.False(Play.Shown("main/toPlay/buttons/continue"));
		// A hidden button and a click during a transition are refused.
		Assert.Equal("main/toPlay/buttons/continue is hidden", MainScene.Click("main/toPlay/buttons/continue"));
		Assert.Equal("input is blocked", MainScene.Click("newGame"));
	}
}
