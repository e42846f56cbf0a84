/*
 * Types that the XML serializer maps a catalogue entry onto: a game's name attribute, its image
 * file name and per-store links.
 */
using UnityEngine;
using System.Xml;

public class Game
{
	[System.Xml.Serialization.XmlAttributeAttribute("name")]
	public	string			Name;
	public	Image			image;
	public	Url				url;
}

public class Image
{
	[System.Xml.Serialization.XmlAttributeAttribute("fileName")]
	public	string			fileName;
}

public class Url
{
	public	string			ios;
	public	string			googleplay;
	public	string			microsoftstore;
	public	string			amazon;
}
