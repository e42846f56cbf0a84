/*
 * Plays the character's sounds, each skipped while its AudioSource is disabled. Jump, wall-hit and
 * fall share that one source, so a new one cuts off the previous. Collect and death sounds go to a
 * short-lived object at the character's position, so they can overlap the others.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Guy/Guy Sound")]
public class GuySound : MonoBehaviour
{
	public AudioClip audioCollect;
	public AudioClip audioJump;
	public AudioClip audioWallHit;
	public AudioClip audioDieEnergy;
	public AudioClip audioDieJelly;
	public AudioClip audioFall;

	public void PlayCollect()
	{
		if (!audio.enabled)
		{
			return;
		}
		CreateSoundObject(audioCollect);
	}
	
	public void PlayJump()
	{
		if (!audio.enabled)
		{
			return;
		}
		audio.clip = audioJump;
		audio.Play();
	}
	
	public void PlayWallHit()
	{
		if (!audio.enabled)
		{
			return;
		}
		audio.clip = audioWallHit;
		audio.Play();
	}

	public void PlayDieEnergy()
	{
		if (!audio.enabled)
		{
			return;
		}
		CreateSoundObject(audioDieEnergy);
	}

	public void PlayDieJelly()
	{
		if (!audio.enabled)
		{
			return;
		}
		CreateSoundObject(audioDieJelly);
	}

	public void PlayFall()
	{
		if (!audio.enabled)
		{
			return;
		}
		audio.clip = audioFall;
		audio.Play();
	}

	private void Start()
	{
		ButtonSound.CheckAudio(gameObject);
	}

	private void CreateSoundObject(AudioClip clip)
	{
		// The temporary object is destroyed after 2 s, so longer clips are cut off.
		GameObject soundObject = new GameObject("sound collect");
		AudioSource source = soundObject.AddComponent<AudioSource>();
		soundObject.transform.position = transform.position;
		source.clip = clip;
		source.Play();
		Destroy(soundObject, 2f);
	}
}
