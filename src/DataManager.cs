/*
 * Singleton component that owns all saved state: three JSON files under the persistent data path
 * (flow, archive, sound) and PlayerPrefs keys for language, text animation, event lines, current
 * week code and load type. The first read of Instance finds or creates it on the "Manager" object,
 * can wipe flow data, and then runs Load. Load fills defaults for anything missing and, if
 * anything was missing, writes them back with Save(false). Callers change Flow, Archive, Sound and
 * the other properties, then call Save to persist them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DataManager : MonoBehaviour
{
	private static DataManager instance = null;

	public static DataManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject manager = GameObject.Find("Manager");
				if (manager == null)
				{
					manager = new GameObject("Manager");
				}
				DataManager dataManager = manager.GetComponent<DataManager>();
				if (dataManager != null)
				{
					instance = dataManager;
				}
				else
				{
					instance = manager.AddComponent<DataManager>();
				}
				
				// removeGameData and load_code are serialized fields, so inspector values apply
				// only to a component already placed on Manager; a component added here keeps the
				// defaults.
				if (instance.removeGameData)
				{
					instance.RemoveGameData();
				}
				instance.Load();
				
				// A load_code other than -1 overrides what Load chose; for example, 2 forces
				// LOAD_AT_RESULT.
				if (instance.load_code != -1)
				{
					instance.loadtype = instance.toLoadType(instance.load_code);
				}
			}
			return instance;
		}
	}

	private FlowData flow_data = new FlowData();
	public FlowData Flow { get { return flow_data; } }

	private ArchiveData archive_data = new ArchiveData();
	public ArchiveData Archive { get { return archive_data; } }

	private SoundData sound_data = new SoundData();
	public SoundData Sound { get { return sound_data; } }

	private GAME_LANGUAGE language;
	public GAME_LANGUAGE Language { get { return language; } set { language = value; } }

	private bool text_animation;
	public bool TextAnimation { get { return text_animation; } set { text_animation = value; } }

	/// <summary>
	/// Highest value reached on each event line, saved under the eventline_key entry at the same
	/// index.
	/// </summary>
	int[] archive_eventline = new int[8];

	string[] eventline_key = new string[] { "DH", "DS", "AH", "AS", "GH", "GS", "CH", "CS" };

	/// <summary>
	/// Returns a copy, so changing the result does not touch the stored values.
	/// </summary>
	public int[] Eventline
	{
		get
		{
			int[] result = new int[archive_eventline.Length];
			for (int i = 0; i < archive_eventline.Length; i++)
			{
				result[i] = archive_eventline[i];
			}
			return result;
		}
	}

	/// <summary>
	/// Keeps the element-wise maximum, for example stored 3 and new 2 stays 3. new_eventline needs
	/// at least eight entries.
	/// </summary>
	public void updateEventline(int[] new_eventline)
	{
		for (int i = 0; i < archive_eventline.Length; i++)
		{
			archive_eventline[i] = archive_eventline[i] < new_eventline[i] ? new_eventline[i] : archive_eventline[i];
		}
	}

	/// <summary>
	/// Adds each modifier and clamps the stat to 0..STATS_MAX[i]. The tens digit of weekcode picks
	/// a stat, and a ones digit of 3 lowers that stat's cap by one, except for stat 0. For example,
	/// weekcode 23 caps stat 2 at STATS_MAX[2] - 1.
	/// </summary>
	public void updateStat(int[] stats_mod, int weekcode)
	{
		for (int i = 0; i < stats_mod.Length; i++)
		{
			int stat_max = ConstData.STATS_MAX[i];
			if (weekcode / 10 == i && weekcode % 10 == 3 && i != 0)
			{
				stat_max--;
			}
			flow_data.stats[i] += stats_mod[i];
			flow_data.stats[i] = Mathf.Clamp(flow_data.stats[i], 0, stat_max);
		}
	}

	string[] file_name = new string[] { "FlowData.dat" , "ArchiveData.Dat", "SoundData.dat" };

	string[] languages = new string[] { "Korean", "English", "ChineseSimplified", "ChineseTraditional" };

	private int cur_week_code;

	/// <summary>
	/// Deletes the flow file and resets the in-memory starting values (stats 19, 12, 12, 12;
	/// daycode -1). Nothing is written back here.
	/// </summary>
	public void removeFlowData()
	{
		string path = Application.persistentDataPath + "/" + file_name[0];
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		flow_data = new FlowData();
		flow_data.Synchronize(new bool[4], new int[8], new int[] { 19, 12, 12, 12 }, 0, -1, 0);
		cur_week_code = -1;
	}

	LOAD_TYPE loadtype;

	/// <summary>
	/// Once the value is FIRST_STARTER, the setter accepts only NEXT_STARTER and ignores anything
	/// else. From any other state it accepts every value.
	/// </summary>
	public LOAD_TYPE LoadType
	{
		get { return loadtype; }
		set
		{
			if (loadtype == LOAD_TYPE.FIRST_STARTER)
			{
				if (value == LOAD_TYPE.NEXT_STARTER)
				{
					loadtype = value;
				}
			}
			else
			{
				loadtype = value;
			}
		}
	}

	public int CurWeekCode { get { return cur_week_code; } set { cur_week_code = value; } }

	/// <summary>
	/// Runs before Load in the Instance getter, so Load finds no flow file and falls back to
	/// defaults.
	/// </summary>
	private void RemoveGameData()
	{
		removeFlowData();
		PlayerPrefs.DeleteKey("cur week code");
		PlayerPrefs.Save();
	}

	#region save&load
	[SerializeField]
	private bool removeGameData = false;
	[SerializeField]
	int load_code = -1;

	/// <summary>
	/// These integer codes are what PlayerPrefs holds under "load type"; any other code throws.
	/// </summary>
	private LOAD_TYPE toLoadType(int code)
	{
		switch (code)
		{
			case 0:
				return LOAD_TYPE.FIRST_STARTER;
			case 1:
				return LOAD_TYPE.NEXT_STARTER;
			case 2:
				return LOAD_TYPE.LOAD_AT_RESULT;
			case 3:
				return LOAD_TYPE.LOAD_AT_MONOLOGUE;
		}
		throw new UnityException("invalid load type code");
	}

	private int fromLoadType(LOAD_TYPE type)
	{
		switch(type)
		{
			case LOAD_TYPE.FIRST_STARTER:
				return 0;
			case LOAD_TYPE.NEXT_STARTER:
				return 1;
			case LOAD_TYPE.LOAD_AT_RESULT:
				return 2;
			case LOAD_TYPE.LOAD_AT_MONOLOGUE:
				return 3;
		}
		throw new UnityException("invalid load type");
	}

	/// <summary>
	/// save_flow false leaves the flow file on disk untouched.
	/// </summary>
	public void Save(bool save_flow = true)
	{
		if (save_flow)
		{
			SaveFile<FlowData>(flow_data, file_name[0]);
		}
		SaveFile<ArchiveData>(archive_data, file_name[1]);
		SaveFile<SoundData>(sound_data, file_name[2]);

		switch(language)
		{
			case GAME_LANGUAGE.KOREAN:
				PlayerPrefs.SetString("Language", languages[0]);
				break;
			case GAME_LANGUAGE.ENGLISH:
				PlayerPrefs.SetString("Language", languages[1]);
				break;
			case GAME_LANGUAGE.CHINESE_CN:
				PlayerPrefs.SetString("Language", languages[2]);
				break;
			case GAME_LANGUAGE.CHINESE_TW:
				PlayerPrefs.SetString("Language", languages[3]);
				break;
		}

		// Stored inverted: 0 means enabled and 1 means disabled, and Load reads 0 back as true.
		if (text_animation)
		{
			PlayerPrefs.SetInt("TextAnimation", 0);
		}
		else
		{
			PlayerPrefs.SetInt("TextAnimation", 1);
		}

		for(int i = 0; i < archive_eventline.Length; i++)
		{
			PlayerPrefs.SetInt(eventline_key[i], archive_eventline[i]);
		}

		PlayerPrefs.SetInt("cur week code", cur_week_code);
		PlayerPrefs.SetInt("load type", fromLoadType(loadtype));

		PlayerPrefs.Save();
	}

	private void SaveFile<T>(T data, string name)
	{
		string path = Application.persistentDataPath + "/" + name;
		File.WriteAllText(path, JsonUtility.ToJson(data));
	}

	/// <summary>
	/// Order matters for loadtype. A missing flow file sets NEXT_STARTER, but a missing archive
	/// file afterwards overrides that with FIRST_STARTER, so a fresh install starts as
	/// FIRST_STARTER. When the flow file exists, the stored code is used, or LOAD_AT_RESULT if
	/// there is none.
	/// </summary>
	private void Load()
	{
		bool error_flag = false;

		if (!LoadFile<FlowData>(ref this.flow_data, file_name[0]))
		{
			this.flow_data = new FlowData();
			this.flow_data.Synchronize(new bool[4], new int[8], new int[] { 19, 12, 12, 12 }, 0, -1, 0);
			error_flag = true;
			loadtype = LOAD_TYPE.NEXT_STARTER;
		}
		else
		{
			if (PlayerPrefs.HasKey("load type"))
			{
				loadtype = toLoadType(PlayerPrefs.GetInt("load type"));
			}
			else
			{
				loadtype = LOAD_TYPE.LOAD_AT_RESULT;
			}
		}
		if (!LoadFile<ArchiveData>(ref this.archive_data, file_name[1]))
		{
			this.archive_data = new ArchiveData();
			this.archive_data.endingOccurred = new bool[6];
			this.archive_data.recentEnding = 5;
			error_flag = true;
			loadtype = LOAD_TYPE.FIRST_STARTER;
		}
		if (!LoadFile<SoundData>(ref this.sound_data, file_name[2]))
		{
			this.sound_data = new SoundData();
			sound_data.Synchronize(0.5f, 0.5f);
			error_flag = true;
		}

		if (PlayerPrefs.HasKey("TextAnimation"))
		{
			text_animation = PlayerPrefs.GetInt("TextAnimation") == 0 ? true : false;
		}
		else
		{
			text_animation = true;
			error_flag = true;
		}

		if (PlayerPrefs.HasKey("Language"))
		{
			string lang = PlayerPrefs.GetString("Language", "");
			// Any unrecognised stored string falls back to Korean.
			language = lang == languages[3] ? GAME_LANGUAGE.CHINESE_TW : lang == languages[2] ? GAME_LANGUAGE.CHINESE_CN : lang == languages[1] ? GAME_LANGUAGE.ENGLISH : GAME_LANGUAGE.KOREAN;
		}
		else
		{
			// With no stored choice, the device language decides; anything other than Korean or
			// the two Chinese variants becomes English.
			switch(Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					language = GAME_LANGUAGE.KOREAN;
					break;
				case SystemLanguage.ChineseSimplified:
					language = GAME_LANGUAGE.CHINESE_CN;
					break;
				case SystemLanguage.ChineseTraditional:
					language = GAME_LANGUAGE.CHINESE_TW;
					break;
				default:
					language = GAME_LANGUAGE.ENGLISH;
					break;
			}
			error_flag = true;
		}

		if (PlayerPrefs.HasKey("cur week code"))
		{
			cur_week_code = PlayerPrefs.GetInt("cur week code");
		}
		else
		{
			cur_week_code = -1;
			error_flag = true;
		}

		// Event lines load only if all eight keys exist; if even one is missing, all of them reset
		// to zero.
		bool partial_check = true;
		for(int i = 0; i < eventline_key.Length; i++)
		{
			partial_check = PlayerPrefs.HasKey(eventline_key[i]) && partial_check;
		}

		if (partial_check)
		{
			archive_eventline = new int[8];
			for (int i = 0; i < eventline_key.Length; i++)
			{
				archive_eventline[i] = PlayerPrefs.GetInt(eventline_key[i]);
			}
		}
		else
		{
			archive_eventline = new int[8];
			error_flag = true;
		}

		// Writes the filled defaults back so the next launch finds them. The flow file is not
		// rewritten here.
		if (error_flag)
		{
			Save(false);
		}
	}

	/// <summary>
	/// Returns true only when the file exists and parses to a non-null object; on false, data keeps
	/// its previous value. Malformed JSON that raises ArgumentException counts as a failure, and
	/// other exceptions propagate.
	/// </summary>
	private bool LoadFile<T>(ref T data, string name)
	{
		string path = Application.persistentDataPath + "/" + name;
		if (File.Exists(path))
		{
			try
			{
				T loaded = JsonUtility.FromJson<T>(File.ReadAllText(path));
				if (loaded == null)
				{
					return false;
				}
				data = loaded;
			}
			catch (System.ArgumentException)
			{
				return false;
			}
			return true;
		}
		return false;
	}
	#endregion
}
