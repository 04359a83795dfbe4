using UnityEngine;

public class csLocalizationManager : MonoBehaviour {

    public static csLocalizationManager _instance = null;

    void Awake()
    {
        // Every instance instantiates the Texts/KO resource, so a second instance would create
        // a duplicate.
        GameObject.Instantiate(Resources.Load("Texts/KO"));
    }

    public static csLocalizationManager GetInstance()
    {
        if (_instance == null)
        {
            // Created only on the first call; later calls reuse it.
            _instance = new GameObject("csLocalizationManager").AddComponent<csLocalizationManager>();
        }
            
        return _instance;
    }

    public string GetCurrentKorean(string _key)
    {
        return Localization.Get(_key);
    }

   
}
