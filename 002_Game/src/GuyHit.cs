/*
 * Ends the guy's level. NextLevel, sent by the Exiter, saves the screws, stops the guy and the
 * rising wave and shows the continue window. Die, sent by the wave, and the hit of an active enemy
 * kill him once and show the failed window. Every scene change goes through the fade-out.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Guy/Guy Hit")]
public class GuyHit : MonoBehaviour
{
	public string menuScene;				// scene that the windows' exit buttons load
	
	public Renderer meshRenderer;
	public string nextLevelName;
	/// <summary>
	/// The side the enemy's hit came from: -1 left, 1 right.
	/// </summary>
	public float hitDirection;

	private bool mDie;

	public bool IsDie
	{
		get
		{
			return mDie;
		}
	}

	public void NextLevel()
	{
		GameObject.FindWithTag(Tags.windowScrew).GetComponent<WindowScew>().SaveScrewStatus();
		StopAll();

		GameObject.FindWithTag(Tags.guiContinue).GetComponent<InfoWindow>().Show(
			delegate(InfoWindow w) { LoadScene(nextLevelName); },
			delegate(InfoWindow w) { LoadScene(menuScene); },
			delegate(InfoWindow w) { LoadScene(Application.loadedLevelName); });
	}

	public void Die()
	{
		if (mDie)
		{
			return;
		}
		mDie = true;
		StopAll();
		this.SendMessage("PlayDieJelly");
		ShowFailed();
	}

	private void OnCollisionEnter(Collision c)
	{
		if (mDie || c.collider.tag != Tags.enemy || !c.gameObject.GetComponent<Enemy>().isActive)
		{
			return;
		}
		mDie = true;
		hitDirection = c.contacts[0].point.x < transform.position.x ? -1f : 1f;
		meshRenderer.enabled = false;
		StopAll();

		GameObject.FindWithTag(Tags.shotDie).SendMessage("ShotDie");
		this.SendMessage("DieShot");
		this.SendMessage("PlayDieEnergy");
		ShowFailed();
	}

	private void StopAll()
	{
		this.SendMessage("StopMe", SendMessageOptions.DontRequireReceiver);
		rigidbody.velocity = Vector3.zero;

		GameObject wave = GameObject.FindWithTag(Tags.waveMove);
		if (wave != null)
		{
			wave.SendMessage("StopMove");
		}
	}

	private void ShowFailed()
	{
		GameObject.FindWithTag(Tags.guiFailed).GetComponent<InfoWindow>().Show(
			delegate(InfoWindow w) { LoadScene(Application.loadedLevelName); },
			delegate(InfoWindow w) { LoadScene(menuScene); },
			null);
	}

	private void LoadScene(string scene)
	{
		Fade fade = GameObject.FindWithTag(Tags.fadeOut).GetComponent<Fade>();
		fade.eventStop = delegate(Fade f) {
			Application.LoadLevel(scene);
		};
		fade.enabled = true;
	}
}
