/*
 * Button that, when clicked, asks the object tagged Tags.publicity to open its store page.
 */
using UnityEngine;

[AddComponentMenu("Pupup/Button Market")]
public class PopupButtonMarket : Button
{
	
	void Start()
	{
		Started();
		mClick = new eClick(ClickEvent);
	}
	
	void ClickEvent()
	{
		GameObject.FindWithTag(Tags.publicity).SendMessage("OpenShop");
	}
	
}
