using UnityEngine;

/// <summary>
/// The saved game, on PlayerPrefs, as plain values.
/// </summary>
public class csPlayerSecure
{
    private static csPlayerSecure _instance = null;

    public static csPlayerSecure GetInstance ( )
    {
        if ( _instance == null )
            _instance = new csPlayerSecure();
        return _instance;
    }

    /// <summary>
    /// An unset key gives an empty string.
    /// </summary>
    public string GetString ( string _key )
    {
        return PlayerPrefs.GetString( _key , string.Empty );
    }

    public void SetString ( string _key , string _value )
    {
        PlayerPrefs.SetString( _key , _value );
    }
}
