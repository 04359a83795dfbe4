using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's sprites from Resources/Sprites by name, each once.
/// </summary>
public class csSpriteController : MonoBehaviour
{
    private Dictionary<string , Sprite> mSpriteContainer = new Dictionary<string , Sprite> ();

    public Sprite GetSpriteByName ( string _name )
    {
        if ( this.mSpriteContainer.ContainsKey(_name) == false )
            this.mSpriteContainer[_name] = Resources.Load<Sprite>( "Sprites/" + _name );
        return this.mSpriteContainer[_name];
    }
}
