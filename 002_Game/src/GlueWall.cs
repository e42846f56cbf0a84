/*
 * Makes a sticky wall. When the guy hits it from an allowed side with a near-horizontal normal
 * while GuyMove is disabled, the guy is joined to the wall. The controller's ScreenHit event only
 * sets mKeyDown. The next FixedUpdate consumes that flag, pushing a held guy away with a wall-jump
 * animation and sound, and clears it either way. FreeGuy drops the hold from outside.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Glue Wall")]
[RequireComponent(typeof(BoxCollider))]
public class GlueWall : MonoBehaviour
{
	public enum Direction
	{
		both = 0,
		left = 1,
		right = 2
	}
	/// <summary>
	/// both accepts either side; left refuses contacts whose normal has x &lt; 0, right refuses
	/// those with x ≥ 0.
	/// </summary>
	public Direction direction;
	 // direcao para qual a parede pode ser acessada pelo guy
	public AudioClip audioIn, audioOut;

	GameObject mGuy;
	bool mKeyDown;
	Vector3 mCollisionVector;
	BoxCollider mBoxCollider;
	Vector3 mLeftColl; // vector do lado esquerdo do elemento
	Vector3 mRightColl; // vector do lado direito do elemento

	void Awake()
	{
		gameObject.tag = Tags.glueWall;	
	}

	// Use this for initialization
	void Start ()
	{
		mGuy = null;
		mKeyDown = false;

		TakeAudio();
		CalculateVectorCollision();

		// registar o botao
		GameObject.FindWithTag(Tags.controler).GetComponent<ControlerPac>().ScreenHit += 
			new ControlerPac.DelegScreenHit(()=>{mKeyDown = true;});

		ButtonSound.CheckAudio(gameObject);
	}
	
	void CalculateVectorCollision()
	{
		// calcula os vetores laterais de colisao
		mBoxCollider = collider as BoxCollider;
		// Side offsets sit at 40% of the local box width from center, e.g. width 2 gives ±0.8; the
		// transform's scale is not applied.
		mLeftColl = Vector3.left*mBoxCollider.size.x*0.4f;
		mRightColl = Vector3.right*mBoxCollider.size.x*0.4f;
	}
	
	void TakeAudio()
	{
		// carregar audios
		if( audioIn == null )
			audioIn = Resources.Load ("glue_wall") as AudioClip;
		if( audioOut == null )
			audioOut = Resources.Load ("glue_jump") as AudioClip;
		
		gameObject.AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
	}

	public void PlayAudioIn()
	{
		if( !audio.enabled ) return;
		
		audio.loop = false;
		audio.clip = audioIn;
		audio.Play();
	}

	public void PlayAudioOut()
	{
		if( !audio.enabled ) return;

		audio.loop = false;
		audio.clip = audioOut;
		audio.Play();
	}

	public void SilencePlease()
	{
		audio.enabled = false;
	}

	public void FreeGuy()
	{
		// liberar o guy
		mGuy = null;
	}

	void FixedUpdate()
	{
		if( mGuy != null && mKeyDown )
		{
			// Picks the sign opposite the stored normal's x (x < 0 gives +1), so the push of 1.2
			// times moveSpeed goes away from the contact side.
			mCollisionVector.x = mCollisionVector.x < 0 ? 1 : -1;
			GameObject tmpGuy = mGuy;
			tmpGuy.SendMessage("DisconnectTo", new Vector3(GuyMove.moveSpeed*1.2f*mCollisionVector.x, GuyJumper.jumpSpeed));
			tmpGuy.SendMessage("PlayAnimation", Animations.wallJump);
			PlayAudioOut();
			mGuy = null;
		}
		// Cleared every physics step, so a tap only counts in the step right after it and taps
		// with no guy held are dropped.
		mKeyDown = false;
	}
	
	void OnCollisionEnter( Collision c )
	{
		if( c.collider.tag == Tags.guy && mGuy == null )
		{
			// Only the first contact point is used, both for the normal and for the side check.
			mCollisionVector = c.contacts[0].normal;
			mGuy = c.collider.gameObject;
			// Sent before the side check, so it reaches the guy even when the collision is then
			// refused.
			mGuy.SendMessage("DisconnectParent");

			if(!CheckCollisionDirection(gameObject, c.contacts[0].point, mCollisionVector, mLeftColl, mRightColl, direction ) )
			{
				mGuy = null;
				return;
			}

			// A guy whose GuyMove is enabled is not joined, and the hold is released at once.
			if( !(mGuy.GetComponent(typeof(GuyMove)) as GuyMove).enabled  )
			{
				(mGuy.GetComponent(typeof(GuyMove)) as GuyMove).JoinTo(transform, Animations.wall, mCollisionVector.x, 0);
				PlayAudioIn();
			}
			else
				mGuy = null;
		}
	}
	
	public static bool CheckCollisionDirection( GameObject g, Vector3 c, Vector3 collVector, Vector3 cLeft, Vector3 cRight, Direction collDir)
	{
		// checando o lado da colisao
		if( collVector.x < 0 )
		{
			Vector3 guySidePosition = c;
			Vector3 thisSidePosition = g.transform.position + cRight;
			
			// Angle from pure horizontal; over 20 degrees is refused, e.g. landing on top with an
			// upward normal gives 90.
			float teta = Mathf.Abs(Vector3.Angle(collVector, Vector3.left));
			// The contact must not lie more than 0.05 left of the right side line (center plus
			// cRight), so touches near the middle are refused.
			if( teta > 20 || guySidePosition.x < thisSidePosition.x-0.05f || collDir == Direction.left ) return false;
		}
		else
		{
			Vector3 guySidePosition = c;
			Vector3 thisSidePosition = g.transform.position + cLeft;
			
			float teta = Mathf.Abs(Vector3.Angle(collVector, Vector3.right));
			if( teta > 20 || guySidePosition.x > thisSidePosition.x+0.05f || collDir == Direction.right ) return false;
		}
		return true;
	}
	
	public bool IsGoodSide( Vector3 c, Vector3 n )
	{
		// verifica se esta de um lado bom da parede
		return CheckCollisionDirection(gameObject, c, n, mLeftColl, mRightColl, direction);
	}
}
