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
		for (int c = 0; c < 4; c++)
		{
			play.Wait(1);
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
			play.Tap("selectAnswer/answer1");
			Assert.Equal((49800101 + c * 10000).ToString(), Script());
			while (Script() != (60000000 + c).ToString()) play.Tap("script/Text");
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
		Assert.False(Play.Shown("message"));
		Assert.Equal(LOAD_TYPE.NEXT_STARTER, DataManager.Instance.LoadType);
		Assert.Equal(1, PlayerPrefs.GetInt("load type"));
	}
}
