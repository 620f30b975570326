/*
 * A singleton options controller that also owns background music and sound effects. Awake locates
 * the option panel's sections, sliders, audio sources and check-box images by child index, and the
 * named lookups throw if the hierarchy does not match. It then loads volumes, the text-animation
 * flag and the language from DataManager and starts a fading BGM. The panel's buttons call the
 * InteractButton methods. Choices live in local fields and sliders until
 * InteractButton_CloseOption copies them into DataManager and saves, except the language, which is
 * written to DataManager as soon as it is picked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionManager2 : MonoBehaviour {

	private static OptionManager2 instance = null;
	public static OptionManager2 Instance
	{
		get
		{
			// Resolves the instance lazily: it finds the "Manager" object, creating it if absent,
			// and takes its OptionManager2 or adds one, so later calls return the cached
			// reference.
			if (instance == null)
			{
				GameObject manager = GameObject.Find("Manager");
				if (manager == null)
				{
					manager = new GameObject("Manager"); // Create
				}
				OptionManager2 this_instance = manager.GetComponent<OptionManager2>();
				if (this_instance != null) { instance = this_instance; }
				else
				{                
					instance = manager.AddComponent<OptionManager2>();
				}
			}
			return instance;
		}
	}


	[SerializeField] private GameObject option;
	public GameObject Option { get { return option; } }


	[SerializeField] private AudioClip[] bgms;
	[SerializeField] private AudioClip[] effects;

	private Slider music_ctrl;
	private Slider effect_ctrl;

	private AudioSource music_aud;
	private AudioSource effect_aud;
	public AudioSource EffectAud { get { return effect_aud; } }

	// option categories -> main, language, credit
	private GameObject main;
	private GameObject language;
	private GameObject credit;

	private GameObject main_buttons;
	private Image[] text_animation;
	private Image[] language_check_box;

	public bool EnableTextAnimation { get { return enable_text_animation; } }
	private bool enable_text_animation;

	private int language_index;

	private TextLocalizer title;

	void Awake()
	{
		main = WhoAmILib.getProperDecendent(option, 1, "option_main");
		language = WhoAmILib.getProperDecendent(option, 2, "option_language");
		credit = WhoAmILib.getProperDecendent(option, 3, "option_credit");
		title = WhoAmILib.getProperDecendentComponent<TextLocalizer>(option, new int[]{4, 2}, "option_title");

		music_ctrl = WhoAmILib.getProperDecendentComponent<Slider>(main, 3, "music_slider");
		effect_ctrl = WhoAmILib.getProperDecendentComponent<Slider>(main, 1, "effect_slider");

		music_aud = WhoAmILib.getProperDecendentComponent<AudioSource>(this.gameObject, 0, "aud_background");
		effect_aud = WhoAmILib.getProperDecendentComponent<AudioSource>(this.gameObject, 1, "aud_effect");

		text_animation = new Image[2];
		text_animation[0] = WhoAmILib.getProperDecendentComponent<Image>(main, new int[]{5, 0}, "on");
		text_animation[1] = WhoAmILib.getProperDecendentComponent<Image>(main, new int[]{5, 1}, "off");

		main_buttons = WhoAmILib.getProperDecendent(main, 6, "Buttons");

		language_check_box = new Image[4];
		for(int i=0; i<language_check_box.Length; i++)
		{
			language_check_box[i] = WhoAmILib.getDecendentComponent<Image>(language, new int[]{0, i});
		}

		/// INITIALIZE
		enable_text_animation = DataManager.Instance.TextAnimation;
		music_aud.volume = DataManager.Instance.Sound.vol_b;
		effect_aud.volume = DataManager.Instance.Sound.vol_e;
		// Maps the stored language to the check-box order 0..3 used by
		// InteractButton_SelectLanguage; an unlisted value leaves language_index at 0.
		switch(DataManager.Instance.Language)
		{
			case GAME_LANGUAGE.KOREAN: { language_index = 0; break; }
			case GAME_LANGUAGE.ENGLISH: { language_index = 1; break; }
			case GAME_LANGUAGE.CHINESE_CN: { language_index = 2; break; }
			case GAME_LANGUAGE.CHINESE_TW: { language_index = 3; break; }
		}
		// The first BGM depends on the archive: a recentEnding of 0 plays MAIN_STEP_1 and any
		// other value plays MID_FINISH, faded in over 0.5 s.
		int bgm_num = (DataManager.Instance.Archive.recentEnding == 0)? (int)BGM.MAIN_STEP_1 : (int)BGM.MID_FINISH;
		PlayBGM(bgm_num, 0.5f);
	}

	//Pc
	public void OpenOption(bool open_at_main)
	{
		option.SetActive(true);
		// Sliders are seeded from the live audio volumes, so a fade still in progress or an
		// unsaved change shows as the starting position.
		music_ctrl.value = music_aud.volume;
		effect_ctrl.value = effect_aud.volume;
		setTextAnimCheckColor();

		// Opening from the main menu shows only button child 3; opening in game shows children 2
		// and 4 instead.
		WhoAmILib.getDecendent(main_buttons, 2).SetActive(!open_at_main);
		WhoAmILib.getDecendent(main_buttons, 3).SetActive(open_at_main);
		WhoAmILib.getDecendent(main_buttons, 4).SetActive(!open_at_main);

		// The panel always opens on the main section.
		InteractButton_SwitchOption(0);
		playEffect((int)EFFECT.YES);
	}

	public void SyncVolume(bool isMusic)
	{
		if(isMusic)
		{
			// This is a live preview only; the value reaches DataManager when the panel is closed.
			music_aud.volume = music_ctrl.value;
		}
		else
		{
			effect_aud.volume = effect_ctrl.value;
		}
	}

	public void InteractButton_SwitchOption(int index)
	{
		InputBlockManager.Instance.Block(0.1f);

		// Index 0 shows main, 1 shows language and 2 shows credit. Any other index hides all
		// three, while the title falls through to the credits key.
		main.SetActive(index == 0);
		language.SetActive(index == 1);
		credit.SetActive(index == 2);

		title.Key = ((index == 0)? "pc_option" : ((index == 1)? "Language" : "pc_main_credits"));
		title.updateSingle();

		// Entering the language section re-applies the current selection so its check boxes and
		// title reflect language_index.
		if(index == 1) { InteractButton_SelectLanguage(language_index); }

		playEffect((int)EFFECT.YES);
	}

	public void InteractButton_TextAnimation(bool enable)
	{
		// Pressing the option that is already active does nothing, not even the sound.
		if(enable != enable_text_animation)
		{
			enable_text_animation = enable;
			setTextAnimCheckColor();
			playEffect((int)EFFECT.YES);
		}
	}

	private void setTextAnimCheckColor()
	{
		// The unselected alpha is 70/255, about 0.2745; with animation enabled, for example, on
		// gets 1.0 and off gets 0.2745.
		float base_alpha = 70/255f;
		float on_alpha = (enable_text_animation)? 1f : base_alpha;
		float off_alpha = (enable_text_animation)? base_alpha : 1f;
		text_animation[0].color = new Color(0f, 0f, 0f, on_alpha);
		text_animation[1].color = new Color(0f, 0f, 0f, off_alpha);
	}

	public void InteractButton_CloseOption(bool gotoMain)
	{
		InputBlockManager.Instance.Block(0.1f);

		// Going to main only stores the slider volumes and raises the GO_TO_MAIN message. The
		// panel stays open and neither the text-animation flag nor Save is touched, unlike the
		// close path.
		if(gotoMain)
		{
			DataManager.Instance.Sound.vol_b = music_ctrl.value;
			DataManager.Instance.Sound.vol_e = effect_ctrl.value;
			MessageController.Instance.EnableMessage(MESSAGE_TYPE.GO_TO_MAIN, true, string.Empty);
		}
		else
		{
			option.SetActive(false);
			// Refreshes every enabled localized text, since the language may have been changed
			// while the panel was open.
			TextLocalizer.updateAll();
			MainManager.Instance.setIntro();
			playEffect((int)EFFECT.YES);

			/// SAVE
			DataManager.Instance.Sound.vol_b = music_ctrl.value;
			DataManager.Instance.Sound.vol_e = effect_ctrl.value;
			DataManager.Instance.TextAnimation = enable_text_animation;
			DataManager.Instance.Save(false);

			// If a conversation is running, the current dialogue code is passed back to
			// conv_runMainText after saving.
			if(IngameManager.Instance.onConversation)
			{
				IngameManager.Instance.conv_runMainText(IngameManager.Instance.CurDialogueCode, false);
			}
		}
	}

	public void InteractButton_SelectLanguage(int index)
	{
		// The sound plays only for a different language, but the boxes, DataManager.Language and
		// the title are updated either way.
		if (index != language_index) { playEffect((int)EFFECT.YES); }

		float base_alpha = 120/255f;
		for(int i=0; i<language_check_box.Length; i++)
		{
			float alpha = (index == i)? 1f : base_alpha;
			language_check_box[i].color = new Color(0f, 0f, 0f, alpha);
		}

		// Indexes 0..2 map to Korean, English and CHINESE_CN; any other index, including 3,
		// becomes CHINESE_TW.
		DataManager.Instance.Language = (index == 0)? GAME_LANGUAGE.KOREAN : ((index == 1)? GAME_LANGUAGE.ENGLISH : ((index == 2)? GAME_LANGUAGE.CHINESE_CN : GAME_LANGUAGE.CHINESE_TW));
		language_index = index;

		title.updateSingle();
		// Refreshes the title and the text at child path {1, 0} of the language section in the
		// newly set language.
		WhoAmILib.getDecendentComponent<TextLocalizer>(language, new int[]{1, 0}).updateSingle();
	}

	public void playEffect(int number)
	{
		// Reassigning the clip and calling Play restarts the single effect source, cutting off any
		// effect still playing.
		effect_aud.clip = effects[number];
		effect_aud.Play();
	}

	public void PlayBGM(int number, float second=0.5f)
	{
		music_aud.clip = bgms[number];
		music_aud.Play();
		// Fades from 0 up to DataManager's saved vol_b, not to the current slider value.
		StartCoroutine(fadeBGM(second, 0, 1));
	}

	public void StopBGM(float second=0.5f)
	{
		StartCoroutine(fadeBGM(second, 1, 0));
	}

	IEnumerator fadeBGM(float time, float from_ratio, float to_ratio)
	{
		// The target is vol_b, read once at the start. The volume is linear in elapsed time: with
		// time 0.5, max 0.8 and a fade from 0 to 1, the volume at 0.25 s is 0.8 × 0.5 = 0.4. The
		// final step snaps to max × to_ratio, and only a fade to 0 stops the source.
		float max = DataManager.Instance.Sound.vol_b;
		float start = Time.time;
		while(Time.time < start + time)
		{
			music_aud.volume = max * (((Time.time - start)/time) * (to_ratio - from_ratio) + from_ratio);
			yield return null;
		}
		music_aud.volume = max * to_ratio;
		if(to_ratio == 0) { music_aud.Stop(); }
		yield break;
	}

	public void changeBGM(int number, float time = 1f)
	{
		// Splits the total time between fade-out and fade-in: changeBGM(n, 1) fades out over 0.5
		// s, waits 0.5 s, then fades the new clip in over 0.5 s.
		StartCoroutine(changeBGM_IE(number, time/2));
	}

	IEnumerator changeBGM_IE(int number, float time)
	{
		StopBGM(time);
		yield return new WaitForSeconds(time);
		PlayBGM(number, time);
		yield break;
	}
}
