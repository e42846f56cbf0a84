/*
 * Drives the character's horizontal walk on a rigidbody while this component is enabled; when it
 * is disabled, the character is airborne, attached or stopped. FixedUpdate forces x velocity from
 * walkDirection and the jelly factor, and turns the character around after 0.1 s with no
 * horizontal motion. It hands off to a fall or a jump when the floor is lost or a screen hit
 * arrives. Collision callbacks track the current floor in mWalkFlor and turn the character at
 * walls. The Join and Disconnect methods parent the character to other objects and release it with
 * a new velocity, informing GuyJumper and the old parent by message.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Move")]
public class GuyMove : MonoBehaviour
{
	public enum GuyWalkDirection
	{
		/// <summary>
		/// Values are used as signs: casting to int gives -1 or 1, which multiplies the speed and
		/// is negated to turn around.
		/// </summary>
		left = -1,right = 1
	}
	

	public static readonly float moveSpeed = 3.7f;
	public static readonly float drag = 0.5f;
	public GuyWalkDirection walkDirection = GuyWalkDirection.left;
	
	private bool mKeyDown;
	private Rigidbody mBody;
	private bool mLockAndSloow;
	private float mSlowMove = 1f;
	private GameObject mDoingFallGroundParticle;

	private GameObject mWalkFlor;

	private bool mDontChangeDirectionWalk;
	private float mStopMoveCounter;

	private bool mGamePause;
	private Vector3 mBuffVelocity;
	

	public void Move()
	{
		enabled = true;
	}
		
	public void StopMe()
	{
		enabled = false;
	}
	
	
	/// <summary>
	/// Only the sign of oxDirection matters; zero keeps the current direction, and while parented
	/// to a glue or slide wall the direction is locked.
	/// </summary>
	public void WalkDirection(float oxDirection)
	{
		if (oxDirection == 0f)
		{
			return;
		}
		Transform parent = transform.parent;
		if (parent != null)
		{
			if (parent.tag == Tags.glueWall || parent.tag == Tags.slideWall)
			{
				return;
			}
		}
		// Example: oxDirection -0.3 gives left (-1), 2 gives right (1).
		walkDirection = (GuyWalkDirection)((oxDirection < 0) ? -1 : 1);
		this.SendMessage("AnimationDirection", walkDirection);
	}


	
	/// <summary>
	/// A factor of 0.4 cuts walk speed from 3.7 to 1.48, and mLockAndSloow blocks jumping in
	/// FixedUpdate until JellySlowOff.
	/// </summary>
	public void JellySlowOn()
	{
		mLockAndSloow = true;
		mSlowMove = 0.4f;
		this.SendMessage("SlowAnimation");
	}

	public void JellySlowOff()
	{
		mLockAndSloow = false;
		mSlowMove = 1f;
		this.SendMessage("UnslowAnimation");
	}

	
	/// <summary>
	/// StopMe is broadcast first, so every component with a StopMe handler, this one included,
	/// halts; gravity off and zero velocity then let the character simply move with pParent.
	/// </summary>
	public void JoinTo(Transform pParent, string pAnimation, float pAnimationDirection, float pWalkDirection)
	{
		this.SendMessage("StopMe");
		
		mBody.velocity = Vector3.zero;
		mBody.useGravity = false;
		transform.parent = pParent;
		
		GuyAnim guyAnim = GetComponent<GuyAnim>();
		guyAnim.PlayAnimation(pAnimation);
		guyAnim.AnimationDirection(pAnimationDirection);
		this.WalkDirection(pWalkDirection);
	}

	public void DisconnectAll()
	{
		this.SendMessage("StopMe");
		GetComponent<GuyJumper>().Disconnect();
		DisconnectParent();
	}
	
	/// <summary>
	/// Walking stays disabled until CheckDirectionCollision finds a floor contact and re-enables
	/// it; the character faces along newSpeed.x.
	/// </summary>
	public void DisconnectTo(Vector3 newSpeed)
	{
		this.SendMessage("StopMe");
		mBody.velocity = newSpeed;
		mBody.useGravity = true;
		enabled = false;
		GetComponent<GuyJumper>().Disconnect();
		DisconnectParent();
		WalkDirection(newSpeed.x);
	}


	public void DisconnectToJumper(Vector3 newSpeed)
	{
		this.SendMessage("StopMe");
		mBody.velocity = newSpeed;
		mBody.useGravity = true;
		enabled = false;
		
		GetComponent<GuyJumper>().DisconnectJumper();
		DisconnectParent();
		WalkDirection(newSpeed.x);
	}

	/// <summary>
	/// Unlike DisconnectTo, this leaves to GuyJumper the start of the jump, with free fall switched
	/// off first.
	/// </summary>
	public void DisconnectToJump(Vector3 newSpeed)
	{
		this.SendMessage("StopMe");
		mBody.velocity = newSpeed;
		mBody.useGravity = true;		
		DisconnectParent();
		WalkDirection(newSpeed.x);
		
		GuyJumper jumper = GetComponent<GuyJumper>();
		jumper.ActiveFreeFall(false);
		jumper.Jump();
	}

	/// <summary>
	/// Unlike DisconnectParent, this keeps transform.parent and only asks the parent to release the
	/// character and turns gravity off.
	/// </summary>
	public void BubbleUsed()
	{
		if (transform.parent != null)
		{
			transform.parent.SendMessage("FreeGuy", SendMessageOptions.DontRequireReceiver);
		}
		rigidbody.useGravity = false;
	}

	/// <summary>
	/// The parent is told before unparenting, because afterwards transform.parent is null and the
	/// message could not reach it.
	/// </summary>
	public void DisconnectParent()
	{
		if (transform.parent != null)
		{
			transform.parent.SendMessage("FreeGuy", SendMessageOptions.DontRequireReceiver);
		}
		transform.parent = null;
	}

	
	public GuyHit Hit
	{
		get
		{
			if (guyHit == null)
			{
				guyHit = GetComponent<GuyHit>();
			}
			return guyHit;
		}
	}
	private GuyHit guyHit = null;



	/// <summary>
	/// Re-enables walking and takes the collider within 0.1 below as floor; with nothing there,
	/// mWalkFlor becomes this object itself, which keeps it non-null so FixedUpdate does not start
	/// a fall.
	/// </summary>
	public void FindWalkFlor()
	{
		enabled = true;
		RaycastHit hit;
		Physics.Raycast(transform.position, Vector3.down, out hit, 0.1f);
		if (hit.collider != null)
		{
			mWalkFlor = hit.collider.gameObject;
		}else
		{
			mWalkFlor = this.gameObject;
		}
	}


	/// <summary>
	/// FixedUpdate returns early while paused, and UnPauseGame restores the velocity stored here.
	/// </summary>
	public void PauseGame()
	{
		mGamePause = true;
		mBuffVelocity = rigidbody.velocity;
		rigidbody.Sleep();
	}

	public void UnPauseGame()
	{
		mGamePause = false;
		rigidbody.WakeUp();
		rigidbody.velocity = mBuffVelocity;
	}

	private void Awake()
	{
		enabled = true;
		mKeyDown = false;
		mBody = rigidbody;

		RaycastHit hit;
		// Uses a longer 0.5 ray than FindWalkFlor to pick the starting floor.
		if (Physics.Raycast(transform.position, Vector3.down, out hit, 0.5f))
		{
			mWalkFlor = hit.collider.gameObject;
		}
	}

	private void Start()
	{
		// Screen hits only set a flag that the next FixedUpdate consumes. Turn hits reverse
		// direction while walking, except within retreatTimeWoll after a wall turn, so a tap right
		// after bouncing off a wall does not undo the bounce.
		ControlerPac controler = GameObject.FindWithTag(Tags.controler).GetComponent<ControlerPac>();
		controler.ScreenHit += delegate() {
			mKeyDown = true;
		};
		controler.TurnHit += delegate() {
			if (enabled)
			{
				if (retreatTimeWoll <= 0f)
				{
					WalkDirection(-(int)walkDirection);
				}
			}
		};

		WalkDirection((int)walkDirection);

		
		mDoingFallGroundParticle = GameObject.FindWithTag("ParticleGuyFall");
	}

	private void OnEnable()
	{
		mBody.drag = drag;
		mKeyDown = false;

		// After a fall or jump the flag skips this once, so the direction chosen in the air is
		// kept; otherwise the direction follows the current x velocity.
		if (!mDontChangeDirectionWalk)
		{
			this.WalkDirection(mBody.velocity.x);
		}
		mDontChangeDirectionWalk = false;

		this.SendMessage("PlayAnimation", Animations.run);
		
		GetComponent<GuyJumper>().bounceEnvir = false;
		
		if (mDoingFallGroundParticle != null)
		{
			// A copy of the tagged particle object is spawned half a unit below, its child systems
			// are played, and the copy is destroyed after 1 s.
			GameObject obj = (GameObject)Instantiate(mDoingFallGroundParticle, 
			                                         transform.position + Vector3.down * 0.5f, 
			                                         Quaternion.identity);
			foreach (Transform child in obj.transform)
			{
				child.GetComponent<ParticleSystem>().Play();
			}
			
			Destroy(obj, 1f);
		}
	}


	private void FixedUpdate()
	{
		if (mGamePause)
		{
			return;
		}
		Vector3 velocity = mBody.velocity;

		// fix for finger walk out 
		if (velocity.x == 0)
		{
			// Accumulates time with no horizontal motion, such as when blocked; from 0.1 s on, the
			// direction is reversed.
			mStopMoveCounter += Time.deltaTime;
			if (mStopMoveCounter >= 0.1)
			{
				WalkDirection(-(int)walkDirection);
			}
		}else
		{
			mStopMoveCounter = 0f;
		}

		// Example: walking left in jelly gives -1 * 3.7 * 0.4 = -1.48; y is left as it is, so
		// gravity still acts.
		velocity.x = (int)walkDirection * (moveSpeed * mSlowMove);
		mBody.velocity = velocity;

		// waitForFall, set to 0.05 s in OnCollisionExit, delays the fall, so short gaps between
		// adjacent floor pieces do not stop walking.
		if (mWalkFlor == null)
		{
			if (waitForFall <= 0f)
			{
				enabled = false;
				mWalkFlor = null;
				mDontChangeDirectionWalk = true;
				this.SendMessage("PlayAnimation", Animations.fall);
				
				GetComponent<GuyJumper>().bounceEnvir = true;
			}else
			{
				waitForFall -= Time.deltaTime;
			}
		}

		// A jump request is dropped while in jelly, and mKeyDown is cleared every step, so a tap
		// never carries over.
		if (mKeyDown && !mLockAndSloow)
		{
			mWalkFlor = null;
			enabled = false;
			mDontChangeDirectionWalk = true;
			this.SendMessage("Jump");
		}
		mKeyDown = false;
		
		if (retreatTimeWoll > 0f)
		{
			retreatTimeWoll -= Time.deltaTime;
		}
	}
	
	private float waitForFall;
	private readonly float waitTime = 0.05f;


	/// <summary>
	/// Once dead, collisions are ignored. Enemies, spirals, rotating boxes and track zones stop the
	/// character; slide and glue walls stop it only on their good side, and a slide wall only when
	/// it is already airborne. Jumpers that do not bounce it are tested as if upright; other
	/// contacts are tested against the collider's own down until one counts.
	/// </summary>
	private void OnCollisionEnter(Collision c)
	{
		if (Hit.IsDie)
		{
			return;
		}

		string tagObject = c.collider.tag;


		if (tagObject == Tags.enemy || tagObject == Tags.spiral || tagObject == Tags.rotateBox)
		{
			this.SendMessage("StopMe");
			return;
		}else
		if (tagObject == Tags.slideWall)
		{
			SlideWall wall = c.gameObject.GetComponent<SlideWall>();

			if (wall.IsGoodSide(c.contacts[0].point, -c.contacts[0].normal))
			{
				if (enabled == false)
				{
					this.SendMessage("StopMe");
				}
				return;
			}
		}else
		if (tagObject == Tags.glueWall)
		{
			GlueWall wall = c.gameObject.GetComponent<GlueWall>();

			if (wall.IsGoodSide(c.contacts[0].point, -c.contacts[0].normal))
			{
				this.SendMessage("StopMe");
				return;
			}
		}else
		if (tagObject == Tags.jumper)
		{
			Jumper jumper = c.gameObject.GetComponent<Jumper>();
			
			if (jumper.IsJumped(c.contacts[0], -c.contacts[0].normal))
			{
				return;
			}else
			{
				CheckDirectionCollision(c, c.contacts[0], Vector3.down);
				return;
			}
		}else
		if (tagObject == Tags.track)
		{
			Track track = c.gameObject.GetComponent<Track>();
			if (track.isTrackZone)
			{
				this.SendMessage("StopMe");
				return;
			}
		}

		foreach (ContactPoint contact in c.contacts)
		{
			if (CheckDirectionCollision(c, contact, c.gameObject.transform.rotation * Vector3.down))
			{
				break;
			}
		}
	}

	/// <summary>
	/// On leaving the current floor, it probes 0.2 below the first contact for a different floor
	/// that is not a slide wall; without one, or with no contact points, the fall countdown starts.
	/// </summary>
	private void OnCollisionExit(Collision c)
	{		
		if (c.gameObject == mWalkFlor)
		{
			GameObject lastWalkFloor = mWalkFlor;
			mWalkFlor = null;
			
			if (c.contacts.Length == 0)
			{
				waitForFall = waitTime;
				return;
			}
			
			RaycastHit hit;
			if (Physics.Raycast(c.contacts[0].point, Vector3.down, out hit, 0.2f))
			{
				if (hit.collider.gameObject.tag != Tags.slideWall && hit.collider.gameObject != lastWalkFloor)
				{
					mWalkFlor = hit.collider.gameObject;
				}
			}
			
			if (mWalkFlor == null)
			{
				waitForFall = waitTime;
			}
		}
	}

	private float retreatTimeWoll;

	/// <summary>
	/// Classifies a contact by the angle between vDown and the direction from the character to the
	/// contact point. Example: a contact straight to the side is 90° and counts as a wall; the
	/// character turns away along the normal, and turn taps are blocked for 0.2 s. An angle of 50°
	/// or less counts as floor, and if airborne the jumper is stopped and walking resumes. Returns
	/// true when the contact was handled.
	/// </summary>
	private bool CheckDirectionCollision(Collision c, ContactPoint cp, Vector3 vDown)
	{
		Vector3 vDirect = (cp.point - transform.position);
		
		float angleDirection = Vector3.Angle(vDown, vDirect);

		if (angleDirection >= 50f && angleDirection <= 135f)
		{
			WalkDirection(cp.normal.x);
			if (!enabled)
			{
				this.SendMessage("PlayWallHit");
			}else
			{
				Vector3 velAfterWallHit = mBody.velocity;
				// Example: a y of 1.5 or -1.5 both become -3, pressing the walking character down
				// after the wall hit.
				velAfterWallHit.y = Mathf.Abs(velAfterWallHit.y) * -2f;
				mBody.velocity = velAfterWallHit;
			}
			retreatTimeWoll = 0.2f;
			return true;
		}else
		if (angleDirection <= 50)
		{
			mWalkFlor = c.gameObject;
			if (!enabled)
			{
				GetComponent<GuyJumper>().StopMe();
				
				enabled = true;
				this.SendMessage("PlayFall");
				return true;
			}
		}
		return false;
	}
	



}
