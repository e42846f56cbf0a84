/*
 * Turns touches that land on its own box collider into events for subscribers: left of the
 * collider's center raises TurnHit, anywhere else raises ScreenHit. WaitLittle re-enables it and
 * ignores touches for a quarter second.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("Scripts/Control/Controler")]
public class ControlerPac : MonoBehaviour
{
	Collider mCollider;
	float waitLittleTime;

	public void WaitLittle()
	{
		waitLittleTime = 0.25f;
		enabled = true;
	}

	void OnDrawGizmos()
	{
		BoxCollider boxCollider = collider as BoxCollider;
		if( boxCollider != null )
		{
			Gizmos.color = Color.yellow;
			Vector3 size = boxCollider.size;
			// The local box size times lossyScale makes the gizmo match the collider's world
			// extent.
			size.x *= transform.lossyScale.x;
			size.y *= transform.lossyScale.y;
			size.z *= transform.lossyScale.z;
			Gizmos.DrawWireCube(transform.position, size);
		}
	}

	void Awake()
	{
		gameObject.tag = Tags.controler;
		mCollider = collider;
	}

	void Update ()
	{
		if( waitLittleTime > 0 ) {
			waitLittleTime -= Time.deltaTime;
			return;
		}

		foreach( Touch touch in Input.touches )
		{
			if( touch.phase == TouchPhase.Began )
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if( Physics.Raycast(ray, out hit))
				{
					// Only the first collider the ray hits counts, so a collider in front blocks
					// the touch.
					if( hit.collider == mCollider )
					{
						if( IsLeft(hit.collider.transform.position, hit.point) )
						{
							OnTurn();
						}
						else
						{
							OnJump();
						}
					}
				}
			}
		}
	}
	
	public delegate void DelegScreenHit();
	
	public event DelegScreenHit ScreenHit;
	public event DelegScreenHit TurnHit;
	
	void OnJump()
	{
		// dispara o evento de pulo
		if( ScreenHit != null ) ScreenHit();
	}
	
	void OnTurn()
	{
		// dispara o evento de virica
		if( TurnHit != null ) TurnHit();
	}
	
	bool IsLeft(Vector3 canvasPosition, Vector3 hitPosition)
	{
		// Example: center x 0 and hit x -0.3 give -0.3 < 0, a turn; a hit exactly at the center
		// counts as a jump.
		return ( hitPosition.x - canvasPosition.x ) < 0 ;
	}
}
