/*
 * Hides the ad popup when this object's collider is tapped or Escape is pressed, by calling
 * HidePopup on the Publicity of the sibling named popup.
 */
using UnityEngine;

[System.Serializable]
public class PopupExit : MonoBehaviour
{
	
	public void Update ()
	{
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Ended) 
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
			
				// Only the nearest hit counts, so an object in front blocks the tap.
				if (Physics.Raycast(ray, out hit) && hit.collider == this.collider)  
					OnMouseDown();
		}

		if (Input.GetKeyDown(KeyCode.Escape))
					OnMouseDown();
	}
	
	public void OnMouseDown()
	{
		Transform popup = transform.parent.FindChild("popup");
		Publicity popupScript = popup.GetComponent(typeof(Publicity)) as Publicity;
		popupScript.HidePopup();
	}
}
