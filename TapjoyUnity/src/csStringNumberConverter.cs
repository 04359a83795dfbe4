using UnityEngine;

/// <summary>
/// Short forms of large amounts: a unit letter for each thousandfold, A, B, ... Z, then AA, AB, ...
/// </summary>
public static class csStringNumberConverter
{
    /// <summary>
    /// 1234567 with 2 decimals gives "1.23B"; 999 gives "999". Dropped digits are cut, not rounded,
    /// and trailing zeros go.
    /// </summary>
    public static string ConvertStringToAlphabet ( BigInteger _value , int _decimals )
    {
        string _digits = _value.ToString();
        string _sign = string.Empty;
        if ( _digits.StartsWith( "-" ) )
        {
            _sign = "-";
            _digits = _digits.Substring( 1 );
        }

        int _unit = ( _digits.Length - 1 ) / 3;
        if ( _unit == 0 )
            return _sign + _digits;

        string _whole = _digits.Substring( 0 , _digits.Length - _unit * 3 );
        string _fraction = _digits.Substring( _whole.Length , _decimals ).TrimEnd( '0' );
        string _letters = string.Empty;
        for ( int _rest = _unit ; _rest > 0 ; _rest = ( _rest - 1 ) / 26 )
            _letters = (char)( 'A' + ( _rest - 1 ) % 26 ) + _letters;

        return _sign + _whole + ( _fraction == string.Empty ? string.Empty : "." + _fraction ) + _letters;
    }

    /// <summary>
    /// _a / _b with that many decimals, cut: 75 / 150 with 2 gives "0.50".
    /// </summary>
    public static string GetDevideBigInteger ( BigInteger _a , BigInteger _b , int _decimals )
    {
        BigInteger _scale = 1;
        for ( int i = 0 ; i < _decimals ; i ++ )
            _scale = _scale * 10;

        string _digits = ( _a * _scale / _b ).ToString().PadLeft( _decimals + 1 , '0' );
        if ( _decimals == 0 )
            return _digits;
        return _digits.Substring( 0 , _digits.Length - _decimals ) + "." + _digits.Substring( _digits.Length - _decimals );
    }
}
