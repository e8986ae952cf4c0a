/*
 * Plays music that fits the loaded scene and survives scene loads. Update fades out a clip that no
 * longer fits the scene. Once nothing is playing, Update starts the menu theme with a fade-in, a
 * random game track, or the endgame theme. Fades last FadeTime seconds and are driven by the
 * IsFadingIn and IsFadingOut flags and FadeTimer.
 */
using UnityEngine;
[System.Serializable]
public class MusicControl : MonoBehaviour
{
	public float FadeTime;
	public int paused;
	public int IsFadingIn;
	public int IsFadingOut;
	
	public AudioClip menutheme;
	public AudioClip endgametheme;
	public AudioClip[] gametracks;
	
	public int tracknum;
	
	public float FadeTimer;
	private int  PlayerDead;
	public float soundvol;
	private float curmaxvol;
	
	public virtual void  Start (){
		DontDestroyOnLoad (this);
		AdjustVolume();
		FadeTimer = 0;
		IsFadingIn = 0;
		IsFadingOut = 0;
		// Starts silent so the menu fade-in ramps up from zero.
		audio.volume = 0;
		paused = 0;
		PlayMenuMusic();
	}
	
	/// <summary>
	/// Only stops Update from starting new music once a clip ends; the current clip keeps playing.
	/// </summary>
	public virtual void Pause(){
		paused = 1;
	}
	
	public virtual void UnPause(){
		paused = 0;
	}
	
	public virtual void AdjustVolume(){
		// The default MusicLevel of 2 gives volume 1.0; each level adds 0.5.
		soundvol = PlayerPrefs.GetInt("MusicLevel",2) * 0.5f;
		audio.volume = soundvol;
	}
	
	public virtual void PlayMenuMusic(){
		if (Application.loadedLevelName == "mainmenu") {
			audio.clip = menutheme;
			audio.loop = true;
			FadeIn();
		}
	}
	
	public virtual void PlayEndgameMusic(){
		if (Application.loadedLevelName == "endgame") {
			AdjustVolume();
			audio.clip = endgametheme;
			audio.loop = false;
			audio.Play();
		}
	}
	
	public virtual void PlayerDied(){
		PlayerDead = 1;
		audio.Stop ();
		audio.volume = 0;
		// Destroying the controller ends all its music control.
		Destroy(gameObject);
	}
	
	public virtual void GameStarted(){
	}
	
	public virtual void PlayGameMusic(){
		tracknum = Random.Range(0,gametracks.Length);
		IsFadingOut = 0;
		IsFadingIn = 0;
		FadeTimer = 0;
		
		// With no tracks nothing plays, and Update calls here again every frame while silent.
		if (gametracks.Length == 0) return;
		// Rerolls so the same track never plays twice in a row; with one track there is no choice,
		// so it plays again.
		while (gametracks.Length > 1 && gametracks[tracknum] == audio.clip )
		{
			tracknum = Random.Range(0,gametracks.Length);
		}
		
		
		audio.clip = gametracks[tracknum];
		audio.loop=false;
		audio.volume = soundvol;
		audio.Play();
		
	}
	
	public virtual void FadeIn(){
		IsFadingIn = 1;
		IsFadingOut = 0;
		FadeTimer = 0;
		curmaxvol = audio.volume;
		audio.Play();
	}
	
	public virtual void FadeOut(){
		IsFadingOut = 1;
		IsFadingIn = 0;
		FadeTimer = 0;
		curmaxvol = audio.volume;
	}
	
	public virtual void Update (){
		//Fade music if fadeout timer is set
		if (IsFadingIn ==1)
		{
			FadeTimer += Time.deltaTime;
			// Ramps toward soundvol; with FadeTime 2, one second in the volume is half of
			// soundvol.
			audio.volume = soundvol * FadeTimer/FadeTime;
			if (FadeTimer >= FadeTime)
			{
				FadeTimer = 0;
				IsFadingIn = 0;
			}
		}
		
		if (IsFadingOut ==1)
		{
			FadeTimer += Time.deltaTime;
			// Falls linearly from the volume at fade start to zero, then stops the clip so the
			// restart branch below picks the next piece.
			audio.volume = curmaxvol * (1 - FadeTimer/FadeTime);
			if (FadeTimer >= FadeTime)
			{
				FadeTimer = 0;
				IsFadingOut = 0;
				audio.Stop();
			}
		}
		
				
		
		if(Application.loadedLevelName =="mainmenu")
		{
			PlayerDead = 0;
			
		}
		
		// The IsFadingOut checks keep these fades from restarting every frame.
		if(audio.clip == menutheme && Application.loadedLevelName !="mainmenu" && IsFadingOut != 1)
		{
			FadeOut();
		}
		
		if(audio.clip != endgametheme && Application.loadedLevelName =="endgame" && IsFadingOut != 1)
		{
			FadeOut();
		}

		
		//if not playing, and main menu, play main menu music, but only if the player is still alive
		if(!audio.isPlaying && PlayerDead != 1 && paused == 0)
		{
			
			if (Application.loadedLevelName == "mainmenu") PlayMenuMusic();
			// Game tracks don't loop, so each finished track is replaced here by another random
			// one.
			if (Application.loadedLevelName != "mainmenu" && Application.loadedLevelName !="endgame") PlayGameMusic();
			if (Application.loadedLevelName == "endgame") PlayEndgameMusic();
		}
		
	}
}
