/*
 * Plays music on mainAudio, looped or once, picking the clip by a CHARACTER value. Sound effects
 * play through a pool of AudioSources taken from sfx2dObj, handed out round-robin. Positional
 * effects are scaled by how far ahead of or behind this object they are on the z axis.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance{get;private set;}

	public AudioSource mainAudio;//main audio
	public AudioClip[] musics;
	public AudioClip[] sfx;

	public 	AudioClip[] deadSound;
	public 	AudioClip[] coinSound;
	public 	AudioClip[] jumpSound;

	public GameObject sfx2dObj;
	AudioSource[] sfx2d;


	void Awake()
	{
		instance = this;
		sfx2d = sfx2dObj.GetComponents<AudioSource>();
	}


	
	public void PlayMusic(CHARACTER clip)
	{
		if(musics[(int)clip] == null)
		{
			return ;
		}

		

		AudioClip _clip = musics[(int)clip];
		
		// Asking for the clip that is already playing does nothing, so the track does not restart.
		if(mainAudio.clip == _clip &&  mainAudio.isPlaying)
		{
			return ;
			
		}else{
			
			mainAudio.clip = _clip;
			mainAudio.loop = true;
			mainAudio.volume = 1;
			mainAudio.Play();
		}
		
	}

	
	public void PlayMusicNoLoop(CHARACTER clip)
	{
		
		AudioClip _clip = musics[(int)clip];
		
		if(mainAudio.clip == _clip &&  mainAudio.isPlaying)
		{
			return ;
			
		}else{
			
			mainAudio.clip = _clip;
			mainAudio.loop = false;
			mainAudio.volume = 1;
			mainAudio.Play();
		}
		
	}

	public  void FadeOutMusic()
	{
		StartCoroutine(FadeOutMusicProcess());
	}
	
	System.Collections.IEnumerator FadeOutMusicProcess()
	{
		
		// Volume drops by 0.5 per second, so a fade from full takes about two seconds. Afterwards
		// it is reset to 1 for the next track.
		while(mainAudio.volume>0)
		{
			mainAudio.volume -= Time.deltaTime*0.5f;
			
			yield return new WaitForEndOfFrame();
		}
		mainAudio.Stop();
		mainAudio.volume = 1;
		
		
	}
	

	public  void PlaySFX(SFX clip,Vector3 position)
	{
		AudioClip _clip = sfx[(int)clip];
		
		PlaySFXProcess(_clip,position);
		
	}

	

	public  void PlaySFX2D(SFX clip)
	{
		AudioClip _clip = sfx[(int)clip];	
		PlaySFX2DProcess(_clip);
		
	}


	public  void PlaySFXCoin(SFXCOIN clip,Vector3 position)
	{
		AudioClip _clip = coinSound[(int)clip];		
		PlaySFXProcess(_clip,position);
		
	}
	
	public void PlaySFX2DCoin(SFXCOIN clip)
	{
		AudioClip _clip = coinSound[(int)clip];		
		PlaySFX2DProcess(_clip);
		
	}
	public  void PlaySFXDead(SFXDEAD clip,Vector3 position)
	{
		AudioClip _clip = deadSound[(int)clip];		
		PlaySFXProcess(_clip,position);
		
	}
	
	public void PlaySFX2DDead(SFXDEAD clip)
	{
		AudioClip _clip = deadSound[(int)clip];		
		PlaySFX2DProcess(_clip);
		
	}
	public  void PlaySFXJump(SFXJUMP clip,Vector3 position)
	{
		AudioClip _clip = jumpSound[(int)clip];		
		PlaySFXProcess(_clip,position);
		
	}
	
	public void PlaySFX2DJump(SFXJUMP clip)
	{
		AudioClip _clip = jumpSound[(int)clip];		
		PlaySFX2DProcess(_clip);
		
	}





	int lastSfx2dIndex 	= 0;
	int lastSfx3dIndex	= 0;
	
	
	void PlaySFXProcess(AudioClip clip,Vector3 position)
	{
		// Only the z offset from this object counts. Sounds more than 5 units behind or 10 ahead
		// are skipped.
		float _f = position.z - transform.position.z;
		
		if(_f <-5.0f || _f > 10.0f )
		{
			return;
			
		}
		
		// Volume falls linearly to 0 at each limit: offsets of -2 and of 4 both give 0.6.
		if(_f<0)
		{
			_f = (5.0f - Mathf.Abs(_f))/5.0f;
			
		}else
		{
			_f = (10.0f - Mathf.Abs(_f))/10.0f;
		}
		
		
		
		sfx2d[lastSfx2dIndex].volume = _f;
		sfx2d[lastSfx2dIndex].PlayOneShot(clip);
		
		
		// Both 2D and positional effects share this index and cycle through every source in the
		// pool, so a new sound goes to the next source rather than the one just used.
		lastSfx2dIndex ++;
		lastSfx2dIndex %= sfx2d.Length;
		
		
	}
	
	void PlaySFX2DProcess(AudioClip clip)
	{
		
		sfx2d[lastSfx2dIndex].volume = 1;
		sfx2d[lastSfx2dIndex].PlayOneShot(clip);
		
		
		lastSfx2dIndex ++;
		lastSfx2dIndex %= sfx2d.Length;
		
	}


}
