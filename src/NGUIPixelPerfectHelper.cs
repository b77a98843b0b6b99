/*
 * On Awake, makes the UISprite on this object pixel perfect, or every UISprite below it when
 * doChildren is set. A sprite that also has a GoKit colour transition component then gets the
 * colour that component reports as its starting colour.
 */
using UnityEngine;

public class NGUIPixelPerfectHelper : MonoBehaviour {

    public bool doChildren;

	// Use this for initialization
	void Awake () {
        if (doChildren)
        {
            UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in sprites)
            {
                FixUISprite(s);
            }
        }
        else
        {
            UISprite sprite = gameObject.GetComponent<UISprite>();
            if (sprite != null)
            {
                FixUISprite(sprite);
            }
        }
	}

    void FixUISprite(UISprite s)
    {
        GoKitColorUISpriteTransitionComponent colorComp = s.gameObject.GetComponent<GoKitColorUISpriteTransitionComponent>();
        bool hasGoKit = false;
        Color startColor = s.color;
        if (colorComp != null)
        {
            hasGoKit = true;
            // The starting colour is read before MakePixelPerfect runs, but it is written back
            // only after that call.
            startColor = colorComp.GetStartingColor(s.color);
        }
        s.MakePixelPerfect();
        if (hasGoKit)
        {
            s.color = startColor;
        }
    }
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
