using UnityEngine;
using Welrinor;
using Google2u;

/**
 * This class handles switching between songs, and gradual transitions.
 * It uses 2 audio sources, and constantly switches between playing on each.
 */
public class BgMusicManager : WelrinorSingletonSafe<BgMusicManager> 
{
	/// <summary>
	/// Each transition splits this time: fade out over 70%, start the new clip at 25%, fade in over
	/// 80%. For 2.5 s that is 1.75 s out, start at 0.625 s, in over 2 s.
	/// </summary>
	public const float FADE_TIME = 2.5f;
	public AudioClip menuMusic;
    public AudioClip mapMusic;
	public AudioClip[] winClips;
	
	public WelrinorAudioSource s1;
	public WelrinorAudioSource s2;
	/// <summary>
	/// The source named by the current value is the one the next Play will fade out.
	/// </summary>
	bool toggle; //flips to true/false to tell us which audio source is playing
	private AudioClip prevClip; // to tell if we have just been asked to play the same clip as we are already playing
	
	public int? volUpTween;
	public int? volDownTween;
	public int? delayTween;

	bool useEstimatedTime = true;
	bool muted;

	
	public void Mute()
	{
		muted = true;
		s1.Stop ();
		s2.Stop ();
	}
	
	public void UnMute()
	{
		muted = false;
		MusicSettingChanged(Welrinor.WelrinorSingleton<Welrinor.WelrinorSetting> .Instance.userSetting.musicOn);
	}

	public void PlayMenuClip()
	{
		if(WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas)
		{
			PlayChristmasClip();
		}
		else
		{
			Play(menuMusic, 1);
		}
	}

	public void PlayMapClip()
	{
		if(WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas)
		{
			PlayChristmasClip();
		}
		else if(mapMusic != null)
		{
			Play(mapMusic, 0.5f);
		}
	}

	public void PlayChristmasClip()
	{
        Play(WelrinorSingleton<ResourceLoader>.Instance.GetAudio("Xmas"), 1);
    }

	public void PlayNeverlandClip()
	{
		Play(WelrinorSingleton<ResourceLoader>.Instance.GetAudio("bonusLevel"), 1);
	}

	public void PlayGameClip(AudioClip clip)
	{
		if(clip == null)
		{
			WelrinorLog.Error ("Asking me to play null game clip");
			return;
		}
		Play (clip, 0.2f);
	}
	
	public void PlayWinClip()
	{
		Play (WelrinorRandom.pickRandom(winClips), 0.7f, 1f);
	}
	
	/** Fades between 2 audio clips to provide a smooth transition between songs */
	void Play(AudioClip clip, float maxVol = 1, float time = FADE_TIME)
	{
		// Asking again for the clip already playing or pending does nothing, so no restart
		// happens.
		if(this == null || clip == null || clip == prevClip)
		{
			return;
		}

		if (!Welrinor.WelrinorSingleton<Welrinor.WelrinorSetting> .Instance.userSetting.musicOn)
		{
				prevClip = clip;//so that when it is turned back on, the music is ready to start fading in
				// just immediately set an audio source to play, so that when the music settings is turned on, the music starts playing immediately.
                if(toggle)
                {
                    // With music off, the clip goes on the source that MusicSettingChanged will
                    // start, ready for when music is turned back on.
                    s1.clip = clip;
                }
                else
                {
                    s2.clip = clip;
                }
				return;
		}


		// Cleared until the delayed start runs, so a repeat request during the fade-out is not
		// ignored.
		prevClip = null;
		// Cancels any earlier fades so two transitions never drive the same sources at once.
		Clear();
		WelrinorAudioSource toPlay = s1;
		WelrinorAudioSource toFadeOut = s2;
		if(toggle)
		{
			toPlay = s2;
			toFadeOut = s1;
		}
		
		toggle = !toggle;
		
		volDownTween = TweenVol(toFadeOut, toFadeOut.volume, 0, 0.7f * time);
		// The new clip starts while the old one is still fading out, so the two overlap.
		delayTween = LeanTween.delayedCall(gameObject, 0.25f * time, ()=>
		{
			toPlay.clip = clip;
            prevClip = clip; // need to be set and cleared a bunch for this logic to work
			// Muted or switched off meanwhile: the clip waits on its source for UnMute or the setting.
			if (muted || !Welrinor.WelrinorSingleton<Welrinor.WelrinorSetting> .Instance.userSetting.musicOn)
			{
				SetAudioVolume(toPlay, maxVol);
				return;
			}
			toPlay.Play();
			volUpTween = TweenVol(toPlay, 0, maxVol, 0.8f * time);
		}
		).setUseEstimatedTime(useEstimatedTime).id;
	}
	
	int TweenVol(WelrinorAudioSource audio, float from, float to, float time)
	{
		SetAudioVolume(audio, from);
		return LeanTween.value(gameObject, (val)=>
			{
				SetAudioVolume(audio, val);
			}, 
			from, to, time)
			.setOnComplete(()=>
			{
				// Sets the exact end volume in case the last tween step stopped short of it.
				SetAudioVolume(audio, to);
			}).setUseEstimatedTime(useEstimatedTime).id;
	}
	
	void SetAudioVolume(WelrinorAudioSource audio, float vol)
	{
		if(audio != null)
		{
			audio.volume = vol;
		}
	}
	
	void Clear()
	{
		if(volUpTween != null)
		{
			LeanTween.cancel((int)volUpTween);
		}
		if(volDownTween != null)
		{
			LeanTween.cancel((int)volDownTween);
		}
		if(delayTween != null)
		{
			LeanTween.cancel((int)delayTween);
		}
		
		volUpTween = null;
		volDownTween = null;
		delayTween = null;
	}
	
	public void MusicSettingChanged (bool newVal)
	{
		// Plays whichever source the last Play left as current.
		s1.Stop ();
		s2.Stop ();
		if(newVal)
		{
            if (toggle)
            {
                s1.Play();
            }
            else
            {
                s2.Play();
            }
        }
	}
}
