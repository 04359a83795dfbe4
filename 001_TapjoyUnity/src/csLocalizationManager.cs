using UnityEngine;

public class csLocalizationManager : MonoBehaviour {

    public static csLocalizationManager _instance = null;

    private csLocalizationManager()
    {
        // Every construction instantiates the Texts/KO resource, so a second instance would create
        // a duplicate.
        GameObject.Instantiate(Resources.Load("Texts/KO"));
    }

    public static csLocalizationManager GetInstance()
    {
        if (_instance == null)
        {
            // Created only on the first call; later calls reuse it.
            _instance = new csLocalizationManager();
        }
            
        return _instance;
    }

    public string GetCurrentKorean(string _key)
    {
        return Localization.Get(_key);
    }

   
}
