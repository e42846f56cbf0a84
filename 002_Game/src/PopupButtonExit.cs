/*
 * Button that, when clicked, broadcasts Hide to the object tagged Popup and its children.
 */
using UnityEngine;

[AddComponentMenu("Pupup/Button Exit")]
public class PopupButtonExit : Button
{
	
	void Start()
	{
		base.Started();
		mClick = new eClick(ClickEvent);
	}
	
	void ClickEvent()
	{
		GameObject.FindWithTag("Popup").BroadcastMessage("Hide");
	}
	
}
