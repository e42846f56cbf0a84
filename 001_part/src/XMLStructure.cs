/*
 * Maps the ad listing XML: a notifi root with a games list of Game elements, each having a name
 * attribute, an image fileName attribute and four store links.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("notifi")]
public class Notifi
{
	[XmlArray("games"), XmlArrayItem("Game")]
	public List<Game> games;
}
 
[System.Serializable]
public class Game
{
	[XmlAttribute("name")]
	public string Name;
	public Image image;
	public Url url;
}
 
[System.Serializable]
public class Image
{
	[XmlAttribute("fileName")]
	public string fileName;
}

[System.Serializable]
public class Url
{
	public string ios, googleplay, microsoftstore, amazon;
}
