/*
 * Plays the game's sound effects from clip groups assigned in the inspector, and only while the
 * user's sound setting allows it. Short panel cues use PlayOneShot on the shared mySource. Other
 * clips go through a pool of AudioSource clones of mySource's GameObject: Start fills the pool
 * with 25 and it grows when needed. Every playback path asks CanPlaySound first, so nothing sounds
 * while the setting is off or before a WelrinorSetting instance exists. The looping spin-wheel
 * sound is the only pooled source the manager keeps a handle to, so StopSpinWheelSFX must follow
 * StartSpinWheelSFX to free it.
 */
using System;
using System.Collections.Generic;
using Welrinor;
using WelrinorFire;
using UnityEngine;

public class BaseManager : WelrinorSingletonSafe<BaseManager> 
{
	public static float TAP_VOL = 0.2f;

	/// <summary>
	/// Target of the direct PlayOneShot calls and the template the pool clones; CanPlaySound
	/// returns false while this is unset.
	/// </summary>
	public WelrinorAudioSource mySource;

	/// <summary>
	/// Serializable so each group appears in the inspector as a foldout of clip slots; the class
	/// only holds clip references.
	/// </summary>
	[Serializable]
	public class SFXUI
	{
		public AudioClip button;
		public AudioClip touched;
		public AudioClip spinWheel;
		public AudioClip continuePopUp;
		public AudioClip pageTear;
		public AudioClip tap;
		public AudioClip open;
		public AudioClip close;

		public AudioClip [] starPlaced;
		
		//shouldn't be in this class
		public AudioClip timer;
		public AudioClip win;
		public AudioClip coinPurchased;
		public AudioClip coinSalePopUp;
	}

	[Serializable]
	public class SFXPBoosts
	{
		public AudioClip bomb;
		public AudioClip magic;
		public AudioClip fireball;
		public AudioClip snake;
		public AudioClip prelevelActivation;
		public AudioClip levelUpActive;
		//powerboost activated
		public AudioClip boostActivate;
	}

	[Serializable]
	public class SFXInGameEffect
	{
		public AudioClip ready;
		public AudioClip go;

		public AudioClip swap;
		public AudioClip bubblethrow;
		public AudioClip tensed;
		public AudioClip thunderBubble;
		public AudioClip bubbleBurst;
		public AudioClip bubbleTouched;

		public AudioClip[] bubbleSound;

		//shouldn't be in this class
		public AudioClip[] victory;
		public AudioClip winClip;
		public AudioClip loseClip;
		public AudioClip plusOneBubbleSound;
		public AudioClip minusBubbleSound;
	}

	[Serializable]
	public class SFXReward
	{
		public AudioClip boostAdded;
		public AudioClip coinAdded;
		public AudioClip fullLife;
	}	

	[Serializable]
	public class SFXRescueBirds
	{
		public AudioClip release;
		public AudioClip landed;
		public AudioClip flyAwayReached;
		public AudioClip speech;
		public AudioClip [] flying;
		public AudioClip attack;
	}

	[Serializable]
	public class SFXCharacter
	{
		public AudioClip aim;
		public AudioClip bubbleHit;
		public AudioClip bubbleCombo;
		public AudioClip birdRescured;
	}

	[Serializable]
	public class SFXEnemy
	{
		//enemy Sound
		public AudioClip entry;
		public AudioClip win;
		public AudioClip gContinue;
		public AudioClip die;
		public AudioClip happy;
		public AudioClip hit;
	}

	[Serializable]
	public class SFXOther
	{
		public AudioClip squeeze;
		public AudioClip paintSplash;
		public AudioClip heartGo;
	}	



	public SFXUI sfxUI;
	public SFXPBoosts sfxBoosts;
	public SFXInGameEffect ingameEffect;
	public SFXReward sfxReward;
	public SFXRescueBirds sfxRescueBirds;
	public SFXCharacter sfxCharacter;
	/// <summary>
	/// SFXEnemy is reused for the boss, mini boss and minion fields, so each of the three keeps its
	/// own set of clips.
	/// </summary>
	public SFXEnemy sfxBoss;
	public SFXEnemy sfxMiniBoss;
	public SFXEnemy sfxMinions;
	public SFXOther sfxOther;

	/// <summary>
	/// Pooled source that is looping the spin-wheel clip, or null when none is running.
	/// </summary>
	private AudioSource SpinWheel; 



   /// <summary>
   /// Only grows, because sources are never removed, so its size is the highest number of pooled
   /// sounds that ever overlapped, and at least 25.
   /// </summary>
   private List<AudioSource> audioSources = new List<AudioSource>();
   void Start()
   {
      // Prefilling means the first 25 overlapping sounds need no Instantiate during play.
      for (int i = 0; i < 25; i++)
      {
         NewSource();
      }
   }


   public void Tap ()
   {
   }

   public void PlaneOpen()
   {
		if (CanPlaySound ()) mySource.PlayOneShot (sfxUI.open, 0.9f);
   }

   /// <summary>
   /// The sound check runs inside PlaneOpen once the delay has passed, so turning sound on or off
   /// during the delay still takes effect; LeanTween ties the call to this GameObject.
   /// </summary>
   public void PlaneOpenD(float delay = 0.2f)
   {
	   LeanTween.delayedCall(gameObject, delay, PlaneOpen);
   }

   public void PlaneClose()
   {
		if (CanPlaySound ()) mySource.PlayOneShot (sfxUI.close);
   }

   public void TensedAudioPlay()
   {
		if (CanPlaySound ())
		{
		}
   }
   
   public void TensedAuidoStop()
   {
		if (CanPlaySound ())
		{
         
		}
   }

	bool CanPlaySound ()
	{
		// The first check uses Unity's overloaded equality, so it also catches a destroyed
		// manager. Sound also needs a WelrinorSetting instance with soundOn.
		return
			this != null &&
			mySource != null && 
				WelrinorSingleton<WelrinorSetting>.HasInstance && 
				WelrinorSingleton<WelrinorSetting>.Instance.userSetting.soundOn;
	}
      public static BaseManager GetInstance ()
      {
         return WelrinorSingletonSafe<BaseManager>.Instance;
      }

	/// <summary>
	/// The public overloads fill in defaults (volume 1, name AudioPlayObject, no looping) and
	/// discard the returned source.
	/// </summary>
	public void CreatePlayAudioObject(AudioClip aClip)
   {
	   CreatePlayAudioObject(aClip, 1f);

   }

	public void CreatePlayAudioObject (AudioClip aClip, float vol)
	{
		CreatePlayAudioObject (aClip,vol,"AudioPlayObject",false);
	}

	public void CreatePlayAudioObject (AudioClip aClip, float vol, bool loop)
	{
		CreatePlayAudioObject (aClip,vol,"AudioPlayObject", loop);
	}

	public void CreatePlayAudioObject (AudioClip aClip, float vol, string objName)
	{
		CreatePlayAudioObject (aClip,vol,objName,false);
	}

		/// <summary>
		/// Returns the first idle source in list order. A looping source stays isPlaying, so it is
		/// not handed out again until it is stopped. When every source is busy the pool grows by
		/// one.
		/// </summary>
		private AudioSource GetSource()
		{
			foreach (AudioSource source in audioSources)
			{
				if (!source.isPlaying)
				{
					return source;
				}
			}
			return NewSource();
		}

		/// <summary>
		/// The clone is parented with worldPositionStays false, so it keeps its local transform
		/// values under the manager; any other components on mySource's GameObject are cloned with
		/// it.
		/// </summary>
		private AudioSource NewSource()
		{
			GameObject o = Instantiate(mySource.gameObject);
			o.transform.SetParent(transform, false);
			AudioSource source = o.GetComponent<AudioSource>();
			audioSources.Add(source);
			return source;
		}
		
		

      /// <summary>
      /// Returns null without touching the pool when sound is off or the clip is null. Otherwise it
      /// takes a pooled source and sets its clip, volume and loop flag before playing, so settings
      /// from an earlier use never carry over.
      /// </summary>
      private AudioSource CreatePlayAudioObject (AudioClip aClip, float vol, string objName, bool loop)
      {
         if (!CanPlaySound())
         {
            return null;
         }
		 if(aClip == null)
		 {
				WelrinorLog.Error("Clip is null");
				return null;
		 }

			AudioSource audio = GetSource();

         audio.clip = aClip;
         audio.volume = vol;
         audio.loop = loop;
         audio.Play();

		 return audio;
		 
      }

   public void StartSpinWheelSFX()
   {
		if (!CanPlaySound ()) {
			return;
		}

		// The result is null when the clip is missing, which StopSpinWheelSFX handles. Calling
		// this again before stopping replaces the stored handle.
		SpinWheel = CreatePlayAudioObject (sfxUI.spinWheel, 1f, "spinwheel", true);
   }

   public void StopSpinWheelSFX()
   {
		// Stopping clears isPlaying, which lets GetSource hand this source out again.
		if (SpinWheel != null) {
			SpinWheel.Stop();
			SpinWheel = null;
		}
   }
}
