using UnityEngine;

/// <summary>
/// Input data where the stat is greater than 0.
/// Returns the rank of the stats.
/// Stat ranking goes from 0 to 3 in ascending order.
/// </summary>
internal class ConstData{
	public static readonly int[] STATS_MAX = { 36, 24, 24, 24 };
	public static readonly int[] E_MAX = {100, 3, 2, 3}; // 감정에 대한 1회 스탯 최대 증감 수치
	public static readonly int[] maxTime = {9, 7, 8, 7, 4, 7, 7, 7, 7, 0, 11, 10, 10, 10, 3, 9,
		9, 10, 9, 0, 9, 10, 12, 10, 3, 10, 9, 9, 9, 0, 10, 9, 10, 10, 3, 9, 10, 10, 9, 0};

	/// <summary>
	/// 현재 스탯으로 스탯 랭크를 반환. return := index = (index-1) / (STATS_MAX[index] / 4) and check Max as 3.
	/// </summary>
	/// <param name="stats"> 0<= pc, back, cook, neck no less than. </param>
	/// <returns> int[0 ~ 3] each index in result.</returns>
	public static int[] getStatLevel(int[] stats){
		// Always four entries; a stats array longer than four would overrun it.
		int[] result = new int[4];

		for(int i = 0; i < stats.Length; i++){
			// Integer division maps a stat into four bands; STATS_MAX 24 gives width 6, so stat 7
			// gives (7-1)/6 = 1, and stat 0 clamps from -1 up to rank 0.
			result[i] = Mathf.Clamp((stats[i]-1) / (STATS_MAX[i] / 4), 0, 3);
		}

		return result;
	}

	public static int getDreamtimeDiff(int week, int cur_dreamtime){
		int diff = 0;
		if(week == 98){
			diff = 5; // weekcode 98
		}else if(week == 99){
			diff = 4; // weekcode 99
		}else if(cur_dreamtime > 7){
			// Unity's int Random.Range excludes the upper bound, so this is always 1, and the
			// Range(0, 1) below always adds 0.
			diff = Random.Range(1, 2);
		}else{
			int max = maxTime[week];
			if(max < 5){
				diff = max + Random.Range(0, 1);
			}else if(max < 10){
				// maxTime 9 gives 8, 7 or 6, since the upper bound 4 is excluded.
				diff = max - Random.Range(1, 4);
			}else{
				diff = max - Random.Range(2, 5);
			}

			// Clamping happens only on this branch, so weeks 98 and 99 keep 5 and 4.
			if(cur_dreamtime > 3){
				diff = Mathf.Clamp(diff, 1, 6);
			}
		}
		return diff;
	}
}
