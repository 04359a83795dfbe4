/*
 * Loads text assets from Resources under a path prefix and parses them into XmlDocument objects;
 * GetInstance lazily creates one shared parser using "XML/".
 */
using System.Xml;
using UnityEngine;

public class csXMLParserManager
{
    public static csXMLParserManager _instance = null;
    private string mDefaultPath = string.Empty;
    
    public csXMLParserManager(string _defaultXMLPath)
    {
        mDefaultPath = _defaultXMLPath;
    }

    public static csXMLParserManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new csXMLParserManager("XML/");
        }
        return _instance;
    }

    /// <summary>
    /// xml 파일을 불러온후에 xml document document를 리턴합니다.
    /// </summary>
    /// <param name="_fileName">xml 파일이름</param>
    /// <returns></returns>
    public XmlDocument GetXmlDocumentFileName(string _fileName)
    {
        // The prefix is joined without a separator, so "items" loads "XML/items"; a missing or
        // non-text asset returns null.
        TextAsset textAsset = Resources.Load(mDefaultPath + _fileName, typeof(TextAsset)) as TextAsset;
        if (textAsset != null)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(textAsset.ToString());

            return xmlDocument;
        }

        return null;
    }
}
