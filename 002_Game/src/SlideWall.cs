/*
 * Runs a wall the guy sticks to and slides down at 1.5 units per second. A tap pushes him off with
 * a wall jump, and he is pushed sideways when he leaves it. OnCollisionEnter catches a free,
 * unparented guy only if GlueWall.CheckCollisionDirection accepts the contact point against the
 * left and right offsets built in CalculateVectorCollision. The ScreenHit tap only sets mKeyDown,
 * which FixedUpdate uses and then clears every fixed step.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("Scripts/Slide Wall")]
public class SlideWall : MonoBehaviour {
	
	
	//steroid
	public static readonly float slideSpeed = 1.5f;
	
	
	public AudioClip audioIn;
	public AudioClip audioOut;
	
	
	
	// ------------------ PRIVATES --------------------
	private GameObject mGuy;
	
	//collegato grazie 
	private bool mKeyDown;
	
	//vettore collisione
	private Vector3 mCollisionVector;

	//vettori usati per il test guy collision
	private BoxCollider mBoxCollider;
	/// <summary>
	/// Offsets along local x at 40% of the collider width; for example, size.x 2 gives ±0.8.
	/// </summary>
	private Vector3 mLeftColl;
	private Vector3 mRightColl;

	
	// ------------------------ METHODS -------------------------
	public void PlayAudioIn() 
	{		
		if(!audio.enabled)
			return;

		audio.loop = false;
		audio.clip = audioIn;
		audio.Play();		
	}
	
	public void PlayAudioOut() 
	{
		if(!audio.enabled)
			return;		
		
		audio.loop = false;
		audio.clip = audioOut;	
		audio.Play();
	}
	
	public void SilencePlease() 
	{		
		audio.enabled = false;
	}
	
	public void FreeGuy() {
		mGuy = null;
	}
	
	/// <summary>
	/// Checks point c against the normal stored on the last catch.
	/// </summary>
	public bool IsGoodSide(Vector3 c,Vector3 n) 
	{
		return GlueWall.CheckCollisionDirection(gameObject, c, mCollisionVector, mLeftColl, mRightColl, GlueWall.Direction.both);
	}
	
	public void PauseGame() 
	{
		enabled = false;
	}
	
	public void UnPauseGame() 
	{
		enabled = true;
	}
	
	void Awake() 
	{		
		gameObject.tag = Tags.slideWall;
	}
	
	
	void Start() 
	{
		mGuy = null;
		mKeyDown = false;
		
		TakeAudio();
		// Runs in Start, after the BoxCollider that RequireComponent guarantees is present.
		CalculateVectorCollision() ;
		
		
		//------event tap ---------
		GameObject.FindWithTag(Tags.controler).GetComponent<ControlerPac>().ScreenHit += () => {
			mKeyDown = true;
		};
		
		ButtonSound.CheckAudio(gameObject);
	}
	
    void TakeAudio() 
	{        
        if(audioIn == null)
			audioIn = Resources.Load("glue_wall") as AudioClip;
		
		if(audioOut == null)
			audioOut = Resources.Load("glue_jump") as AudioClip;			
		
		
		gameObject.AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
	}
	
	void CalculateVectorCollision() {
		
		//casting collider
		mBoxCollider = (BoxCollider)collider;
		
		
		//40% of the width, left and right
		mLeftColl  = Vector3.left  * mBoxCollider.size.x * 0.4f;
		mRightColl = Vector3.right * mBoxCollider.size.x * 0.4f;
	}
	
	
	void FixedUpdate() {
		
		// The downward velocity is rewritten every fixed step, which replaces gravity and any
		// horizontal speed while the guy is held.
		if(mGuy != null) {
			
			//slide
			mGuy.rigidbody.velocity = Vector3.down * slideSpeed;
		
		
			// The x sign becomes ±1, and the jump goes the other way at 1.2 times moveSpeed with
			// jumpSpeed up; for example, a normal x of -0.98 gives +1.2 times moveSpeed.
			if(mKeyDown) {
				
			//---- fast sticky ------
				mCollisionVector.x = mCollisionVector.x < 0 ? -1 : 1;
				
				//shortvar
				GameObject o = mGuy;
				
				o.SendMessage("DisconnectTo",new Vector3(GuyMove.moveSpeed * 1.2f * (mCollisionVector.x * -1),GuyJumper.jumpSpeed));
				o.SendMessage("PlayAnimation",Animations.wallJump);
				
				PlayAudioOut();
				
				mGuy = null;
			}
		}
	
		
		
		mKeyDown = false;
	}
	
	
	void OnCollisionEnter(Collision c)
	{		
		// Three conditions: no guy is held, the collider is the guy, and he has no parent.
		if(mGuy == null)				
		if(c.collider.tag == Tags.guy)
		if(c.gameObject.transform.parent == null)
		{
			//collsion vector
			mCollisionVector = c.contacts[0].normal;
			
			//set collider
			mGuy = c.collider.gameObject;
			
			//unconnect
			mGuy.SendMessage("DisconnectParent");
			

			// A contact that fails the side test releases the guy right away, after
			// DisconnectParent has already been sent.
			if(!GlueWall.CheckCollisionDirection(gameObject,c.contacts[0].point,mCollisionVector, mLeftColl, mRightColl, GlueWall.Direction.both))
			{
				mGuy = null;
				return;
			}



			//if not already connectes
			if(!mGuy.GetComponent<GuyMove>().enabled) {
				
				//join
				mGuy.GetComponent<GuyMove>().JoinTo(transform,Animations.wall,mCollisionVector.x,0);
			
				PlayAudioIn();
			}
			else
				mGuy = null;		
		}
		
	}
	
	void OnCollisionExit(Collision c)
	{
		// Only the held guy triggers this, and he gets a horizontal push at moveSpeed, opposite to
		// the sign of the stored normal.
		if(mGuy == c.gameObject) {
			PlayAudioOut();
			mGuy.SendMessage("DisconnectTo", (mCollisionVector.x < 0 ? Vector3.right : Vector3.left) * GuyMove.moveSpeed);
		}
	}
}
