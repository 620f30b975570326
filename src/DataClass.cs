/*
 * Plain serializable records for game progress, reached endings and two volume levels. DataManager
 * stores them as JSON, and each Synchronize overwrites fields in place.
 */
using UnityEngine;

[System.Serializable]
public class FlowData
{
	public int weekNum;
	public int daycode;
	public int dreamTime;
	public bool[] merged = new bool[4];
	public int[] eventOccurred = new int[8];
	public int[] stats = new int[4];
	public FlowData() { }
	/// <summary>
	/// The arrays are kept by reference, so later writes to the caller's arrays also change this
	/// record.
	/// </summary>
	public void Synchronize(bool[] f_merged, int[] f_eventOccurred, int[] f_stats, int f_weekNum, int f_daycode, int f_dreamTime)
	{
		merged = f_merged;
		eventOccurred = f_eventOccurred;
		stats = f_stats;
		weekNum = f_weekNum;
		daycode = f_daycode;
		dreamTime = f_dreamTime;
	}
}

[System.Serializable]
public class ArchiveData
{
	public int recentEnding;
	public bool[] endingOccurred = new bool[6];
	public ArchiveData() { }

	/// <summary>
	/// endingNum must be 0 to 5, or the array index throws.
	/// </summary>
	public void Synchronize(int endingNum)
	{
		endingOccurred[endingNum] = true;
		recentEnding = endingNum;
	}
}

[System.Serializable]
public class SoundData
{
	public float vol_b;
	public float vol_e;
	public SoundData() { }
	public void Synchronize(float b, float e)
	{
		vol_b = b;
		vol_e = e;
	}
}
