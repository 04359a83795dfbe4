using System;
using UnityEngine;

/// <summary>
/// The game server's address, the player's level and experience bar, and time strings.
/// </summary>
public static class csStringUtill
{
    /// <summary>
    /// The game server: the SOLROFEN_SERVER setting, else the stand-in server on this machine.
    /// </summary>
    public static string CURRENT_SOLROFEN_SERVER
    {
        get { return Environment.GetEnvironmentVariable( "SOLROFEN_SERVER" ) ?? "http://localhost:8088" ; }
    }

    public static int CURRENT_PLAYER_CHEF_MAX_COUNT = 12;

    private static string mPlayerExp = "0";

    /// <summary>
    /// "1" in a new game.
    /// </summary>
    public static string GetPlayerLevel ( )
    {
        string _level = csPlayerSecure.GetInstance().GetString( "PLAYER_LEVEL" );
        return ( _level == string.Empty ) ? "1" : _level;
    }

    public static void AddPlayerLevel ( string _add )
    {
        BigInteger _level = new BigInteger( GetPlayerLevel() , 10 ) + new BigInteger( _add , 10 );
        csPlayerSecure.GetInstance().SetString( "PLAYER_LEVEL" , _level.ToString() );
    }

    /// <summary>
    /// The experience bar's fill, 0 to 1.
    /// </summary>
    public static void UpdatePlayerExp ( string _fill )
    {
        mPlayerExp = _fill;
    }

    public static string GetPlayerExp ( )
    {
        return mPlayerExp;
    }

    /// <summary>
    /// 299 gives "04:59".
    /// </summary>
    public static string GetChangeToTimeStringWithMinute ( int _sec )
    {
        int _value = Math.Max( 0 , _sec );
        return ( _value / 60 ).ToString().PadLeft( 2 , '0' ) + ":" + ( _value % 60 ).ToString().PadLeft( 2 , '0' );
    }
}
