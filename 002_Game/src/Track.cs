using UnityEngine;

// zona da pista: quando isTrackZone, o guy para ao tocar nela
[AddComponentMenu("Scripts/Track")]
public class Track : MonoBehaviour
{
	public bool isTrackZone;

	void Awake()
	{
		gameObject.tag = Tags.track;
	}
}
