/*
 * Drives the title screen: the intro page, the archive with its endings and eventline panels, and
 * the page for starting or continuing play. Awake resolves the panels by child index and expected
 * name through WhoAmILib, and Start paints them from DataManager's archive, eventline and language
 * data. Button handlers switch pages by activating one panel and hiding the rest, each behind a
 * brief input block, and open_archive_at_ingame changes where the archive's buttons lead when it
 * was opened from in-game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour {
	static MainManager instance = null;

	[SerializeField] GameObject main;
	
	GameObject intro;
	GameObject archive;
	GameObject endings;
	GameObject eventlines;
	GameObject toplay;

	[SerializeField] Sprite[] intro_background;
	[SerializeField] Sprite[] intro_button_frame;
	[SerializeField] Sprite[] intro_option_button;
	[SerializeField] Sprite[] intro_exit_button;
	[SerializeField] Sprite[] intro_logo_en_kr;
	[SerializeField] Sprite[] intro_logo_cn;
	[SerializeField] Sprite[] intro_logo_tw;

	Image[] introImages;

	[SerializeField] Sprite[] eventline_checks;

	Image[] eventlineImages;

	TextLocalizer archive_title;
	
	/// <summary>
	/// Set when the archive is opened from in-game; it relabels the back buttons and reroutes
	/// archive navigation, and is cleared when that route returns to the main page.
	/// </summary>
	bool open_archive_at_ingame;

	public static MainManager Instance{
		get{
			if(instance == null){
				GameObject manager = GameObject.Find("Manager");
				if(manager == null){
					manager = new GameObject("Manager");
				}
				
				MainManager tmp = manager.GetComponent<MainManager>();
				if(tmp != null){
					instance = tmp;
				}else{
					instance = manager.AddComponent<MainManager>();
				}
			}
			return instance;
		}
	}

	void Awake(){
		intro = WhoAmILib.getProperDecendent(this.main, 0, "intro");
		archive = WhoAmILib.getProperDecendent(this.main, 1, "archive");
		endings = WhoAmILib.getProperDecendent(this.archive, 2, "endings");
		eventlines = WhoAmILib.getProperDecendent(this.archive, 3, "eventlines");
		toplay = WhoAmILib.getProperDecendent(this.main, 2, "toPlay");

		archive_title = WhoAmILib.getProperDecendentComponent<TextLocalizer>(archive, new int[]{4, 2}, "archive_title");
		open_archive_at_ingame = false;
	}

	void Start(){
		main.SetActive(true);
		setIntro();
		setEndings();
		setEventlines();
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
	}
	
	/// <summary>
	/// Seven children of intro are cached once; children named play or archive contribute the Image
	/// on their child at index 1, the rest their own Image.
	/// </summary>
	void cacheIntroImages(){
		if(introImages == null){
			introImages = new Image[7];
			for(int i = 0; i < introImages.Length; i++){
				GameObject obj = WhoAmILib.getDecendent(intro, i);
				if(obj.name == "play" || obj.name == "archive"){
					introImages[i] = WhoAmILib.getDecendentComponent<Image>(obj, 1);
				}else{
					introImages[i] = obj.GetComponent<Image>();
				}
			}
		}
	}

	public void setIntro(){
		cacheIntroImages();

		// recentEnding indexes every intro sprite array, so each array needs an entry for every
		// ending value.
		int index = DataManager.Instance.Archive.recentEnding;
		GAME_LANGUAGE lang = DataManager.Instance.Language;

		introImages[0].sprite = intro_background[index];
		introImages[1].sprite = intro_option_button[index];
		introImages[2].sprite = intro_exit_button[index];
		introImages[3].sprite = intro_button_frame[index];
		introImages[4].sprite = intro_button_frame[index];
		// Endings 0 and 2 get a lighter tint on children 3 and 4 (alpha 50/255) than other endings
		// (120/255).
		if(index == 0 || index == 2){
			WhoAmILib.getDecendentComponent<Image>(intro, 3).color = new Color(0, 0, 0, 50f/255);
			WhoAmILib.getDecendentComponent<Image>(intro, 4).color = new Color(0, 0, 0, 50f/255);
		}else{
			WhoAmILib.getDecendentComponent<Image>(intro, 3).color = new Color(0, 0, 0, 120f/255);
			WhoAmILib.getDecendentComponent<Image>(intro, 4).color = new Color(0, 0, 0, 120f/255);
		}

		// Korean and English share logo slot 5 while both Chinese variants use slot 6; the unused
		// slot is hidden.
		switch(lang){
			case GAME_LANGUAGE.KOREAN:
			case GAME_LANGUAGE.ENGLISH:
				introImages[5].gameObject.SetActive(true);
				introImages[6].gameObject.SetActive(false);
				introImages[5].sprite = intro_logo_en_kr[index];
				break;

			case GAME_LANGUAGE.CHINESE_CN:
				introImages[5].gameObject.SetActive(false);
				introImages[6].gameObject.SetActive(true);
				introImages[6].sprite = intro_logo_cn[index];
				break;

			case GAME_LANGUAGE.CHINESE_TW:
				introImages[5].gameObject.SetActive(false);
				introImages[6].gameObject.SetActive(true);
				introImages[6].sprite = intro_logo_tw[index];
				break;
		}
	}

	public void setEndings(){
		bool[] occur = DataManager.Instance.Archive.endingOccurred;
		for(int i = 0; i < occur.Length; i++){
			// Each ending's first child is shown only when that ending occurred, so endings needs
			// one child per flag.
			WhoAmILib.getDecendent(endings, new int[]{i, 0}).SetActive(occur[i]);	
		}

		// From in-game this back button reads Event Line, because InteractButton_SwitchInArchive
		// forwards the endings page to the eventlines page in that mode.
		TextLocalizer in_ending = WhoAmILib.getProperDecendentComponent<TextLocalizer>(endings, new int[]{6, 0}, "Text");
		if(this.open_archive_at_ingame){
			in_ending.Key = "Event Line";
		}else{
			in_ending.Key = "Archive";
		}
		if(endings.activeInHierarchy) in_ending.updateSingle();
	}

	public void setEventlines(){
		if(eventlineImages == null) cacheEventImages();
		int[] arr = DataManager.Instance.Eventline;
		for(int i = 0; i < arr.Length; i++){
			for(int j = 0; j < 5; j ++){
				// Eight eventlines of five checks: check j takes the first sprite of line i's pair
				// while j is below arr[i], else the second. With arr[i] = 3, checks 0 to 2 use
				// eventline_checks[2i] and checks 3 and 4 use eventline_checks[2i+1].
				eventlineImages[i * 5 + j].sprite = eventline_checks[i * 2 + ((j < arr[i]) ? 0 : 1)];
			}
		}

		TextLocalizer in_ev = WhoAmILib.getDecendentComponent<TextLocalizer>(eventlines, new int[]{4, 0});
		if(this.open_archive_at_ingame){
			in_ev.Key = "Main";
		}else{
			in_ev.Key = "Archive";
		}
		if(eventlines.activeInHierarchy) in_ev.updateSingle();
	}

	private void cacheEventImages(){
		eventlineImages = new Image[40]; // 8 by 5
		for(int i = 0; i < 8; i++){
			for(int j = 0; j < 5; j++){
				eventlineImages[i * 5 + j] = WhoAmILib.getDecendentComponent<Image>(eventlines, new int[]{i / 2, (i % 2) + 1, j});
			}
		}
	}

	public bool OpenArchiveAtIngame{ set{ open_archive_at_ingame = value; } }

	public GameObject Main{ get{ return main; } }

	public void InteractButton_SwitchInMain(int index){ InteractButton_SwitchInMain(index, true); }
	public void InteractButton_SwitchInMain(int index, bool play_effect){
		// Index 0 shows intro, 1 the archive, 2 the play page; any other value hides all three.
		InputBlockManager.Instance.Block(0.1f);
		intro.SetActive(index == 0);
		archive.SetActive(index == 1);
		toplay.SetActive(index == 2);
		if(index == 1){
			// when moved to archive from main
			InteractButton_SwitchInArchive(0, false);
		}
		if(index == 2){
			// moved to play from archive
			setToPlay();
		}
		if(play_effect) OptionManager2.Instance.playEffect((int)EFFECT.YES);
	}

	public void InteractButton_SwitchInArchive(int index){ InteractButton_SwitchInArchive(index, true); }
	public void InteractButton_SwitchInArchive(int index, bool play_effect){
		InputBlockManager.Instance.Block(0.1f);
		
		// In in-game mode the endings page forwards to eventlines whatever index was asked, and
		// the eventlines page fades back to the main page and clears the flag.
		if(open_archive_at_ingame){
			if(endings.activeInHierarchy){
				index = 2;
			}else if(eventlines.activeInHierarchy){
				// gotoMain, ignoring index
				StartCoroutine(blink_toMain());
				open_archive_at_ingame = false;
				return;
			}			
		}
		WhoAmILib.getProperDecendent(archive, 1, "menu").SetActive(index == 0);
		endings.SetActive(index == 1);
		eventlines.SetActive(index == 2);
		if(index == 1){
			setEndings();
		}else if(index == 2){
			setEventlines();
		}

		// Page 0 is titled Archive, page 1 gets the ending title, anything else Event Line.
		archive_title.Key = (index == 0)? "Archive" : (index == 1) ? "pc_main_ending" : "Event Line";
		archive_title.updateSingle();

		if(play_effect) OptionManager2.Instance.playEffect((int)EFFECT.YES);
	}
	public void InteractButton_QuitGame(){
		InputBlockManager.Instance.Block(0.1f);
		OptionManager2.Instance.playEffect((int)EFFECT.YES);
		DataManager.Instance.Save();
		MessageController.Instance.EnableMessage(MESSAGE_TYPE.EXIT_GAME, false);
	}

	private void setToPlay(){
		// The continue option is hidden for both starter load types and shown for every other load
		// type.
		switch(DataManager.Instance.LoadType){
			case LOAD_TYPE.FIRST_STARTER:
			case LOAD_TYPE.NEXT_STARTER:
				WhoAmILib.getProperDecendent(toplay, new int[]{1, 1}, "continue").SetActive(false);
				break;
			default:
				WhoAmILib.getProperDecendent(toplay, new int[]{1, 1}, "continue").SetActive(true);
				break;
		}
	}

	public void InteractButton_StartGame(bool NewGame){
		if(NewGame){
			// A first-time starter has its flow data wiped and goes straight to
			// startNewWeek(true); a next starter is shown the skip-tutorial prompt; any other load
			// type must first confirm a new game.
			if(DataManager.Instance.LoadType == LOAD_TYPE.FIRST_STARTER){
				// remove record entirely
				DataManager.Instance.removeFlowData();
				IngameManager.Instance.startNewWeek(true);
			}else if(DataManager.Instance.LoadType == LOAD_TYPE.NEXT_STARTER){
				// trigger instant yes
				MessageController.Instance.EnableMessage(MESSAGE_TYPE.SKIP_TUTORIAL, true);
			}else{
				// new week key msg
					MessageController.Instance.EnableMessage(MESSAGE_TYPE.NEW_GAME, true);
			}
		}else{
			IngameManager.Instance.startNewWeek(false);
		}
	}

	/// <summary>
	/// Opens the archive on the endings page; the flag is set only after both switch calls so they
	/// take the normal path, then setEndings relabels the back button for in-game.
	/// </summary>
	public void ActiveArchive_AtIngame(){
		if(!main.activeSelf) main.SetActive(true);
		InteractButton_SwitchInMain(1, false);
		InteractButton_SwitchInArchive(1, false);
		open_archive_at_ingame = true;
		setEndings();
		OptionManager2.Instance.EffectAud.Stop();
	}

	public void gotoMain(){ StartCoroutine(blink_toMain()); }
	IEnumerator blink_toMain(){
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
		// The 3 second block outlasts the 1.5 second fade-out and the switch back to the intro
		// page.
		InputBlockManager.Instance.Block(3);
		yield return new WaitForSeconds(1.5f);
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
		main.SetActive(true);
		InteractButton_SwitchInMain(0, false);
	}
}
