/*
 * Runs the single modal message box: EnableMessage sets the text key and background for the prompt
 * type, plays the text animation, and a coroutine reveals either yes/no buttons or a continue
 * arrow once typing ends. cur_type records which prompt is open, so InteractButton_Choice knows
 * whether to quit, return to the main page, chain from the new-game question to the skip-tutorial
 * one, or start a week, and InteractButton_Text knows when to advance the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageController : MonoBehaviour {
	static MessageController instance = null;

	[SerializeField] GameObject message;

    Image background;
    GameObject arrow, buttons, front;
	JuicedText text_anim;
	TextLocalizer text;

    Color[] background_color;

	MESSAGE_TYPE cur_type;
	public static MessageController Instance{
		get{
			if(instance == null){
				GameObject manager = GameObject.Find("Manager");
				if(manager == null){
					manager = new GameObject("Manager");
				}
				
				MessageController tmp = manager.GetComponent<MessageController>();
				if(tmp != null){
					instance = tmp;
				}else{
					instance = manager.AddComponent<MessageController>();
				}
			}
			return instance;
		}
	}

	void Awake(){
		float cam_aspect = Camera.main.aspect;
		// At exactly 9:16 (0.5625) the scaler matches width and height equally; wider screens
		// match height fully, narrower ones width.
		float matchValue = (cam_aspect == 0.5625) ? 0.5f : ((cam_aspect > 0.5625) ? 1 : 0);
		message.transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = matchValue;

		background = WhoAmILib.getProperDecendentComponent<Image>(message, 0, "background");
		text = WhoAmILib.getProperDecendentComponent<TextLocalizer>(message, 2, "Text");
		text_anim = WhoAmILib.getProperDecendentComponent<JuicedText>(message, 2, "Text");
		arrow = WhoAmILib.getProperDecendent(message, new int[]{2, 0}, "arrow");
		buttons = WhoAmILib.getProperDecendent(message, 3, "buttons");
		front = WhoAmILib.getProperDecendent(message, 4, "front");

		background_color = new Color[]{new Color(0, 0, 0, 1f), new Color(0, 0, 0, 0)};
	}

	public void EnableMessage(MESSAGE_TYPE type, bool enable_background, int key){ EnableMessage(type, enable_background, key.ToString()); }
	public void EnableMessage(MESSAGE_TYPE type, bool enable_background, string key = ""){
		this.front.SetActive(type == MESSAGE_TYPE.TUTORIAL);
		this.cur_type = type;
		bool enable_btn = true;
		// Each prompt type sets its own text and overrides enable_background, except tutorials,
		// which need a key and get the arrow instead of buttons.
		switch(type){
			case MESSAGE_TYPE.EXIT_GAME:
				text.Key = "pc_main_exit";
				enable_background = false;
				break;
			
			case MESSAGE_TYPE.GO_TO_MAIN:
				text.Key = "pc_ingame_exit";
				enable_background = true;
				break;
			
			case MESSAGE_TYPE.NEW_GAME:
				text.Key = "60000070";
				enable_background = true;
				break;

			case MESSAGE_TYPE.SKIP_TUTORIAL:
				text.Key = "60000071";
				enable_background = true;
				break;

			case MESSAGE_TYPE.TUTORIAL:
				if(key == string.Empty) throw( new UnityException("ERROR_ENABLE_MESSAGE: NO KEY"));
				text.Key = key;
				enable_btn = false;
				break;
		}

		background.color = enable_background ? background_color[0] : background_color[1];
		text.updateSingle();
		message.SetActive(true);
		// Buttons and arrow stay hidden until setActive_bottom sees IsPlaying turn false.
		buttons.SetActive(false);
		arrow.SetActive(false);
		
		if(OptionManager2.Instance.EnableTextAnimation) text_anim.Play(true); else text_anim.Complete();
		StartCoroutine(setActive_bottom(enable_btn));
	}

	private IEnumerator setActive_bottom(bool enable_buttons){
		while(text_anim.IsPlaying){
			yield return null;
		}
		buttons.SetActive(enable_buttons);
		arrow.SetActive(!enable_buttons);
	}

	public void DisableMessage(){
		message.SetActive(false);
	}

	public void UpdateMessage(int key){ UpdateMessage(key.ToString()); }
	public void UpdateMessage(string key){
		// Remembers which bottom control was showing, so a yes/no prompt keeps its buttons after
		// the text changes.
		bool active_btn = buttons.activeSelf;
		text.Key = key;
		text.updateSingle();
		buttons.SetActive(false);
		arrow.SetActive(false);
		if(OptionManager2.Instance.EnableTextAnimation) text_anim.Play(true); else text_anim.Complete();
		StartCoroutine(setActive_bottom(active_btn));
	}	
	
	/// <summary>
	/// A tap first finishes the typing animation; only a later tap advances a tutorial, and other
	/// prompt types ignore it.
	/// </summary>
	public void InteractButton_Text(){
		if(text_anim.IsPlaying){
			text_anim.Complete();
		}else if(cur_type == MESSAGE_TYPE.TUTORIAL){
			// gotonext
			IngameManager.Instance.InteractButton_tutorialMessageBox();
		}
	}

	public void InteractButton_Choice(bool yes){
		if(cur_type == MESSAGE_TYPE.TUTORIAL) throw(new UnityException("ERROR_MESSAGE_CHOICE: INVALID TYPE CALL"));

		switch(cur_type){
			case MESSAGE_TYPE.EXIT_GAME:
				if(yes){
					Application.Quit();
				}else{
					DisableMessage();
				}
				break;

			case MESSAGE_TYPE.GO_TO_MAIN:
				if(yes){
					StartCoroutine(ingameToMain());
				}else{
					DisableMessage();
				}
				break;
			
			case MESSAGE_TYPE.NEW_GAME:
				if(yes){ // move to SKIP_TUTORIAL
					// Confirming a new game reuses the open box for the skip-tutorial question
					// instead of closing it.
					cur_type = MESSAGE_TYPE.SKIP_TUTORIAL;
					UpdateMessage(60000071);
				}else{
					DisableMessage();
				}
				break;
			
			case MESSAGE_TYPE.SKIP_TUTORIAL:
				// Either answer wipes flow data and saves first; yes passes false to startNewWeek
				// and no passes true.
				DataManager.Instance.removeFlowData();
				DataManager.Instance.Save(false);
				// remove illusion and dreamtime info
				IngameManager.Instance.startNewWeek(!yes);
				StartCoroutine(delayedDisable());
				break;
		}
		// The confirm sound plays for every handled choice, including those that close the box.
		OptionManager2.Instance.playEffect((int)EFFECT.YES);
	}

	private IEnumerator ingameToMain(){
		IngameManager.Instance.saveWeekCode();
		
		if(DataManager.Instance.CurWeekCode != 98){
			// save if only not at tutorial
			DataManager.Instance.LoadType = LOAD_TYPE.LOAD_AT_MONOLOGUE;
			DataManager.Instance.Save(false);
		}

		// The 3 second block covers the 1.5 second fade-out plus the reset and fade back in.
		InputBlockManager.Instance.Block(3);
		
		// move to Main
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
		yield return new WaitForSeconds(1.5f);
		
		DisableMessage();

		GameObject ingame = IngameManager.Instance.Ingame;
		ingame.SetActive(false); // reset ingame
		// Children are deactivated one by one so the in-game screen starts blank when next shown.
		foreach(Transform child in ingame.transform){
			child.gameObject.SetActive(false);
		}

		// stop ingame bgm
		int bgm_index = (DataManager.Instance.Archive.recentEnding == 0) ? (int)BGM.MAIN_STEP_1 : (int)BGM.MID_FINISH;
		// Main music depends on the recorded ending: recentEnding 0 plays MAIN_STEP_1, any other
		// value MID_FINISH.
		OptionManager2.Instance.PlayBGM(bgm_index);

		OptionManager2.Instance.Option.SetActive(false);
		MainManager.Instance.Main.SetActive(true);
		MainManager.Instance.InteractButton_SwitchInMain(0, false); // Without Effect
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
	}

	private IEnumerator delayedDisable(){
		yield return new WaitForSeconds(1.5f);
		// The box closes 1.5 seconds after the choice, and input then stays blocked for another
		// 1.5 seconds.
		InputBlockManager.Instance.Block(1.5f);
		DisableMessage();
	}
}
