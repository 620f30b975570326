/*
 * Singleton on the "Manager" object that shows and closes ending cards held under the serialized
 * ending object; the card for an index is its descendant at index + 1. The in-game path fades out,
 * records the ending in DataManager and saves, then fades back in on the card. The archive path
 * only blinks the screen and switches music. Closing fades out, hides the card, refreshes
 * MainManager's screens after an in-game ending, and restarts music chosen by the most recent
 * ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingCardController : MonoBehaviour
{
	private static EndingCardController instance = null;
	public static EndingCardController Instance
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
				EndingCardController endingcardcontroller = manager.GetComponent<EndingCardController>();
				if (endingcardcontroller != null)
				{
					instance = endingcardcontroller;
				}
				else
				{
					instance = manager.AddComponent<EndingCardController>();
				}
			}
			return instance;
		}
	}

	[SerializeField]
	private GameObject ending;

	/// <summary>
	/// Archive-view entry point: plays the confirm sound, then takes the non-ingame path.
	/// </summary>
	public void showEnding(int index)
	{
		OptionManager2.Instance.playEffect((int)EFFECT.YES);
		showEnding(index, false);
	}

	/// <summary>
	/// Shared by the show and close coroutines, so closeEnding acts on the last card shown and in
	/// the same mode.
	/// </summary>
	private bool show_ending_at_ingame = false;
	private int cur_index = 0;

	public void showEnding(int index, bool isIngame)
	{
		cur_index = index;
		show_ending_at_ingame = isIngame;
		StartCoroutine(showingEnding_IE());
	}

	IEnumerator showingEnding_IE()
	{
		if (show_ending_at_ingame)
		{
			InputBlockManager.Instance.Block(3);
			// Ending 0 fades through white; every other ending fades through black.
			if(cur_index == 0)
			{
				FadeController.Instance.ApplyBasicFade(FADE_TYPE.WHITE_OUT);
			}
			else
			{
				FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
			}
			yield return new WaitForSeconds(1.5f);

			// Progress is recorded after the fade, before the card appears. Save(false) leaves the
			// flow file as it is.
			DataManager.Instance.LoadType = LOAD_TYPE.NEXT_STARTER;
			DataManager.Instance.Archive.endingOccurred[cur_index] = true;
			DataManager.Instance.Archive.recentEnding = cur_index;
			DataManager.Instance.Save(false);
		}
		else
		{
			InputBlockManager.Instance.Block(0.5f);
			OptionManager2.Instance.changeBGM(cur_index + 4, 0.5f);
			FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLINK);
			yield return new WaitForSeconds(0.25f);
		}

		ending.SetActive(true);
		GameObject endingCard = ending.getDecendent(cur_index + 1);

		if (show_ending_at_ingame)
		{
			if (cur_index == 0)
			{
				FadeController.Instance.ApplyBasicFade(FADE_TYPE.WHITE_IN);
			}
			else
			{
				FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
			}
		}

		ending.SetActive(true);
		endingCard.SetActive(true);
		// On open, the card shows its first child and hides its second.
		endingCard.getDecendent(0).SetActive(true);
		endingCard.getDecendent(1).SetActive(false);
	}

	public void closeEnding()
	{
		StartCoroutine(closeEnding_IE());
	}

	IEnumerator closeEnding_IE()
	{
		InputBlockManager.Instance.Block(3);
		OptionManager2.Instance.playEffect((int)EFFECT.YES);
		OptionManager2.Instance.StopBGM(1f);
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
		yield return new WaitForSeconds(1.5f);
		
		FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
		if (show_ending_at_ingame)
		{
			MainManager.Instance.ActiveArchive_AtIngame();
			MainManager.Instance.setIntro();
			MainManager.Instance.setEventlines();
			MainManager.Instance.setEndings();
		}
		ending.getDecendent(cur_index + 1).SetActive(false);
		ending.SetActive(false);
		yield return new WaitForSeconds(0.5f);

		// Resumes with MAIN_STEP_1 when the most recent ending is 0, and with MID_FINISH
		// otherwise.
		int bgm_index = DataManager.Instance.Archive.recentEnding == 0 ? (int)BGM.MAIN_STEP_1 : (int)BGM.MID_FINISH;
		OptionManager2.Instance.PlayBGM(bgm_index, 1f);
	}
}
