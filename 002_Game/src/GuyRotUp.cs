/*
 * Every frame, an unparented character is reset to identity rotation so it stays upright; while
 * parented, it may rotate with its parent.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Rotation Up")]
public class GuyRotUp : MonoBehaviour
{
	public float turnSpeed = 0.5f;
	private float mTurnValue;
	private Transform mTransform;
		
	private void Awake()
	{
		enabled = true;
		mTransform = transform;
	}

	void Update ()
	{
		if (mTransform.parent != null)
		{
			return;
		}
		Quaternion orientation = mTransform.rotation;
		if (orientation == Quaternion.identity)
		{
			return;
		}
		mTransform.rotation = Quaternion.identity;
	}
}
