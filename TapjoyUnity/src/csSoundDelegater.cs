/*
 * Finds the SoundDelegater object by name on every call and creates it, with one AudioSource, when
 * it is absent. Effects go through PlayOneShot on its first AudioSource, so they can overlap. Mini
 * sounds each get a source of their own, which is found again by clip name.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds from Resources/Sounds through AudioSources on the "SoundDelegater" object.
/// Effects play once; the mini-game's sounds each play on their own source until stopped.
/// </summary>
public static class csSoundDelegater
{
    private static GameObject GetSoundObject ( )
    {
        GameObject _object = GameObject.Find("SoundDelegater");
        if ( _object == null )
        {
            _object = new GameObject("SoundDelegater");
            _object.AddComponent<AudioSource>();
        }
        return _object;
    }

    public static void PlayEffect ( string _name , float _volume = 1f )
    {
        AudioClip _clip = Resources.Load<AudioClip>( "Sounds/" + _name );
        GetSoundObject().GetComponent<AudioSource>().PlayOneShot( _clip , _volume );
    }

    public static void PlayMiniEffect ( string _name )
    {
        AudioSource _source = GetMiniSource( _name );
        // The first request for a name adds a source with that clip; later requests reuse it, and
        // Play restarts it from the beginning.
        if ( _source == null )
        {
            _source = GetSoundObject().AddComponent<AudioSource>();
            _source.clip = Resources.Load<AudioClip>( "Sounds/" + _name );
        }
        _source.Play();
    }

    public static void StopMiniEffect ( string _name )
    {
        AudioSource _source = GetMiniSource( _name );
        // A name that was never played has no source, so stopping it does nothing.
        if ( _source != null )
            _source.Stop();
    }

    private static AudioSource GetMiniSource ( string _name )
    {
        foreach ( AudioSource _source in GetSoundObject().GetComponents<AudioSource>() )
        {
            // Sources without a clip, such as the one GetSoundObject adds, are passed over.
            if ( _source.clip != null && _source.clip.name == _name )
                return _source;
        }
        return null;
    }
}
