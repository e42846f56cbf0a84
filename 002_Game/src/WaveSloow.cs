/*
 * A jelly trigger zone: entering sends JellySlowOn to the character and plays a touch sound, and
 * leaving sends JellySlowOff and an out sound. Start makes the collider a trigger, loads default
 * clips from Resources when unset, and adds the AudioSource that both players use.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Wawe/Wave Sloow")]
[RequireComponent(typeof(BoxCollider))]
public class WaveSloow : MonoBehaviour
{
	public AudioClip audioIn;
	public AudioClip audioOut;

	private Collider mCollider;

	public void PlayAudioIn()
	{
		if (!audio.enabled)
		{
			return;
		}
		audio.loop = false;
		audio.clip = audioIn;
		audio.Play();
	}

	public void PlayAudioOut()
	{
		if (!audio.enabled)
		{
			return;
		}
		audio.loop = false;
		audio.clip = audioOut;
		audio.Play();
	}
	
	private void Start()
	{
		mCollider = collider;
		mCollider.isTrigger = true;
	
		if (audioIn == null)
		{
			audioIn = Resources.Load("jelly_touch") as AudioClip;
		}
		if (audioOut == null)
		{
			audioOut = Resources.Load("jelly_out") as AudioClip;
		}
		gameObject.AddComponent(typeof(AudioSource));
		// With playOnAwake off, the source only plays from PlayAudioIn and PlayAudioOut.
		audio.playOnAwake = false;
		
		ButtonSound.CheckAudio(gameObject);
	}
	
	private void OnTriggerEnter(Collider c)
	{
		if (c.tag == Tags.guy)
		{
			c.SendMessage("JellySlowOn");
			PlayAudioIn();
		}
	}
	
	private void OnTriggerExit(Collider c)
	{
		if (c.tag == Tags.guy)
		{
			c.SendMessage("JellySlowOff");
			PlayAudioOut();
		}
	}
}
