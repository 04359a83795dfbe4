using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every object that takes tagged messages: a touch in the hall ("InGameTouch"), a popup's
/// confirm, a button with an argument. Subclasses extend Listener and call the base first.
/// </summary>
public class csEventListener : MonoBehaviour
{
    public virtual void Listener ( string _tag , Dictionary<string , string> _info = null )
    {
    }
}
