using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[AddComponentMenu("Pupup/Cell")]
public class PopupCell
{
	/// <summary>
	/// Static, so every Build call shares this reader and the image request.
	/// </summary>
	private static XmlTextReader sXmlReader;
	private static WWW sImg;
	
	public Texture2D image;
	public Game game;
	
	private PopupCell()
	{
	}
	
	/// <summary>
	/// Returns null if the catalogue can't be read, has no games, has no game named gameName, or
	/// its image reports an error or is still downloading: LoadImg then calls m's ShowPopup again
	/// once the download is done, and that call takes the image.
	/// </summary>
	public static PopupCell Build(string urlPath, string gameName, MonoBehaviour m)
	{
		PopupCell popupCell = new PopupCell();
		
		m.StartCoroutine(LoadXml(urlPath));
		
		if(sXmlReader == null)
			return null;
		
		System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Notifi));
		Notifi notifi;
		try {
			notifi = serializer.Deserialize(sXmlReader) as Notifi;
		}finally
		{
			sXmlReader.Close();
		}
		
		if(notifi == null || notifi.games == null)
			return null;
		
		// The first entry whose name matches exactly (case-sensitive) wins.
		foreach(Game g in notifi.games)
		{
			if(g.Name == gameName)
			{
				if(sImg == null)
					m.StartCoroutine(LoadImg(urlPath, g, m));
				
				WWW img = sImg;
				if(img == null || !img.isDone)
					return null;
				
				sImg = null;
				if(!string.IsNullOrEmpty(img.error))
					return null;
				
				popupCell.image = img.texture;
				popupCell.game = g;
				return popupCell;
			}
		}
		return null;
	}
	
	private static IEnumerator LoadXml(string urlPath)
	{
		sXmlReader = null;
		
		try {
			sXmlReader = new XmlTextReader(urlPath + "x.xml");
			// Rejects documents that carry a DTD.
			sXmlReader.ProhibitDtd = true;
		}catch(XmlException e)
		{
			Debug.Log("error: " + e);
			yield break;
		}
		
		Debug.Log("hmmm: " + sXmlReader);
		
		yield return sXmlReader;
	}
	
	
	private static IEnumerator LoadImg(string urlPath, Game g, MonoBehaviour m)
	{
		sImg = null;
		// The image file name is resolved against the same base path as the catalogue.
		sImg = new WWW(urlPath + g.image.fileName);
		yield return sImg;
		m.SendMessage("ShowPopup");
	}
	
}
