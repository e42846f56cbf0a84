/*
 * Plays the AudioSource once after delayTime seconds, then stops updating; it stops at Start if
 * ButtonSound.CheckAudio leaves the source disabled.
 */
using UnityEngine;

public class DelaySoundPlay : MonoBehaviour
{
	public float delayTime;
	
	void Awake()
	{
		enabled = true;	
	}
	
	void Start () {
		audio.playOnAwake = false;
		ButtonSound.CheckAudio(gameObject);
		
		if( !audio.enabled ) 
			enabled = false;
	}
	
	void Update ()
	{
		delayTime -= Time.deltaTime;
		if( delayTime <= 0 ) {
			audio.Play();
			enabled = false;
		}
	}
}
