/*
 * Raises the object at speed units per second after an initial offSetTime delay. StopMove halts it
 * for good, while PauseGame disables it until UnPauseGame.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Wawe/Wave Move")]
public class WaweMove : MonoBehaviour
{
	public float speed = 1f;
	public float offSetTime = 2f;
	
	private Transform mTransform;
	private bool mStopped;
	
	public void StopMove()
	{
		mStopped = true;
		enabled = false;
	}

	public void PauseGame()
	{
		this.enabled = false;
	}

	public void UnPauseGame()
	{
		this.enabled = !mStopped;
	}
	
	private void Awake()
	{
		tag = Tags.waveMove;
	}
	
	private void Start()
	{
		mTransform = transform;
	}
	
	private void Update()
	{
		// The delay counts down first; movement starts only on the frame after it reaches zero or
		// below.
		if (offSetTime > 0)
		{
			offSetTime -= Time.deltaTime;
			return;
		}
		mTransform.Translate(Vector3.up * (speed * Time.deltaTime));
	}
}
