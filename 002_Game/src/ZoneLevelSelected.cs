/*
 * All instances share one static list. ShowMe enables this renderer and hides every other one,
 * skipping entries whose objects were destroyed, since those compare equal to null.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Menu/Zone Level Selected")]
public class ZoneLevelSelected : MonoBehaviour
{
	private static List<ZoneLevelSelected> sLevelSelected = new List<ZoneLevelSelected>(5);

	public void ShowMe()
	{
		foreach(ZoneLevelSelected zlevel in sLevelSelected)
		{
			if( zlevel == this )
				zlevel.renderer.enabled = true;
			else if( zlevel != null )
				zlevel.HideMe();
		}
	}

	public void HideMe()
	{
		renderer.enabled = false;
	}

	void Awake()
	{
		sLevelSelected.Add(this);
	}
	
}
