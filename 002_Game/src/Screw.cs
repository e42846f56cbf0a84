/*
 * Runs screws that, once the guy comes within 1.5 units, keep flying at him until the trigger
 * collects them. Each pickup adds to a static count shared by every screw, plays a sound, and
 * leaves a particle burst that is destroyed after 2 seconds. ScrewCount resets the count, and the
 * scene totals are read from an object named "screw count", with 30 when it is missing.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Screw")]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Screw : MonoBehaviour {
	
	//---------------------- PUBLIC --------------------------
	
	//steroid
	/// <summary>
	/// The speed is negative because vDir points from the guy to the screw, so -10.5 times the unit
	/// vector moves the screw toward him.
	/// </summary>
	public static readonly float speed    = -10.5f;
	public static readonly float distance = 1.5f;

	
	
	//-------------------------- PRIVATE -------------------------------
	private static int                mScrewCount;
	/// <summary>
	/// The burst template is static, so the last screw whose Start finds a tagged particle object
	/// sets it for all screws.
	/// </summary>
	private static ParticleSystem 	  mDoing;
	
	
	private static bool lockClean;

	private GameObject mGuy;
	private Transform  mGuyTransform;
	
	private bool mGoGuy;
	
	// ------------------- GET AND SET --------------------------
	public static int screwCount { get {return mScrewCount;}}
	public static int screwAllScene {
		get {
			// Returns 30 when the object or its ScrewCount component is absent.
			GameObject o = GameObject.Find("screw count");
			
			if(o == null || o.GetComponent<ScrewCount>() == null)
				return 30;
			
			return o.GetComponent<ScrewCount>().count;
		}
	}
	public static int buffScrewAll {
		get { 
			GameObject o = GameObject.Find("screw count");

			if(o == null)
				return 30;
					
			return o.GetComponent<ScrewCount>().count;
		
		}
	}
	
	public static int buffScrewCount { get {return mScrewCount;}}


	// ------------------ PUBLIC METHODS -----------------------
	public static void ClearStart() {
		mScrewCount = 0;
	}

	public void StopMove() {
		enabled = false;
	}

	public void PauseGame() {
		enabled = false;
	}
	
	public void UnPauseGame() {
		enabled = true;
	}

	void Awake() {
		
		gameObject.tag  = Tags.screw;
	}
	
	void OnLevelWasLoaded(int level)
	{
	}

	void Start() {
		// Requires a guy-tagged object when the screw starts, because Update reads mGuyTransform
		// every frame.
		mGuy       = GameObject.FindWithTag(Tags.guy);
		mGuyTransform = mGuy.transform;
		
		mGoGuy = false;
		
		
		GameObject particle = GameObject.FindWithTag("ParticleGuyScrew");
		
		if(particle != null) 
		{
			mDoing = particle.GetComponent<ParticleSystem>();
		}
	}
	
	
	void Update() {
		
		Vector3 vDir = transform.position - mGuyTransform.position;
		
		// Once the screw comes within range, mGoGuy stays true, and from then on the velocity is
		// reset toward the guy every frame.
		if(!mGoGuy) {
			
			float dist = vDir.magnitude;
			
			if(dist < distance)
				mGoGuy = true;
			
		} else {
		
			//vai
			rigidbody.velocity = vDir.normalized * speed;
		}
		
		
	}
	
	
	void OnTriggerEnter(Collider c) {
		
		// A paused or StopMove'd screw is not collected, even though Unity still calls triggers on
		// disabled scripts.
		if (!enabled)
			return;
		
		if(c.tag == Tags.guy) {

			mScrewCount++;
			
			//play sound
			mGuy.SendMessage("PlayCollect");
			
			//particle burst
			if(mDoing != null) {
				ParticleSystem doingRun = (ParticleSystem)Object.Instantiate(mDoing,transform.position,Quaternion.identity);
				
				if(doingRun != null) {
					
					doingRun.Play();
					
					// Only the particle clone is destroyed on a timer, so the burst can finish
					// after the screw itself is gone.
					Object.Destroy(doingRun.gameObject,2); //timeread life
				}				
			}
		
			Object.Destroy(gameObject);
		}
		
		
		
	}
	
	
}
