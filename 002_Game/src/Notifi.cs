/*
 * Root of the XML catalogue: a notifi element whose games list holds Game elements.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


[System.Xml.Serialization.XmlRootAttribute("notifi")]
public class Notifi
{
	[System.Xml.Serialization.XmlArrayAttribute("games")]
	[System.Xml.Serialization.XmlArrayItemAttribute("Game")]
	public List<Game>	games;
	
}
