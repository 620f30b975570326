/*
 * Holds one week's working state: stat changes, dream time, merged and already-talked flags per
 * character, and an emotion counter. The constructor copies these from DataManager's flow data;
 * DecideWeekCode picks and saves the week's code, addStatMod accumulates changes during play, and
 * SaveAtResult writes them back and merges characters whose stat reached its maximum.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 현재 Week 에 대한 stat_mod, dreamtime 등을 저장하기 위한 class
/// </summary>
internal class WeekData{
	public int dreamtime;
	private int[] stats_mod;
	private int week_code;
	private bool[] merged;
	private int stat_emotion;
	private bool[] already_talked;
	private List<int> goodbye_stat_list;

	public WeekData(){
		dreamtime = DataManager.Instance.Flow.dreamTime;

		this.stats_mod = new int[4];
		merged = new bool[4];
		already_talked = new bool[4];
		for(int i = 0; i < merged.Length; i++){
			merged[i] = DataManager.Instance.Flow.merged[i];
			// Character 0 always starts un-talked; the others count as talked once merged.
			already_talked[i] = (i == 0) ? false : merged[i];
		}
		this.week_code = DataManager.Instance.Flow.daycode;
		stat_emotion = 0;
		goodbye_stat_list = new List<int>();
	}

	public bool[] AlreadyTalked{ get{ return already_talked; } }
	public void setAlreadyTalked(int index){ already_talked[index] = true; }
	public bool AllAlreadyTalked{
		get{
			bool result = true;
			for(int i = 0; i < already_talked.Length; i++){
				result &= already_talked[i];
			}
			
			return result;
		}
	}
	public int WeekNum{ get{ return DataManager.Instance.Flow.weekNum; } }
	public int WeekCode{ get{ return week_code; } }

	public void addStatMod(int code){ // code := ab0cd where a: type, b: 0 ~ 3 for character, cd for talk num
		int type = WhoAmILib.getType(code);
		int[] mod;
		if(type == 1){ // Week type Conversation
			mod = StatModManager.Instance.getStatMod_Week(code);
		}else{
			mod = StatModManager.Instance.getStatMod_Conversation(code);
		}
		
		if(mod == null){
			return;
		}
		for(int i = 0; i < this.stats_mod.Length; i++){
			this.stats_mod[i] += mod[i];
		}
		// A fifth entry, when present, feeds the emotion counter that overEmotion compares with
		// E_MAX.
		if(mod.Length > 4) stat_emotion += mod[4];
	}
	private string atos<T>(T[] arr){
		string result = string.Empty;
		for(int i = 0; i < arr.Length; i++){
			result += " " + arr[i].ToString();
		}
		return result;
	}
	public void addStatMod(int index, int value){ stats_mod[index] += value; }
	public int[] StatsMod{ get{ return stats_mod; } }
	public bool overEmotion(int cidx){
		return (ConstData.E_MAX[cidx] <= stat_emotion);
	}

	public void resetStatEmotion(){ stat_emotion = 0; }

	public bool[] Merged{ get{ return merged; } }
	public List<int> GoodbyeStatList{ get{ return goodbye_stat_list; } }

	/// <summary>
	/// Order: tutorial, then a saved week code, then code 99 when characters 1 to 3 are merged,
	/// then a weighted random pick; the first two return early and skip the save below.
	/// </summary>
	public void DecideWeekCode(bool ifTutorial){
		if(ifTutorial){
			week_code = 98;
			return;
		}else if(DataManager.Instance.CurWeekCode != -1){
			// loaded from save
			week_code = DataManager.Instance.CurWeekCode;
			return;
		}else{
			if(merged[1] && merged[2] && merged[3]){
				week_code = 99; // True ending conversation occurred
			}else{
				List<int> candidates_zero = new List<int>();
				List<int> candidates_low = new List<int>();
				List<int> candidates_high = new List<int>();

				int[] event_flags = DataManager.Instance.Flow.eventOccurred;
				int[] raw = DataManager.Instance.Flow.stats;
				int[] stat_levels = ConstData.getStatLevel(raw);
				// Stat 0's level is inverted, so a high stat 0 is treated like a low stat
				// elsewhere.
				stat_levels[0] = 3 - stat_levels[0];
				for(int i = 0; i < stat_levels.Length; i++){
					if(merged[i]) continue;
					if(raw[i] == 0){
						if(i == 0) candidates_zero.Add(i * 2);
						else candidates_zero.Add(i * 2 + 1);
					}
					
					switch(stat_levels[i]){
						case 0:
							candidates_low.Add(i * 2 + 1);
							if(i != 0) candidates_low.Add(i * 2 + 1);
							break;

						case 1:
							candidates_high.Add(i * 2 + 1);
							if(i != 0) candidates_high.Add(i * 2 + 1);
							break;

						case 2:
							candidates_high.Add(i * 2);
							candidates_high.Add(i * 2);
							break;
							
						case 3:							
							candidates_low.Add(i * 2);
							candidates_low.Add(i * 2);
							break;
					}
				}

				// Zero stats take priority, then low candidates, then high ones; all four merged
				// can't reach here because the merged check above catches that case.
				List<int> candidates = (candidates_zero.Count > 0) ? candidates_zero : (candidates_low.Count > 0)? candidates_low : candidates_high;
				int rand_index = candidates[Random.Range(0, candidates.Count)];
				week_code = rand_index * 5 + event_flags[rand_index];
				if(week_code % 10 == 4){
					merged[week_code / 10] = true;
					if(week_code != 4) already_talked[week_code / 10] = true;
				}
				DataManager.Instance.Flow.eventOccurred[rand_index] ++;
				DataManager.Instance.updateEventline(DataManager.Instance.Flow.eventOccurred);
			}
		}
		// Only the code 99 and random paths reach here; they record the code, advance weekNum and
		// save.
		DataManager.Instance.LoadType = LOAD_TYPE.LOAD_AT_MONOLOGUE;
		DataManager.Instance.CurWeekCode = week_code;
		DataManager.Instance.Flow.weekNum ++;
		DataManager.Instance.Save();
	}

	public void SaveAtResult(bool ifTutorial){
		if(ifTutorial){
			DataManager.Instance.LoadType = LOAD_TYPE.NEXT_STARTER;
		}else{
			DataManager.Instance.LoadType = LOAD_TYPE.LOAD_AT_RESULT;
			DataManager.Instance.Flow.dreamTime = this.dreamtime;
			DataManager.Instance.updateStat(this.stats_mod, this.week_code);
			int[] stats_now = DataManager.Instance.Flow.stats;
			// Starting at 1 means character 0 is never merged here; any other stat at or above
			// STATS_MAX is merged and queued in goodbye_stat_list once.
			for(int i = 1; i < stats_now.Length; i++){
				if(stats_now[i] >= ConstData.STATS_MAX[i] && !merged[i]){
					goodbye_stat_list.Add(i);
					merged[i] = true;
				}
			}
			DataManager.Instance.Flow.merged = this.merged;
			DataManager.Instance.Save();
		}
	}
}
