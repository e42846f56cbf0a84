/*
 * Starts the guy's jumps: Jump sets his upward speed to jumpSpeed, keeps the horizontal one and
 * plays the jump sound. The rest is the flight state that GuyMove switches: freeFall while he
 * flies free of any holder, bounceEnvir while he falls off a floor.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Jumper")]
public class GuyJumper : MonoBehaviour
{
	public static readonly float jumpSpeed = 7f;

	public bool bounceEnvir;

	private bool mFreeFall;

	public bool freeFall
	{
		get
		{
			return mFreeFall;
		}
	}

	public void Jump()
	{
		Vector3 velocity = rigidbody.velocity;
		velocity.y = jumpSpeed;
		rigidbody.velocity = velocity;
		this.SendMessage("PlayJump");
	}

	public void StopMe()
	{
		mFreeFall = false;
	}

	public void Disconnect()
	{
		mFreeFall = true;
	}

	public void DisconnectJumper()
	{
		Disconnect();
	}

	public void ActiveFreeFall(bool active)
	{
		mFreeFall = active;
	}
}
