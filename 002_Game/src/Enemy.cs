using UnityEngine;

// inimigo: so mata o guy enquanto esta ativo
[AddComponentMenu("Scripts/Enemy")]
public class Enemy : MonoBehaviour
{
	public bool isActive = true;

	void Awake()
	{
		gameObject.tag = Tags.enemy;
	}
}
