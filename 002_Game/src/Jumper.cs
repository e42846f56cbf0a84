using UnityEngine;

// pad que lanca o guy ao longo do seu up quando ele cai em cima dela
[AddComponentMenu("Scripts/Jumper")]
[RequireComponent(typeof(BoxCollider))]
public class Jumper : MonoBehaviour
{
	public float jumpSpeed = 12f;			// velocidade do lancamento

	void Awake()
	{
		gameObject.tag = Tags.jumper;
	}

	// normal: a normal do contato invertida, do guy para a pad
	public bool IsJumped( ContactPoint contact, Vector3 normal )
	{
		Vector3 up = transform.rotation*Vector3.up;
		if( Vector3.Angle(-normal, up) > 45 ) return false;

		GameObject.FindWithTag(Tags.guy).GetComponent<GuyMove>().DisconnectToJumper(up*jumpSpeed);
		return true;
	}
}
