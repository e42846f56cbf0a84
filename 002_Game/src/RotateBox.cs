/*
 * Runs a box that stands still for timeStop seconds and then turns 90 degrees about z, catches the
 * guy when he touches it, and throws him off when the screen is tapped while the box is still.
 * Update runs the stop/rotation timer. OnCollisionEnter turns the guy to face out from the nearest
 * side, joins him and may call TightenGuy.ComeOn. The ScreenHit event only raises mKeyDown;
 * FixedUpdate reads it, throws the guy if the box is stopped, then clears it on every fixed step.
 * mGuy is the only shared state; FreeGuy and a throw clear it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(TightenGuy))]
[AddComponentMenu("Scripts/Rotate Box/Rotate Box")]

public class RotateBox : MonoBehaviour {

  
	public AudioClip audioIn;
	public AudioClip audioOut;
	
	// ------------------------- PUBLICI ----------------------
	
	//rotation speed grade
	public float rotateSpeed = 1200;	
	
	//time stop
	public float timeStop = 3.0f;	
	
	//rotating
	public bool rotating = true;
	
	//free ray quando scegli come prenderlo
	public float catchRay = 0.6f;



	// ----------------------------- PRIVATI ---------------------------


	//collegati
	private GameObject mGuy;

	
	//stati della box
	private enum State
	{       
		stop,     //fermo
		rotation, //rotazione
	};
	private State mState;
	
	private bool mKeyDown;
	private float mTimeCount;
	private float mRotate;
	
	//posizione della box al passo fisico precedente
	private Vector3 mLastPosition;
	
	
	
	// ---------------------------- METODI -----------------------------
	public void PlayAudioIn() 
	{		
		// Does nothing once SilencePlease has disabled the AudioSource; PlayAudioOut follows the
		// same rule.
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
	/// Turning off enabled stops Update and FixedUpdate, so the timer, rotation and throw freeze,
	/// but Unity still delivers collision callbacks to a disabled script.
	/// </summary>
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
		gameObject.tag = Tags.rotateBox;
	}
	
	
	void Start()
	{
		// The first turn starts a full timeStop after Start.
		mTimeCount = timeStop;
		mRotate    = 0;
		
		mState 	  = State.stop;
		
		mGuy      = null;
		mKeyDown  = false;
		
		TakeAudio();
		
		
		// A tap only sets the flag here; FixedUpdate acts on it so the throw uses physics-step
		// positions.
		GameObject.FindWithTag(Tags.controler).GetComponent<ControlerPac>().ScreenHit += () => {
			mKeyDown = true;
		};
		
		ButtonSound.CheckAudio(gameObject);
	}
	
	void TakeAudio() 
	{
		
		// Clips left empty in the inspector fall back to Resources assets, and the AudioSource is
		// added at run time, so the audio property refers to it.
		if(audioIn == null)
			audioIn = Resources.Load("glue") as AudioClip;

		if(audioOut == null)
			audioOut = Resources.Load("glue_jump") as AudioClip;		
		
		
		gameObject.AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
	}
	
	
	/// <summary>
	/// dM is how far the box moved since the previous fixed step, because mLastPosition still holds
	/// that step's position at this point.
	/// </summary>
	void FixedUpdate()
	{
		//reacion though me
		Vector3 dM = transform.position - mLastPosition;
		
		
		// A throw needs all three: the box is stopped, a guy is held, and a tap came since the
		// last fixed step.
		if(mState == State.stop)
			if (mGuy != null)
				if(mKeyDown)
				{	
					mGuy.SendMessage("DisconnectTo",GetThrowVelocity(dM)); //throw
					mGuy = null;
				}

		
		
		mLastPosition = transform.position;
		// The tap is cleared even when no throw happened, so a tap made during rotation is dropped
		// and not stored for later.
		mKeyDown = false;
	}
	
	
	
	Vector3 GetThrowVelocity(Vector3 dM) 
	{
		Vector3 velocity;				



		// Throws sideways when the guy sits mostly left or right of the centre (|x| > 0.7 of the
		// unit offset); every other case, including a guy below the box, sends him straight up.
		Vector3 distance = (mGuy.transform.position - transform.position).normalized;

		//voglio tirane via sparata lat.
		if(Mathf.Abs(distance.x) > 0.7f) {
			
			// The sideways case uses 2.5 times GuyMove.moveSpeed in the offset's x sign; for
			// example, with a normalized offset of (-0.9, 0.4), x is -0.9 times moveSpeed times
			// 2.5 and y is 0.05.
			mGuy.rigidbody.velocity = new Vector3(distance.x * GuyMove.moveSpeed * 2.5f , 0.05f);
		
		//sopra o sotto til su o giu
		} else {
			
			mGuy.rigidbody.velocity = Vector3.up * GuyJumper.jumpSpeed;
		}
			
		velocity = mGuy.rigidbody.velocity;
		
		// Only a sideways throw restores the walk direction stored when the guy was caught.
		if(Mathf.Abs(velocity.x) > 0)
			mGuy.GetComponent<GuyMove>().WalkDirection((int)lastWalkDir);
		
		//aggiungo il dM perche mi sto ancoran movendo (fisica da me)
		velocity += dM * 30;
		
		// dM times 30 adds the box's own movement to the velocity passed to DisconnectTo.
		return velocity;
	}

	
	
	
	//direzione cammino 
	GuyMove.GuyWalkDirection lastWalkDir;

	
	//update principale
	void Update()
	{
		// The stop state counts down only while rotating is true, so a box with rotating false
		// never turns.
		switch(mState)
		{
			
		//------------------------------ STATE STOP --------------------------------
		case State.stop:
	
			if(rotating)
			{				
				mTimeCount -= Time.deltaTime;
	
				if(mTimeCount <= 0)
				{
					mState  = State.rotation;
					mRotate = 0;
				}
			}

		break;
		
		
		//------------------------------ STATE ROTATION ----------------------------
		case State.rotation:
				
			//step di rotazione			
			float step = rotateSpeed * Time.deltaTime;
			// mRotate gathers the turn made in this step so the step that crosses 90 can be
			// trimmed.
			mRotate += step;
			
			//ho raggiunto 90... rimetto stop
			if(Mathf.Abs(mRotate) >= 90)
			{
				// The last step is shortened so each turn totals exactly 90; for example, at 1200
				// degrees per second and deltaTime 0.02 each step is 24, three steps give 72, the
				// fourth gives 96, and errore = 24 - 6 = 18, so the rotation stops at 90.
				mTimeCount = timeStop;
				mState = State.stop;
				
				float errore = Mathf.Abs(step) - (Mathf.Abs(mRotate) - 90);
				// Puts back the sign that the absolute values removed, for a negative rotateSpeed.
				float dir    = rotateSpeed < 0 ? -1 : 1;
				
				transform.Rotate(0,0,errore * dir);
			}
			//ruoto il cubo		
			else
				transform.Rotate(0,0,step);
	
		break;
			
		}
	}

	
	
	
	/// <summary>
	/// A guy is caught only when none is held. The face whose world direction makes the smallest
	/// angle with the guy's offset is chosen, and ties go in the order left, right, up, down.
	/// </summary>
	void OnCollisionEnter(Collision c)
	{
		//attravversio solo se appiccicato guy e non ti stai muovendo
		if(mGuy == null)
			if(c.collider.tag == Tags.guy)
			{
				mGuy = c.collider.gameObject;
				
				
				//ancoro
				mGuy.SendMessage("DisconnectParent");

				Transform guyTransform = mGuy.transform;
				
				//deve guardare fuori dal box
				Vector3 distance = (guyTransform.position - transform.position).normalized;
				
				float left, right, up, down;
				
				left  = Mathf.Abs(Vector3.Angle(transform.rotation * Vector3.left ,distance));
				right = Mathf.Abs(Vector3.Angle(transform.rotation * Vector3.right,distance));
				up    = Mathf.Abs(Vector3.Angle(transform.rotation * Vector3.up   ,distance));
				down  = Mathf.Abs(Vector3.Angle(transform.rotation * Vector3.down ,distance));
				
				Vector3 choose = transform.rotation * Vector3.right;
				
				if( left <= right && left <= up && left <= down) {
					choose = transform.rotation * Vector3.left;
					
				} else if (right <= left && right <= up && right <= down) {
					choose = transform.rotation * Vector3.right;	

				} else if (up <= left && up <= right && up <= down) {
					choose = transform.rotation * Vector3.up;
	
				} else  if (down <= left && down <= right && down <= up) {
					choose = transform.rotation * Vector3.down;
				}
				
				// The next statement turns the guy so his local up points along the chosen face
				// direction: the -90 about z maps up to right, then FromToRotation maps right to
				// choose.
				lastWalkDir = mGuy.GetComponent<GuyMove>().walkDirection;
				
				//dai
				guyTransform.rotation = Quaternion.FromToRotation(Vector3.right,choose)
										* Quaternion.AngleAxis(-90,Vector3.forward);
				
				
				
				//join	colpo di rotazione
				mGuy.GetComponent<GuyMove>().JoinTo(transform,Animations.stuff,0,rotating ? -rotateSpeed : 0);
				
				
				
				PlayAudioIn();				
				
				// Runs after JoinTo, so mGuy's localPosition is read after the join.
				CheckGlueDirection();
			}

	}
	
	
	/// <summary>
	/// Plays for any guy-tagged collider that leaves, held or not.
	/// </summary>
	void OnCollisionExit(Collision c)
	{
		
		if(c.collider.tag == Tags.guy) {
			PlayAudioOut();
		}
			
	}


#region scewd_eyes_utils

	/// <summary>
	/// Finds the side the guy is on in local terms. It then takes his offset along that side and,
	/// if it is beyond catchRay, reduces it to a unit axis. For example, a scaled offset of (0.55,
	/// 0.8) on the right side gives (0, 1, 0), and ComeOn receives (0, -1, 0). An offset of 0.3
	/// gives zero, and ComeOn is not called.
	/// </summary>
	private void CheckGlueDirection() 
	{
		Vector3 distance = mGuy.transform.localPosition;
		
		// lossyScale turns the local offset into world-sized units before it is compared with
		// catchRay.
		distance.Scale(transform.lossyScale);

		float left  = Mathf.Abs(Vector3.Angle(Vector3.left, distance));
		float right = Mathf.Abs(Vector3.Angle(Vector3.right,distance));
		float up    = Mathf.Abs(Vector3.Angle(Vector3.up,   distance));
		float down  = Mathf.Abs(Vector3.Angle(Vector3.down, distance));
		
		//in x
		if( left <= right && left <= up && left <= down) {

			float abs = Mathf.Abs(distance.y);

			if(abs > catchRay) {
				distance.y /= abs;
				distance.x = 0;
				distance.z = 0;
			} else {
				distance = Vector3.zero;
			}

		} else if (right <= left && right <= up && right <= down) {			

			float abs = Mathf.Abs(distance.y);

			if(abs > catchRay) {
				distance.y /= abs;
				distance.x = 0;
				distance.z = 0;
			} else {
				distance = Vector3.zero;
			}
			
		//in y
		} else if (up <= left && up <= right && up <= down) {

			float abs = Mathf.Abs(distance.x);
			
			if(abs > catchRay) {
				distance.x /= abs;
				distance.y = 0;
				distance.z = 0;
			} else {
				distance = Vector3.zero;
			}
	
		} else if (down <= left && down <= right && down <= up) {

			float abs = Mathf.Abs(distance.x);
			
			if(abs > catchRay) {
				distance.x /= abs;
				distance.y = 0;
				distance.z = 0;
			} else {
				distance = Vector3.zero;
			}
		}
		
		if (distance != Vector3.zero) {
			GetComponent<TightenGuy>().ComeOn(mGuy, distance * -1, catchRay);
		}
		
	}

#endregion


}
