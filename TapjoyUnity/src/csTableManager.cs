/*
 * Caches each XML table by file name as a row key → column → value dictionary, filled the first
 * time any getter asks for it. GetTableInfo maps an enum value to its file name,
 * GetTableDictionary and GetDataFromTable index into the cached table, and GetCostumeInfo builds a
 * row key into CostumeInfo. GetInstance creates the single instance lazily.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's XML tables under Resources/XML, each read once: a Row element a row, its attributes
/// the columns, "key" the row key.
/// </summary>
public class csTableManager
{
    public enum TableKey
    {
        TableKey_ChefInfo ,
        TableKey_FoodInfo ,
        TableKey_MaterialInfo ,
        TableKey_EmpoloyeeInfo ,
        TableKey_EmpoloyeeLevel ,
        TableKey_PlayerLevelInfo ,
        TableKey_AchieveDay ,
        TableKey_AchieveTotal ,
        TableKey_GuestSprites ,
    }

    private static csTableManager _instance = null;
    private Dictionary<string , Dictionary<string , Dictionary<string , string>>> mTableContainer = new Dictionary<string , Dictionary<string , Dictionary<string , string>>> ();

    public static csTableManager GetInstance ( )
    {
        if ( _instance == null )
            _instance = new csTableManager();
        return _instance;
    }

    /// <summary>
    /// TableKey_ChefInfo reads XML/ChefInfo.
    /// </summary>
    public Dictionary<string , Dictionary<string , string>> GetTableInfo ( TableKey _key )
    {
        return this.LoadTable( _key.ToString().Replace( "TableKey_" , string.Empty ) );
    }

    public Dictionary<string , string> GetTableDictionary ( TableKey _key , string _row )
    {
        // A missing row throws KeyNotFoundException, and so does a missing column in
        // GetDataFromTable.
        return this.GetTableInfo( _key )[_row];
    }

    public string GetDataFromTable ( TableKey _key , string _row , string _column )
    {
        return this.GetTableDictionary( _key , _row )[_column];
    }

    /// <summary>
    /// The _index-th costume row of a chef or staff member, from XML/CostumeInfo: "chef_01" and 0
    /// give the row "chef_01_0".
    /// </summary>
    public Dictionary<string , string> GetCostumeInfo ( string _charKey , int _index )
    {
        return this.LoadTable( "CostumeInfo" )[_charKey + "_" + _index.ToString()];
    }

    private Dictionary<string , Dictionary<string , string>> LoadTable ( string _fileName )
    {
        if ( this.mTableContainer.ContainsKey( _fileName ) )
            return this.mTableContainer[_fileName];

        Dictionary<string , Dictionary<string , string>> _table = new Dictionary<string , Dictionary<string , string>> ();
        XmlDocument _document = csXMLParserManager.GetInstance().GetXmlDocumentFileName( _fileName );
        // Every child of the root element that has attributes becomes a row, whatever its element
        // name.
        foreach ( XmlNode _node in _document.DocumentElement.ChildNodes )
        {
            // Text and comment nodes have null Attributes, so they are skipped.
            if ( _node.Attributes == null )
                continue;

            Dictionary<string , string> _row = new Dictionary<string , string> ();
            foreach ( XmlAttribute _attribute in _node.Attributes )
                _row[_attribute.Name] = _attribute.Value;
            // A row without a key attribute throws; a repeated key keeps the later row.
            _table[_row["key"]] = _row;
        }

        // The table is cached only after the whole file has parsed, so a failed load is tried
        // again on the next call.
        this.mTableContainer[_fileName] = _table;
        return _table;
    }
}
