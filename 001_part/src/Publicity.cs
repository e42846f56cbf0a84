/*
 * Loads an ad listing from XML, takes the entry whose name equals gameName, puts its downloaded
 * image on this renderer and shows it by playing the parent's animation; the Game found is cached,
 * so later shows skip the download and buttons read it through GetGame.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu ("Script/Popup/Publicity")]
public class Publicity : MonoBehaviour 
{
	private Game game = null;

	[System.NonSerialized]
	private static string httpPath = "http://ads.example/x/";

	[System.NonSerialized]
	private static string gameName = "OneUp";

	public void Start () 
	{
		renderer.enabled = false;
	}
	
	// Появление рекламы
	public IEnumerator ShowPopup ()
	{
		if (game != null)
		{
			transform.parent.animation.Play();
			renderer.enabled = true;
			yield break;
		}

		XmlTextReader xmlReader = null;

		try
		{
			xmlReader = new XmlTextReader(httpPath + "x.xml");
			xmlReader.XmlResolver = null;
		}
		catch(System.Exception)
		{
			// If the reader cannot be created, the popup stays hidden.
			yield break;
		}

		// This only waits one frame; Deserialize below reads the XML synchronously.
		yield return xmlReader;

		XmlSerializer serial = new XmlSerializer(typeof(Notifi));
		
		Notifi docs;
		try
		{
			docs = serial.Deserialize(xmlReader) as Notifi;
		}
		finally
		{
			xmlReader.Close();
		}
		
		if(docs != null && docs.games != null)
		{
			foreach(Game g in docs.games)
			{
				if(g.Name == gameName)
				{
					WWW imageFile = new WWW(httpPath + g.image.fileName);

					yield return imageFile;

					// A failed image download leaves the popup hidden and game unset, so the next
					// call tries again.
					if (!string.IsNullOrEmpty(imageFile.error))				
						yield break;
					
					renderer.material.mainTexture = imageFile.texture;
					
					game = g;

					break;
				}
			}
		}

		// Also reached when no entry matches, so the popup then shows with its current texture.
		transform.parent.animation.Play();
		renderer.enabled = true;
	}
	
	// Скрытие объекта с рекламой
	public void HidePopup () 
	{
		renderer.enabled = false;
		transform.parent.localScale = new Vector3(0, 0);
	}

	public Game GetGame()
	{
		return game;
	}
}
