/*
 * Opens the store page of the game the popup loaded when this object's collider is tapped, taking
 * the link from Game.url by the shopVersion set on the component.
 */
using UnityEngine;

[System.Serializable]
public class PopupMarket : MonoBehaviour
{
	public ShopVersion shopVersion;

	public void Update()
	{
		foreach(Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Ended) 
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
				
				if (Physics.Raycast(ray, out hit) && hit.collider == this.collider)  
					OnMouseDown();
		}
	}

	public void OnMouseDown()
	{
		Transform popup = transform.parent.FindChild("popup");
		Publicity popupScript = popup.GetComponent(typeof(Publicity)) as Publicity;
		Game game = popupScript.GetGame();
		// Nothing opens until ShowPopup has found and cached a matching game.
		if(game == null)
			return;
		// Each enum value maps to one Url field, for example android opens url.googleplay.
		if(shopVersion == ShopVersion.ios)
			Application.OpenURL(game.url.ios);
		else if(shopVersion == ShopVersion.android)
			Application.OpenURL(game.url.googleplay);
		else if(shopVersion == ShopVersion.microsoft)
			Application.OpenURL(game.url.microsoftstore);
		else if(shopVersion == ShopVersion.amazon)
			Application.OpenURL(game.url.amazon);
	}
}

[System.Serializable]
public enum ShopVersion {ios, android, microsoft, amazon};
