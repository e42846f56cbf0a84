/*
 * Plays the guy's clips on the Animation of his Hero child and turns Hero to face the side he
 * walks to. In jelly the clips play at 0.4 of their speed.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Anim")]
public class GuyAnim : MonoBehaviour
{
	private Transform mHero;

	public void PlayAnimation(string clipName)
	{
		mHero.animation.Play(clipName);
	}

	/// <summary>
	/// Only the sign of direction matters; zero keeps the side Hero faces.
	/// </summary>
	public void AnimationDirection(float direction)
	{
		if (direction == 0f)
		{
			return;
		}
		mHero.localRotation = Quaternion.Euler(0, direction < 0 ? 180 : 0, 0);
	}

	public void AnimationDirection(GuyMove.GuyWalkDirection direction)
	{
		AnimationDirection((float)direction);
	}

	public void SlowAnimation()
	{
		SetSpeed(0.4f);
	}

	public void UnslowAnimation()
	{
		SetSpeed(1f);
	}

	private void SetSpeed(float speed)
	{
		foreach (AnimationState state in mHero.animation)
		{
			state.speed = speed;
		}
	}

	private void Awake()
	{
		mHero = transform.FindChild("Hero");
	}
}
