/*
 * At Start, moves this sliced sprite to the main camera's bottom edge and stretches its height to
 * match the visible area above the top letterbox cut-off, relative to an orthographic size of 3.2.
 */
using UnityEngine;

public class ComboHighlighterScaler : MonoBehaviour {

	void Start ()
    {
        // middle of ortho on Y
        Camera cam = Camera.main;
        
        // Move object to where it should be
        float yPos = transform.localPosition.y;
        float yOffset = -6.4f - yPos;
        
        // Vertical Offset
        Vector3 pos = cam.transform.position;
        // The bottom edge is the camera's y minus the ortho half-height; x and z keep their local
        // values.
        pos.y -= cam.orthographicSize;
        pos.x = transform.localPosition.x;
        pos.z = transform.localPosition.z;
        
        transform.localPosition = pos;
        
        // Scale vertical dimension
        tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
        Vector2 spriteDimensions = new Vector2(sprite.dimensions.x, sprite.dimensions.y );
        
        WorldBoundary wb = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
        float topLBCutOff = wb.topLetterBoxCutOff;
        
        // For example, ortho size 4 and cut-off 0.2 give 3.8 / 3.0 ≈ 1.27 times the authored
        // height; at 3.2 the height is unchanged.
        spriteDimensions.y *= (cam.orthographicSize - topLBCutOff) / (3.2f - topLBCutOff);
        sprite.dimensions = spriteDimensions;
	}
	
	void Update () 
    {
	    
	}
}
