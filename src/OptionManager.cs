/*
 * Drives an options panel: opening and closing it and its language and credit panels, plus a
 * text-animation toggle held in the static textAnimation flag and persisted through PlayerPrefs.
 * Each open or close first plays sound effect 0 through SoundManager.current. Awake restores the
 * saved toggle. Every toggle change recolors the two indicator images and writes the setting back
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour {

	public GameObject option;
	public GameObject button_main;
	public GameObject button_play;
	public GameObject language;
	public GameObject credit;

	public static bool textAnimation = true;

	private bool hideLanguage = false;

	public Image[] button_textAnimation = new Image[2];

	void Awake () {
		// A stored 0 means animation on and any other value means off. With no key, the static
		// default true stays and the images keep their scene colors.
		if (PlayerPrefs.HasKey ("TextAnimation")) {
			if (PlayerPrefs.GetInt ("TextAnimation") == 0) {
				ChangeTextAnimation (true);
			} else {
				ChangeTextAnimation (false);
			}
		}
	}

	public void HideLanguage()
	{
		this.hideLanguage = true;
	}	

	public void OpenOption(bool main)
	{
		SoundManager.current.PlayEffect (0);
		option.SetActive (true);

		// Once HideLanguage has been called, this branch only turns the play button on and leaves
		// button_main as it is, whatever main says.
		if (hideLanguage)
		{
			button_play.SetActive (true);
		}
		else if (main)
		{
			button_main.SetActive (true);
			button_play.SetActive (false);
		} 
		else
		{
			button_main.SetActive (false);
			button_play.SetActive(true);
		}
	}

	public void CloseOption()
    {
		SoundManager.current.PlayEffect (0);
		option.SetActive (false);
	}

	public void CloseLanguage()
	{
		SoundManager.current.PlayEffect (0);
		language.SetActive (false);
	}

	public void CloseCredit()
	{
		SoundManager.current.PlayEffect (0);
		credit.SetActive (false);
	}

	public void ChangeTextAnimation(bool onAnimation)
	{
		if(onAnimation)
		{
			textAnimation = true;
			// The chosen option's image gets full alpha and the other gets 0.2745 (about 70/255),
			// so index 0 is the on indicator and index 1 the off one.
			button_textAnimation[0].color = new Color(0f, 0f, 0f, 255f/255f);
			button_textAnimation[1].color = new Color(0f, 0f, 0f, 0.2745f);
		}
		else
		{
			textAnimation = false;
			button_textAnimation[0].color = new Color(0f, 0f, 0f, 0.2745f);
			button_textAnimation[1].color = new Color(0f, 0f, 0f, 255f/255f);
		}

		SaveTextAnimation ();
	}

	private void SaveTextAnimation()
	{
		// The encoding is inverted: 0 is saved for on and 1 for off, matching what Awake reads
		// back.
		int animationOn = 0;
		if (textAnimation) {
			animationOn = 0;
						
		} else {
			animationOn = 1;		
						
		}
		PlayerPrefs.SetInt ("TextAnimation", animationOn);
		PlayerPrefs.Save ();
	}

}
