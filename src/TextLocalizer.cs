/*
 * Keeps a Unity Text in the current language by looking up its key through LanguageManager2. Every
 * enabled instance registers in a static list, so updateAll can refresh them together and replay
 * any JuicedText on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
 
using UnityEngine.UI;
 
public class TextLocalizer : MonoBehaviour {
    [SerializeField]
    private string key;
    public string Key { set { key = value; } }

    private Text UI_text;
 
    void OnEnable () {
		if (UI_text == null) { UI_text = GetComponent<Text>(); }
        enabled_UI_list.Add(this);
        updateSingle();
    }
 
    void OnDisable()
    {
        enabled_UI_list.Remove(this);
    }

    public void updateSingle()
    {
		// An empty key leaves the text as authored.
		if (key == string.Empty){ return; }
		
		if (UI_text == null) { UI_text = GetComponent<Text>(); }
        UI_text.text = WhoAmILib.filterFaceCode(LanguageManager2.Instance.getText<string>(key));
        // Both text and font are set, with the font chosen by DataManager's current language.
        UI_text.font = LanguageManager2.Instance.getFont(DataManager.Instance.Language);
	}

    private static List<TextLocalizer> enabled_UI_list = new List<TextLocalizer>();
    public static void updateAll()
    {
        foreach (TextLocalizer temp in enabled_UI_list)
        {
            temp.updateSingle();

            JuicedText jt = temp.GetComponent<JuicedText>();
            if(jt != null)
            {
                jt.Play(true);
            }
        }
    }
}
