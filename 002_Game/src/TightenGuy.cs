/*
 * Draws the guy that a RotateBox holds toward the middle of the side he sits on. ComeOn gets the
 * unit axis, in the box's local space, that points from his offset to that middle; Update moves
 * him along it until his offset along the axis, in world-sized units, is within catchRay, and
 * lets go when he is no longer the box's child.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Rotate Box/Tighten Guy")]
public class TightenGuy : MonoBehaviour {

	//velocita in unita al secondo
	public float speed = 2f;

	private Transform mGuy;
	private Vector3 mDirection;
	private float mCatchRay;

	public void ComeOn(GameObject guy, Vector3 direction, float catchRay)
	{
		mGuy = guy.transform;
		mDirection = direction;
		mCatchRay = catchRay;
		enabled = true;
	}

	void Awake()
	{
		enabled = false;
	}

	void Update()
	{
		if(mGuy == null || mGuy.parent != transform) {
			mGuy = null;
			enabled = false;
			return;
		}

		Vector3 scale = transform.lossyScale;
		Vector3 offset = mGuy.localPosition;
		offset.Scale(scale);

		if(Mathf.Abs(Vector3.Dot(offset, mDirection)) <= mCatchRay) {
			enabled = false;
			return;
		}

		Vector3 step = mDirection * (speed * Time.deltaTime);
		step.Scale(new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z));
		mGuy.localPosition += step;
	}
}
