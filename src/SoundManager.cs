/*
 * Plays background music and sound effects through two AudioSources, with volumes taken from two
 * UI sliders. Start sets the sliders from the saved sound data through SaveLoadManager.current, or
 * to 0.5 each when none exists, and applies them. Fade coroutines ramp the music volume toward the
 * slider value. SaveSoundData copies the slider values back and writes them to disk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	public static SoundManager current;

	public AudioClip[] bgms;
    public AudioClip[] effects;

    public AudioSource aud_b;
	public AudioSource aud_e;

	public Slider vol_bgm;
	public Slider vol_effect;

    void Awake()
	{
		current = this;
	}

	void Start () {
		// Runs in Start rather than Awake so that SaveLoadManager.current has been assigned and
		// its data loaded in its own Awake.
		InitializeVolume ();
	}

	public void PlayBGM(int num)
	{		
        // Cancels every running fade, including a BGMtoNext transition, before restarting at
        // volume 0.
        StopAllCoroutines();
        aud_b.clip = bgms[num];
        aud_b.Play();
        StartCoroutine(FadeInBGM(1f));
    }

	public void StopBGM()
	{		
        StartCoroutine(FadeOutBGM(1f));
    }

	public void ChangeBGM(int next)
	{
		// Asking for the clip that is already loaded is ignored.
		if(aud_b.clip != bgms [next])
		{
			StartCoroutine (BGMtoNext (next));
		}
	}

    IEnumerator FadeInBGM(float delay)
    {
        float volume = 0;
        float max = vol_bgm.value;
        // The volume rises by deltaTime/delay per frame, so with delay 1 and a slider at 0.5 it
        // takes about half a second to reach full level.
        while (volume < max)
        {
            volume += Time.deltaTime / delay;
            aud_b.volume = volume;
            yield return null;
        }
    }

    IEnumerator FadeOutBGM(float delay)
    {
        float volume = aud_b.volume;
        while (volume > 0)
        {
            volume -= Time.deltaTime / delay;
            aud_b.volume = volume;
            yield return null;
        }
        aud_b.Stop();
    }

    IEnumerator BGMtoNext(int next)
	{
        float volume = aud_b.volume;
        while (volume > 0)
        {
            volume -= Time.deltaTime / 1f;
            aud_b.volume = volume;
            yield return null;
        }
        aud_b.Stop();

        // After fading out at 1 per second and stopping, the coroutine pauses 0.5 s before the
        // next clip fades in at the same rate up to the slider value.
        yield return new WaitForSeconds(0.5f);
        
        aud_b.clip = bgms[next];
        aud_b.Play();

        volume = 0;
        float max = vol_bgm.value;
        while (volume < max)
        {
            volume += Time.deltaTime / 1f;
            aud_b.volume = volume;
            yield return null;
        }
	}

	public void PlayEffect(int num)
	{
		aud_e.clip = effects[num];
		aud_e.Play();
	}

	public void SynchronizeVolume(bool bgm)
	{
		if (bgm) {
			aud_b.volume = vol_bgm.value;
		} 
		else
		 {
			aud_e.volume = vol_effect.value;
		}
	}

	public void InitializeVolume()
	{
		if(SaveLoadManager.current.ifExistSoundData())
		{
			vol_bgm.value = SaveLoadManager.current.soundData.vol_b;
			vol_effect.value = SaveLoadManager.current.soundData.vol_e;
		}
		else
		{
			vol_bgm.value = 0.5f;
			vol_effect.value = 0.5f;
		}

		SynchronizeVolume (true);
		SynchronizeVolume (false);
	}

    public void SaveSoundData()
	{
        SaveLoadManager.current.soundData.Synchronize(vol_bgm.value, vol_effect.value);
        SaveLoadManager.current.SaveSoundData();
	}
}
