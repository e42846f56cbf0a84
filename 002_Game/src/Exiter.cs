/*
 * A trigger whose first guy contact sends NextLevel to the guy and any time-attack GUI; mLock
 * blocks repeats.
 */
using UnityEngine;

public class Exiter : MonoBehaviour
{
	private bool mLock;
	
	void Awake()
	{
		collider.isTrigger = true;
		mLock = false;
	}
	
	void OnTriggerEnter( Collider c )
	{
		if( (!mLock) && c.tag == Tags.guy )
		{
			mLock = true;
			c.gameObject.SendMessage("NextLevel");
			GameObject g = GameObject.FindWithTag(Tags.guiTimeAtack);
			if( g!= null )
				g.SendMessage("NextLevel");
		}
	}
}
