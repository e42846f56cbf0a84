/*
 * Holds the scene's screw total (default 30) and sets the shared collected count to zero when the
 * scene starts.
 */
using UnityEngine;

public class ScrewCount : MonoBehaviour {

	public int count = 30;
	
	
	public void Start() {

		Screw.ClearStart();		
	}
}
