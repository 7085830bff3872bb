/*
 * Plays music and sound effects through two AudioSources, one for music and one for effects. Start
 * resumes the music at the position stored in the static Model.soundTime, and Update writes the
 * position back every frame, so a manager in the next scene continues the track where this one
 * stopped. Update also copies both volumes from the Model singleton, so a changed setting is heard
 * on the next frame. Click and shoot sounds are layered with PlayOneShot, while the other effects
 * replace effectsStream.clip and restart it, cutting off whatever was playing.
 */
using UnityEngine;

/// <summary>
/// plays background music and all rest sound FX
/// </summary>
[System.Serializable]
public class AudioManager : MonoBehaviour
{

	public AudioSource musicStream;
	public AudioSource effectsStream;
	
	public AudioClip clickSound;
	public AudioClip shootSound;
	public AudioClip destroyedGunSound;
	public AudioClip looseSound;
	public AudioClip planting;
	public AudioClip atacking;
	public AudioClip victory;
	public AudioClip[] clips;
	
	/// <summary>
	/// Cached singleton from Start; Update and playLooseSounds read its volumes, so Start must run
	/// before they do.
	/// </summary>
	Model model;
	/// <summary>
	/// Position in clips of the next clip playLooseSounds will start; it counts up from 0 and is
	/// never reset here.
	/// </summary>
	int currentAudioIndex;


public AudioManager()
{
}

// Use this for initialization
public virtual void Start ()  {
	model = Model.getInstance();
	currentAudioIndex = 0;
	
	musicStream.time = Model.soundTime;
	int delay = 0;
	// The ulong overload takes a delay in samples; 0 starts playback at once.
	musicStream.Play((ulong )delay);
	
	effectsStream.volume = model.volume;
	musicStream.volume = model.volumeMusic;
}

// Update is called once per frame	
public virtual void Update ()  {
	
	Model.soundTime = musicStream.time;

	effectsStream.volume = model.volume;
	musicStream.volume = model.volumeMusic;
}

public virtual void playClickSound()
{
	// PlayOneShot leaves effectsStream.clip unchanged, so getCurrentClipLength still reports the
	// last clip set by a Play method.
	effectsStream.PlayOneShot(clickSound, 3f);
	
}

public virtual void playShootSound()
{
	effectsStream.PlayOneShot(shootSound, 3f);
	
}

public virtual void playVictorySound()
{
	int delay = 0;
				effectsStream.clip = victory;
				effectsStream.Play((ulong )delay);
}

public virtual float getCurrentClipLength()
{
	return effectsStream.clip.length;
}

public virtual float getCurrentMusicClipLength()
{
	return musicStream.clip.length;
}

public virtual void playPlantingSound()
{
				int delay = 0;
				effectsStream.clip = planting;
				effectsStream.Play((ulong )delay);
			
}

public virtual void playAtackingSound()
{
				int delay = 0;
				effectsStream.clip = atacking;
				effectsStream.Play((ulong )delay);
}



public virtual void playLooseMusic()
{
	int delay = 0;
	musicStream.clip = looseSound;
	musicStream.Play((ulong )delay);
}

public virtual void playDestroyedGunSound()
{
	int delay = 0;
	effectsStream.clip = destroyedGunSound;
	effectsStream.Play((ulong )delay);
}

public virtual void playLooseSounds()
{
	// Each call starts the next clip only after the previous one has finished, so the caller must
	// keep calling, e.g. once per frame; with 4 clips the fifth and later starts do nothing.
	if(!(bool)effectsStream.isPlaying && currentAudioIndex < clips.Length)
	{
							effectsStream.clip = clips[currentAudioIndex];
							effectsStream.volume = model.volume;
							effectsStream.Play();
							currentAudioIndex += 1;
	}
}

public virtual bool isGunDestroyedSound()
{
	// True from the moment the third clip (clips[2]) is started until the fourth one starts.
	return currentAudioIndex == 3;
}
}
