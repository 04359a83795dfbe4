/// <summary>
/// The localized text of a key.
/// </summary>
public static class LO
{
    public static string String ( string _key )
    {
        return csLocalizationManager.GetInstance().GetCurrentKorean( _key );
    }
}
