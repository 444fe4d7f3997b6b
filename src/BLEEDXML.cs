/*
 * Converts objects to and from XML text with XmlSerializer and UTF-8, and stores them as files
 * named path + name + ".xml". Paths that start with "RuntimeAssets/" are read from Resources text
 * assets instead. The read methods take a template object: its runtime type picks the serializer,
 * and it is returned unchanged when there is nothing to read.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System;

[System.Serializable]
public class BLEEDXML : UnityEngine.MonoBehaviour {
	
	public static string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	public static byte[] StringToUTF8ByteArray(string pXmlString) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	public static string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer is built from the runtime type, so a null pObject throws here.
		XmlSerializer xs = new XmlSerializer(pObject.GetType());
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = xmlTextWriter.BaseStream as MemoryStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		
		return XmlizedString;
	}
	
	public static object DeserializeObject(string pXmlizedString, object pObject) {
		// pObject only supplies the type; the result is a new object, so callers must use the
		// return value.
		XmlSerializer xs = new XmlSerializer(pObject.GetType());
		
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		// A null resolver stops the reader from fetching external DTDs or entities.
		readerSettings.XmlResolver = null;
		
		return xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
	}
	
	public static void WriteStringToFile(string pString, string pFilepath, string pFilename)
	{	
		StreamWriter streamWriter = null;
		// Parts are joined with no separator, so the path must end in one: "Saves/" with "profile"
		// gives "Saves/profile.xml".
		FileInfo fileInfo = new FileInfo(pFilepath+pFilename+".xml");
		
		if(fileInfo.Exists == false)
		{
			streamWriter = fileInfo.CreateText();
		}
		else
		{
			// The read-only flag is cleared first so that Delete can succeed on a read-only file.
			fileInfo.IsReadOnly = false;
			fileInfo.Delete();
			streamWriter = fileInfo.CreateText();
		}
		streamWriter.Write(pString);
		streamWriter.Close();
	}
	
	public static string ReadStringFromFile(string pFilepath, string pFilename)
	{
		// A missing file gives string.Empty, which ReadObjectFromXML treats as nothing to load.
		if(File.Exists(pFilepath+pFilename+".xml"))
		{
			StreamReader streamReader = File.OpenText(pFilepath+pFilename+".xml");
			string stringTemp = streamReader.ReadToEnd();
			streamReader.Close();
			return stringTemp;
		}
		else
		{
			return string.Empty;
		}
	}
	
	public static void WriteObjectToXML(object pObject, string pFilepath, string pFilename)
	{
		if(pObject != null)
		{
			string stringTemp = SerializeObject(pObject);
			WriteStringToFile(stringTemp,pFilepath,pFilename);
		}
	}
	
	public static object ReadObjectFromXML(object pObject, string pFilepath, string pFilename)
	{
		// The prefix picks the Resources route, which loads by path without the ".xml" suffix.
		if( pFilepath.StartsWith("RuntimeAssets/") )
		{
			return ReadObjectFromXMLEmbedded(pObject,pFilepath,pFilename);
		}
		else
		{
			Debug.Log("Reading "+pFilepath+pFilename);
		
			string stringTemp = ReadStringFromFile(pFilepath,pFilename);
			// An empty file leaves the template object as the result.
			if(stringTemp != string.Empty)
				pObject = DeserializeObject(stringTemp,pObject);
			return pObject;
		}
	}
	
	public static object ReadObjectFromXMLEmbedded(object pObject, string pFilepath, string pFilename)
	{
		string path = pFilepath+pFilename;
		Debug.Log("Reading '"+path+"' from Resources");
		
		TextAsset file = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		
		// A missing asset leaves the object as it was, as a missing file does.
		if(file == null)
		{
			Debug.Log("FAIL!!!");
			return pObject;
		}
		
		string stringTemp = file.text;
		// An empty asset also returns the template unchanged.
		if(stringTemp != string.Empty)
				pObject = DeserializeObject(stringTemp,pObject);
		return pObject;
	}
	
}
