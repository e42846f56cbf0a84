/*
 * Spins the Hero child while the guy flies in a bubble, from BubbleUsed, and rights it on
 * BubleShotOut, facing his walk direction again.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Buble Rotate")]
public class GuyBubleRotate : MonoBehaviour
{
	public float rotateSpeed = 360f;

	private Transform mHero;

	public void BubbleUsed()
	{
		enabled = true;
	}

	public void BubleShotOut()
	{
		enabled = false;
		this.SendMessage("AnimationDirection", GetComponent<GuyMove>().walkDirection);
	}

	private void Awake()
	{
		mHero = transform.FindChild("Hero");
		enabled = false;
	}

	private void Update()
	{
		mHero.RotateAround(mHero.position, Vector3.forward, rotateSpeed * Time.deltaTime);
	}
}
