/*
 * A trigger volume kills the character on entry unless it is already dead, then stops every
 * screw-tagged object.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Wawe/Wave Die")]
[RequireComponent(typeof(BoxCollider))]
public class WaveDie : MonoBehaviour
{
	private void Start()
	{
		// Forced to be a trigger so it reports overlaps instead of blocking.
		collider.isTrigger = true;
	}
	
	private void OnTriggerEnter(Collider c)
	{
		if (c.tag == Tags.guy && !c.GetComponent<GuyHit>().IsDie)
		{
			c.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			
			GameObject[] os = GameObject.FindGameObjectsWithTag(Tags.screw);
			foreach (GameObject o in os)
			{
				o.SendMessage("StopMove");
			}
		}
	}
}
