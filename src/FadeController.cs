/*
 * Singleton on the "Manager" object that plays full-screen fades through Animator triggers and
 * tweens the alpha of UI graphics. ApplyFade gathers the enabled MaskableGraphic on each active
 * object, records their RGB once, and then sets a linearly interpolated alpha every frame until
 * the duration ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeController : MonoBehaviour
{
	private static FadeController instance = null;
	public static FadeController Instance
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
				FadeController fadecontroller = manager.GetComponent<FadeController>();
				if (fadecontroller != null)
				{
					instance = fadecontroller;
				}
				else
				{
					instance = manager.AddComponent<FadeController>();
				}
			}
			return instance;
		}
	}

	[SerializeField]
	private Animator fade_anim;

	public void setActiveFade(bool isActive)
	{
		fade_anim.gameObject.SetActive(isActive);
	}

	public void ApplyBasicFade(FADE_TYPE type)
	{
		// Reactivates the fade object so the trigger still plays after setActiveFade(false).
		if(!fade_anim.gameObject.activeSelf) { fade_anim.gameObject.SetActive(true); }
		switch (type)
		{
			case FADE_TYPE.BLACK_IN:
				fade_anim.SetTrigger("blackIn");
				break;
			case FADE_TYPE.BLACK_OUT:
				fade_anim.SetTrigger("blackOut");
				break;
			case FADE_TYPE.WHITE_IN:
				fade_anim.SetTrigger("whiteIn");
				break;
			case FADE_TYPE.WHITE_OUT:
				fade_anim.SetTrigger("whiteOut");
				break;
			case FADE_TYPE.BLINK:
				fade_anim.SetTrigger("blink");
				break;
		}
	}

	public void ApplyFade(GameObject obj, float second, float alpha_from, float alpha_to)
	{
		StartCoroutine(fade(new GameObject[] { obj }, second, alpha_from, alpha_to));
	}

	public void ApplyFade(GameObject[] objs, float second, float alpha_from, float alpha_to)
	{
		StartCoroutine(fade(objs, second, alpha_from, alpha_to));
	}

	/// <summary>
	/// Only alpha changes; RGB stays as captured at the start. For example, with second 2 going
	/// from 0 to 1, alpha is 0.25 at 0.5 s.
	/// </summary>
	IEnumerator fade(GameObject[] objs, float second, float alpha_from, float alpha_to)
	{
		if(objs.Length == 0) { yield break; }
		List<MaskableGraphic> fadeObjs = new List<MaskableGraphic>();
		foreach (GameObject obj in objs)
		{
			if (!obj.activeInHierarchy)
			{
				continue;
			}

			MaskableGraphic alpha_obj = obj.GetComponent<MaskableGraphic>();
			if (alpha_obj != null && alpha_obj.enabled)
			{
				fadeObjs.Add(alpha_obj);
			}
		}

		float start = Time.time;
		float[] Rs = null;
		float[] Gs = null;
		float[] Bs = null;
		getRGBS(fadeObjs, ref Rs, ref Gs, ref Bs);
		// If second is 0 or less, the loop never runs and alpha_to is applied at once. The final
		// call lands exactly on alpha_to even when the last frame stops short of it.
		while (Time.time < start + second)
		{
			float alpha = (alpha_to - alpha_from) * ((Time.time - start) / second) + alpha_from;
			applyAlpha(fadeObjs, Rs, Gs, Bs, alpha);
			yield return null;
		}
		applyAlpha(fadeObjs, Rs, Gs, Bs, alpha_to);
	}

	/// <summary>
	/// Entry i of each array belongs to fadeObjs[i], and applyAlpha relies on that order.
	/// </summary>
	private void getRGBS(List<MaskableGraphic> fadeObjs, ref float[] Rs, ref float[] Gs, ref float[] Bs)
	{
		Rs = new float[fadeObjs.Count];
		Gs = new float[fadeObjs.Count];
		Bs = new float[fadeObjs.Count];
		for(int i = 0; i < fadeObjs.Count; i++)
		{
			Rs[i] = fadeObjs[i].color.r;
			Gs[i] = fadeObjs[i].color.g;
			Bs[i] = fadeObjs[i].color.b;
		}
	}

	private void applyAlpha(List<MaskableGraphic> fadeObjs, float[] Rs, float[] Gs, float[] Bs, float alpha)
	{
		for (int i = 0; i < fadeObjs.Count; i++)
		{
			fadeObjs[i].color = new Color(Rs[i], Gs[i], Bs[i], alpha);
		}
	}
}
