/*
 * Shows the Trail child's TrailRenderer briefly. After 0.5 s, HideStreak starts a countdown from 1
 * in Update that shrinks the trail time to zero over half a second, then disables the trail and
 * the component; death turns it off at once.
 */
using UnityEngine;

public class GuyStreak : MonoBehaviour
{
	private TrailRenderer streak;
	private float hide = -1f;

	public void DieShot()
	{
		TurnOff();
	}
	
	public void Die()
	{
		TurnOff();
	}

	public void ShowStreak()
	{
		enabled = true;
		if (streak != null)
		{
			streak.enabled = true;	
			 
			streak.time = 1f;
		}
		hide = -1f;
		
		CancelInvoke("HideStreak");
		Invoke("HideStreak", 0.5f);
	}
	
	public void HideStreak()
	{
		hide = 1f;
	}

	private void Awake()
	{
		Transform trans = transform.FindChild("Trail");
		if (trans != null)
		{
			streak = trans.GetComponent<TrailRenderer>();	
		}
	}

	private void Start()
	{
		hide = -1f;
		Invoke("HideStreak", 0.5f);
	}
	
	private void Update()
	{
		// A negative hide means no fade is running.
		if (hide < 0)
		{
			return;
		}
		hide -= Time.deltaTime * 2f;
		if (streak != null)
		{
			streak.time = hide * 0.5f;
		}
		
		if (hide <= 0)
		{
			TurnOff();
		}
	}

	private void TurnOff()
	{
		if (streak != null)
		{
			streak.enabled = false;
		}
		enabled = false;
	}
}
