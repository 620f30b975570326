/*
 * Looks up per-code stat modifiers from two CSV text assets, one for weeks and one for
 * conversations. The singleton accessor finds or creates the Manager object and parses both assets
 * into dictionaries the first time it resolves an instance. A lookup returns one integer per key
 * column. Conversation codes are first rewritten with WhoAmILib into the answer-level stat code
 * that the table is keyed by.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatModManager : MonoBehaviour
{
	private static StatModManager instance = null;
	public static StatModManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject manager = GameObject.Find("Manager");
				if (manager == null)
				{
					manager = new GameObject("Manager"); // Create
				}
				StatModManager this_instance = manager.GetComponent<StatModManager>();
				if (this_instance != null) { instance = this_instance; }
				else
				{                
					instance = manager.AddComponent<StatModManager>();
				}
				// Parsing happens only here, so the dictionaries are built once per resolved
				// instance; a missing asset just logs and leaves its dictionary null.
				instance.Initialize();
			}
			return instance;
		}
	}

	[SerializeField]
	private TextAsset stat_mod_source_week;

	[SerializeField]
	private TextAsset stat_mod_source_conversation;

	private Dictionary<string, Dictionary<string, string> > stat_mod_week;
	private Dictionary<string, Dictionary<string, string> > stat_mod_conversation;

	private string[] keys_week = new string[]{ "s", "a", "g", "c" };
	private string[] keys_conversation = new string[]{ "s", "a", "g", "c", "e"};

	void Initialize()
	{
		if (stat_mod_week == null)
		{
			if (stat_mod_source_week != null)
			{
			
				stat_mod_week = CSVReader.Generate_Localized_Dictionary(stat_mod_source_week);
			
			}
			else
			{
				Debug.Log("No stat_mod_source_week specified", this.gameObject);
			}
		}

		if (stat_mod_conversation == null)
		{
			if (stat_mod_source_conversation != null)
			{
			
				stat_mod_conversation = CSVReader.Generate_Localized_Dictionary(stat_mod_source_conversation);
			
			}
			else
			{
				Debug.Log("No stat_mod_source_conversation specified", this.gameObject);
			}
		}
	}

    /// get mod of key
    private int[] getStatMod(Dictionary<string, Dictionary<string, string>> source, int code, string[] keys)
    {
        // The source is indexed by column key, then by the code as a string. A missing column or
        // missing code makes the whole result null, and an empty cell yields 0.
        int[] res_list = new int[keys.Length];
        for(int i=0; i<keys.Length; i++)     // s, a, g, c
        {
            if (!source.ContainsKey(keys[i])) { return null; }         // except error
            
            if(source[keys[i]].ContainsKey(code.ToString()))
            {
                string val = source[keys[i]][code.ToString()];

                if (val == string.Empty) { res_list[i] = 0;}
                else
                {
                    int res = Int32.Parse(val);
                    // Columns at positions 0 and 4 keep their value; the others are capped at 1,
                    // so "5" becomes 1 while "-3" stays -3.
                    res_list[i] = ((i == 0 || i == 4)? res : Mathf.Clamp(res, int.MinValue, 1));
                }
            }
            else { return null; }               // except error
        }
        return res_list;
    }

    public int[] getStatMod_Week(int code) { return getStatMod(stat_mod_week, code, keys_week); }

    public int[] getStatMod_Conversation(int code) { return getStatMod(stat_mod_conversation, fix_code_conv(code), keys_conversation); }


	private int fix_code_conv(int conv_code)
	{
		// Short codes are scaled up by two digits: 401234 becomes 40123400.
		if(conv_code < 1000000) { conv_code *= 100; }
		// Only codes whose leading digit is 3 or 4, as built by toQuestion or toAnswer, are
		// accepted; anything else throws.
		if(WhoAmILib.getType(conv_code) != 3 && WhoAmILib.getType(conv_code) != 4) { throw new UnityException("FIX CONV CODE ERROR: PUTTING WEEK CODE: " + conv_code); }
		int w = WhoAmILib.getWeek(conv_code);
		int c = WhoAmILib.getCIdx(conv_code);
		int q = WhoAmILib.getQIdx(conv_code);
		int a = WhoAmILib.getAIdx(conv_code);

		// Rebuilds the code as an answer and drops the last two digits. For example, question
		// 30123000 gives w1 c2 q3 a0, then toAnswer gives 40123000 and the stat code is 401230.
		int fixed_code = WhoAmILib.toAnswer(w, c, q, a);
		return WhoAmILib.getStatCode(fixed_code);
	}
}
