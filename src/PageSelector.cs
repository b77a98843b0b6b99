using UnityEngine;

/// <summary>
/// Page dot: opaque when its page is centred, fully transparent otherwise.
/// </summary>
public class PageSelector : MonoBehaviour {
	public UICenterOnChild centerManager;
	public GameObject targetPage;
	
	UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(centerManager.centeredObject == targetPage)
		{
			_sprite.color = Color.white;
		}
		else
		{
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
	}
}
