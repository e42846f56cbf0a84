/*
 * Runs a spiral that spins at a speed set from rotationSpeed, catches the guy on contact, and
 * throws him out when tapped. The throw is outward along the radius, plus a sideways part in the
 * spin direction when activeRotate is set. The tap is stored by the ScreenHit event and used and
 * cleared in FixedUpdate. A 0.01-second cooldown set on a throw and counted down in Update keeps
 * OnCollisionEnter from catching the guy again at once.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Spiral")]
[RequireComponent(typeof(SphereCollider))]
public class Spiral : MonoBehaviour {
	
	//------------------ PUBLIC  -----------------------
	//steroid
	public static readonly float speedMax           = 320;
	public static readonly float speedMin           = 100;
	public static readonly float jump               = 2.5f;
	public static readonly float rotationDrag       = 0.06f;
	
	public float                 rotationSpeed;
	public bool                  activeRotate       = true;
	
	public AudioClip             audioIn;
	public AudioClip             audioOut;
		
	//----------------------------- PRIVATES ------------------------------------

	private GameObject mGuy;
	private Transform  mGuyTransform;

	private Vector3 mRadiusPosition;
	private float   mRotSpeed;
	private float   mWaitLittle;

	private bool mKeyDown;
	
	// ------------------- METHODS ---------------------------
	public void FreeGuy() {
		mGuy          = null;
		mGuyTransform = null;
	}
	
	public void SilencePlease() {
		
		audio.enabled = false;
	}
	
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
		gameObject.tag = Tags.spiral;
	}
	
	void Start() 
	{
		mGuy = null;
		mGuyTransform = null;
		
		mWaitLittle = 0;
		mKeyDown = false;
		
		TakeAudio();
		
		//talc rotation speed
		mRotSpeed = CalculateRotationSpeed();
		

		//------event tap ---------
		GameObject.FindWithTag(Tags.controler).GetComponent<ControlerPac>().ScreenHit += () => {
			mKeyDown = true;
		};
		
		ButtonSound.CheckAudio(gameObject);
	}
	
    void TakeAudio() 
	{        
        if(audioIn == null)
			audioIn = Resources.Load("glue") as AudioClip;
		
		if(audioOut == null)
			audioOut = Resources.Load("glue_jump") as AudioClip;			
		
		
		gameObject.AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
	}

	
	/// <summary>
	/// Clamps rotationSpeed to [-1, 1] and writes the clamped value back into the field. It then
	/// maps the size of the value onto 100 to 320 degrees per second and keeps the sign: 0.5 gives
	/// 210, -0.25 gives -155, and 0 gives 100.
	/// </summary>
	float CalculateRotationSpeed() {
	
		if(rotationSpeed > 1)
			rotationSpeed = 1;
		else if(rotationSpeed < -1)
			rotationSpeed = -1;

		
		float rotPos    = Mathf.Abs(rotationSpeed);

		//calcualte interval
		float interval = (speedMax - speedMin) * rotPos;
		
		//get direction
		float dir      = rotationSpeed != 0 ? rotationSpeed / rotPos : 1;
		
		return (speedMin + interval) * dir;
	}
	
	
	void FixedUpdate() 
	{
		//se ho guy e componente per lanciarlo attivo
		if(mGuy != null)
			if (mKeyDown) {
			
				// Radial launch at 1.15 times jumpSpeed, from the centre through the guy.
				Vector3 d = (mGuyTransform.position - transform.position).normalized * (GuyJumper.jumpSpeed * 1.15f);
				
				//rotaion fun 
				Vector3 dInc = Quaternion.Euler(0,0,90 * (mRotSpeed < 0 ? -1 : 1)) * d.normalized * (Mathf.Abs(mRotSpeed) * rotationDrag);
				
				//no rotation
				if(!activeRotate)
					dInc = Vector3.zero;
				
				//shortings
				GameObject o = mGuy;
				
				// The combined velocity is cut to 75% before DisconnectTo.
				o.SendMessage("DisconnectTo",(d + dInc) * 0.75f);
				o.SendMessage("PlayAnimation",Animations.stuffJump);

				o.SendMessage("ShowStreak",SendMessageOptions.DontRequireReceiver);

				mGuy = null;
				
				// This cooldown is counted down in Update even when activeRotate is off.
				mWaitLittle = 0.01f;
			}
				
		
		mKeyDown = false;
	}
	
	
	void Update() {
		
		//aspetta poco e poi nuova collisione
		if(mWaitLittle > 0)
			mWaitLittle -= Time.deltaTime;
		
		//lascia perdere la rotazioe - gira e basta
		if(!activeRotate)
			return;
		
		// With activeRotate off, the spiral never turns, and the throw has no sideways part.
		float step   = mRotSpeed * Time.deltaTime;
		transform.Rotate(0,0,step);
	}
	
	void OnCollisionEnter(Collision c)
	{
		// Blocks catches during the cooldown after a throw.
		if(mWaitLittle > 0)
			return;
		
		//ci sono soli guy in contatto
		if(mGuy == null)
		if(c.collider.tag == Tags.guy)
		{
			//set collider
			mGuy = c.collider.gameObject;
			mGuyTransform = mGuy.transform;
			
			//ancoro
			mGuy.SendMessage("DisconnectParent");
			
			//---- set contact
			Vector3 vContact = (mGuyTransform.position - transform.position).normalized;
			
			//set distance by me
			mGuyTransform.rotation = Quaternion.FromToRotation(Vector3.right,vContact);
			// Together with the line before, this turns the guy so his local up points out from
			// the centre.
			mGuyTransform.Rotate(0,0,-90);
			
			//join
			mGuy.GetComponent<GuyMove>().JoinTo(transform,Animations.stuff,0,-rotationSpeed);
			
			PlayAudioIn();
		}
		
	}
	
	void OnCollisionExit(Collision c)
	{
		// Plays for any guy-tagged collider that leaves, held or not.
		if(c.collider.tag == Tags.guy) {
			PlayAudioOut();
		}
	}
}
