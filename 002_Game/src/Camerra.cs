using UnityEngine;

[AddComponentMenu("Scripts/Camerra")]
public class Camerra : MonoBehaviour
{
	public GameObject music;						// musica que vai tocar durante o game play
	
	Transform mLookAt;								// objeto ou lugar que a camara vai voltar a o ponto de partida
	
	readonly Vector3 mOffset = new Vector3(0, 2, 0);// distancia entre a camara e a posiçao da mLookAt
	
	void Awake()
	{
		gameObject.tag = "MainCamera";
		ButtonMusic.CheckAudio(music);
	}
	
	// Use this for initialization
	void Start ()
	{
		mLookAt = GameObject.FindWithTag(Tags.guy).transform;
	}
	
	public void MusicMute(bool val)
	{
		if( music.audio ) {
			music.audio.mute = val;
		}
	}
	
	public void PlayMusic()
	{
		if( music.audio ) {
			music.audio.enabled = true;
			music.audio.Play();
		}
	}
	
	public void StopMusic()
	{
		if( music.audio ){
			if( music.audio.enabled )
				music.audio.Stop();
		}
	}
	
	public void MusicCheck( bool res )
	{
		if( res ) PlayMusic();
		else StopMusic();
	}
	
	void LateUpdate()
	{
		Transform parent = mLookAt.parent;
		if( parent != null )
		{
			string tag = parent.tag;
			if( tag == Tags.slideWall || tag == Tags.glueWall )
				parent = null;
		}
		Vector3 posCamera = transform.position;
		Vector3 endPos = (parent != null ? (mLookAt.parent.position) : mLookAt.position) + mOffset;
		endPos.z = posCamera.z; // trava na linha do Z
		endPos.x = posCamera.x; // trava na linha do x 
		transform.position =  Vector3.Lerp(posCamera, endPos, 4f*Time.deltaTime);
	}
}
