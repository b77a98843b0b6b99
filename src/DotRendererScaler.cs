/*
 * At Start, resizes this quad to dotCam's full view height (twice its orthographic size) and keeps
 * the quad's authored width-to-height ratio.
 */
using UnityEngine;

public class DotRendererScaler : MonoBehaviour 
{
    public Camera dotCam;

	void Start ()
    {
        float quadX = transform.localScale.x;
        float quadY = transform.localScale.y;
        float quadRatio = quadX / quadY;
        
        float height = dotCam.orthographicSize * 2;
        float width = height * quadRatio;
        
        Vector3 newScale = new Vector3 ( width, height, 1 );
        transform.localScale = newScale;
	}
	
	void Update ()
    {
	}
}
