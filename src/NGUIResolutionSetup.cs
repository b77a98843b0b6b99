/*
 * Swaps NGUI atlases and fonts for resolution-specific versions in Awake. Each entry of
 * usedAtlasses and usedFonts gets a replacement taken from a prefab loaded from Resources. The
 * name comes from the same index in the retina list or the standard list, chosen by
 * DeviceInfo.IsRetina. Assets left unreferenced are unloaded at the end.
 */
using UnityEngine;

public class NGUIResolutionSetup : MonoBehaviour
{
    public UIAtlas[] usedAtlasses;
    public string[] sdAtlasses;
    public string[] retinaAtlasses;
    public string[] hdAtlasses;
    public string[] hdretAtlasses;

    public UIFont[] usedFonts;
    public string[] sdFonts;
    public string[] retFonts;
    public string[] hdFonts;
    public string[] udFonts;

	// Use this for initialization
	void Awake ()
    {
        // Setup is abandoned only when both the atlas length pair and the font length pair differ.
        if(sdAtlasses.Length != hdretAtlasses.Length && sdFonts.Length != udFonts.Length)
        {
            Debug.LogError("Low res and high res atlasses do not fit!");
            return;
        }

        string[] myAtlasses = null;
        string[] myFonts = null;
        if (DeviceInfo.IsRetina)
        {
            myAtlasses = retinaAtlasses;
            myFonts = retFonts;
        }
        else
        {
            myAtlasses = sdAtlasses;
            myFonts = sdFonts;
        }

        // The lists are parallel by index: usedAtlasses[i] receives myAtlasses[i], so the chosen
        // name list needs at least as many entries.
        for (int i = 0; i < usedAtlasses.Length; ++i)
        {
            UIAtlas atlasRef = usedAtlasses[i];
            // A name X loads the prefab at nguiatlases/X, and its UIAtlas becomes the replacement.
            atlasRef.replacement = LoadAtlas("nguiatlases/" + myAtlasses[i]);
            if(atlasRef.replacement == null)
            {
                Debug.Log("failed to load?");
            }
        }

        for(int i = 0; i < usedFonts.Length; ++i)
        {
            UIFont fontRef = usedFonts[i];
            // Fonts load from nguifonts/Fonts/ followed by the name at the same index.
            fontRef.replacement = LoadFont("nguifonts/Fonts/" + myFonts[i]);
        }

        // Frees assets that are no longer referenced, which can include ones the replacements
        // displaced.
        Resources.UnloadUnusedAssets();
	}

    void OnDisable()
    {
    }

    private UIFont LoadFont(string path)
    {
        GameObject o = Resources.Load(path, typeof(GameObject)) as GameObject;
        return o.GetComponent<UIFont>();
    }

    private UIAtlas LoadAtlas(string path)
    {
        GameObject o = Resources.Load(path, typeof(GameObject)) as GameObject;
        return o.GetComponent<UIAtlas>();
    }
	
}
