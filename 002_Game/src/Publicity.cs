/*
 * Shows a promotional popup for one game and opens its store link. The popup stays hidden and
 * unclickable from Awake until ShowPopup gets a PopupCell, which it caches; OpenShop uses that
 * cell's links.
 */
using UnityEngine;

[AddComponentMenu("Pupup/Publicity")]
public class Publicity : MonoBehaviour
{	
	public enum ShopVersion { ios, android, microsoft, amazon };
	
	public string httpPath = "http://games.example/x/";
	public string gameName;
	public ShopVersion shop = ShopVersion.android;
	
	private PopupCell cell;
	
	public void ShowPopup()
	{
		// Build returns null while loading; the image download's coroutine then calls ShowPopup
		// again.
		if(cell == null)
		{
			cell = PopupCell.Build(httpPath, gameName, this);
			
			if(cell == null)
				return;
			
			renderer.material.mainTexture = cell.image;
			transform.parent.animation.Play();
		}
		
		Show();	
	}
	
	public void OpenShop()
	{
		if(cell == null)
			return;
		
		// Picks the link matching the store chosen in shop.
		switch(shop)
		{
			case ShopVersion.ios:
				Application.OpenURL(cell.game.url.ios);
			break;
			
			case ShopVersion.android:
				Application.OpenURL(cell.game.url.googleplay);
			break;
			
			case ShopVersion.microsoft:
				Application.OpenURL(cell.game.url.microsoftstore);
			break;
					
			case ShopVersion.amazon:
				Application.OpenURL(cell.game.url.amazon);
			break;
		}
	}
	
	public void Hide()
	{
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	void Awake()
	{
		tag = Tags.publicity;
		
		Hide();
	}
	
	void Show()
	{
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	
}
