/*
 * Checks the week-decision and stat-modifier rules without the UI. Decide builds fresh saved data,
 * sets the stats and any event or merge flags, then runs DecideWeekCode. The tests read both the
 * returned week and the DataManager.Instance state that the decision updates. StatMods builds a
 * StatModManager from inline CSV text.
 */
using UnityEngine;
using Xunit;

public class WeekRulesTests
{
	static WeekData Decide(int[] stats, int[] events = null, bool[] merged = null)
	{
		// A new GUID folder for each call gives every decision its own saved-data location.
		DataManager data = Play.FreshData(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N")));
		data.LoadType = LOAD_TYPE.NEXT_STARTER;
		data.Flow.stats = stats;
		if (events != null) data.Flow.eventOccurred = events;
		if (merged != null) data.Flow.merged = merged;
		var week = new WeekData();
		week.DecideWeekCode(false);
		return week;
	}

	[Fact]
	public void AStatAtZeroComesFirstThenLowThenHigh()
	{
		WeekData zero = Decide(new[] { 19, 12, 0, 3 }, new[] { 0, 0, 0, 0, 0, 2, 0, 0 });
		Assert.Equal(27, zero.WeekCode);
		// With stat 2 at zero, the code is 27, and event slot 5 advances from 2 to 3 in both the
		// flow and Eventline.
		Assert.Equal(3, DataManager.Instance.Flow.eventOccurred[5]);
		Assert.Equal(3, DataManager.Instance.Eventline[5]);
		Assert.Equal((1, 27, LOAD_TYPE.LOAD_AT_MONOLOGUE), (DataManager.Instance.Flow.weekNum, DataManager.Instance.CurWeekCode, DataManager.Instance.LoadType));
		Assert.Equal(0, Decide(new[] { 0, 12, 12, 12 }).WeekCode);
		Assert.Equal(36, Decide(new[] { 19, 12, 12, 3 }, new[] { 0, 0, 0, 0, 0, 0, 0, 1 }).WeekCode);
		Assert.Equal(99, Decide(new[] { 19, 24, 24, 24 }, merged: new[] { false, true, true, true }).WeekCode);
	}

	[Fact]
	public void ACodeEndingIn4MergesThatCharacter()
	{
		WeekData week = Decide(new[] { 19, 24, 12, 12 }, new[] { 0, 0, 4, 0, 0, 0, 0, 0 });
		Assert.Equal(14, week.WeekCode);
		Assert.True(week.Merged[1]);
		Assert.True(week.AlreadyTalked[1]);
	}

	static StatModManager StatMods(string week, string conversation)
	{
		Engine.DestroyAll();
		var mods = new GameObject("Manager").AddComponent<StatModManager>();
		// The CSV sources are non-public fields, so reflection injects them; the helper returns
		// StatModManager.Instance rather than the local component.
		typeof(StatModManager).GetField("stat_mod_source_week", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(mods, new TextAsset(week));
		typeof(StatModManager).GetField("stat_mod_source_conversation", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(mods, new TextAsset(conversation));
		return StatModManager.Instance;
	}

	[Fact]
	public void StatModsReadEmptyCellsAsZeroAndClampCharacterGains()
	{
		StatModManager mods = StatMods("Key,s,a,g,c\n10500000,3,,-4,2\n", "Key,s,a,g,c,e\r\n415100,\"3\",2,,-3,4\r\n\r\n");
		// In the week row, the empty cell reads as 0 and the final 2 comes back as 1.
		Assert.Equal(new[] { 3, 0, -4, 1 }, mods.getStatMod_Week(10500000));
		// In the conversation table, the quoted "3" parses, the 2 in column a becomes 1, and the
		// CRLF endings and trailing blank line are accepted; 41510001 finds the row keyed 415100.
		Assert.Equal(new[] { 3, 1, 0, -3, 4 }, mods.getStatMod_Conversation(41510001));
		Assert.Equal(new[] { 3, 1, 0, -3, 4 }, mods.getStatMod_Conversation(415100));
		// An absent week key gives null, while an absent conversation key throws.
		Assert.Null(mods.getStatMod_Week(10600000));
		Assert.Throws<UnityException>(() => mods.getStatMod_Conversation(11500000));
	}
}
