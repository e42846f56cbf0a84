/*
 * Plays a shot death on a separate object. ShotDie moves it to the character and enables it; Start
 * then launches the rigidbody backward, upward and away from the hit side, and Update spins the
 * Hero child around it at 450° per second.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Shot Die")]
public class GuyShotDie : MonoBehaviour
{
	private Transform mMeshRotation;
	private float mRotationDirection;
	private GameObject mGuy;

	public void ShotDie()
	{
		if (mGuy == null)
		{
			mGuy = GameObject.FindWithTag(Tags.guy);
		}
		transform.position = mGuy.transform.position;
		enabled = true;		
	}
	
	private void Awake()
	{
		tag = Tags.shotDie;
		// Starting disabled delays Start, which reads mGuy, until ShotDie has set it and enabled
		// the component.
		enabled = false;
	}

	private void Start()
	{
		float oDirect = -mGuy.GetComponent<GuyHit>().hitDirection;
		Vector3 vSpeed = Vector3.right * oDirect * GuyJumper.jumpSpeed * 0.5f;
		mRotationDirection = vSpeed.x < 0 ? 1 : -1;
		mMeshRotation = transform.FindChild("Hero");
		rigidbody.velocity = Vector3.back * 5f + Vector3.up * GuyJumper.jumpSpeed * 0.7f + vSpeed;
		rigidbody.useGravity = true;
	}
	

	
	private void Update()
	{
		mMeshRotation.RotateAround(transform.position, Vector3.forward, 450f * Time.deltaTime * mRotationDirection);
	}
}
