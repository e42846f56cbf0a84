using UnityEngine;

// velocidade da bala, voa em linha reta durante todo o tempo
[AddComponentMenu("Scripts/Guy/Buble Bullet")]
public class BubleBullet : MonoBehaviour
{
	public static readonly float speedMove = 10f;				// velocidade que a bala flutua na horizontal
	
	Vector3 mDirectorMove;										// direcao que a bala vai
	
	Rigidbody mGuyBody;											// guarda o rigidbody da bala
	
	GameObject mParentZone;
	
	bool mGamePause;
	
	public void Go(Vector3 direction, GameObject parentZone)
	{
		mDirectorMove = direction.normalized;
		mGuyBody = rigidbody;
		mParentZone = parentZone;
		SendMessage("BubbleUsed");
		SendMessage("WalkDirection", mDirectorMove.x);
	}
	
	public void PauseGame()
	{
		mGamePause = true;
	}
	
	public void UnPauseGame()
	{
		mGamePause = false;
	}
	
	public void DisconnectAll()
	{
		Destroy(this);
	}
	
	void OnDrawGizmos()
	{
		SphereCollider sphereCollider = GetComponent(typeof(SphereCollider)) as SphereCollider;
		if( sphereCollider != null )
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, sphereCollider.radius);
		}
	}
	
	void FixedUpdate()
	{
		if( mGamePause ) return;
		
		Vector3 velocity = mDirectorMove*speedMove;
		mGuyBody.velocity = velocity;
	}
	
	void OnTriggerEnter( Collider c )
	{
		string tag = c.tag;
		if( this.mParentZone == c.gameObject || tag == Tags.invisibleGround || tag == Tags.screw ) return;
		
		// caso seja enemy e esteja inativo
		if( tag == Tags.enemy  )
		{
			Enemy enemy = c.gameObject.GetComponent(typeof(Enemy)) as Enemy;
			if( !enemy.isActive ) return;
		}
		
		FreeGuy(c.gameObject);
	}
	
	void OnCollisionEnter( Collision c )
	{
		string tag = c.collider.tag;
		if( tag == Tags.invisibleGround || tag == Tags.screw ) return;
		
		FreeGuy(c.gameObject);
	}
	
	void FreeGuy( GameObject g )
	{
		SendMessage("BubleShotOut", SendMessageOptions.DontRequireReceiver);
		if( g.tag == Tags.glueWall || g.tag == Tags.slideWall ) // cancelar o script caso a bala tenha sido interrompida pela parede pegajosa ou escorregadia
			(GetComponent(typeof(GuyMove)) as GuyMove).WalkDirection(mDirectorMove.x);
		Destroy(this);
	}
}
