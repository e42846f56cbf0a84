/*
 * Waits offsetTime seconds, then plays this object's legacy animation and disables itself; does
 * nothing if it auto-plays.
 */
using UnityEngine;

public class AnimatorOffsetPlay : MonoBehaviour
{
	public float offsetTime = 2.0f;
	
	public void Start()
	{
		if( animation && animation.playAutomatically )
			enabled = false;
	}
	
	public void Update()
	{
		offsetTime -= Time.deltaTime;
		if( offsetTime <= 0 )
		{
			enabled = false;
			if( animation ) animation.Play();
		}
	}
}
