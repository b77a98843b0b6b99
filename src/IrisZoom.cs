/*
 * Draws an iris mask after the camera renders: a ring from irisSize out to outerSize around
 * irisCenter, drawn as a triangle strip with irisMaterial. AnimateZoom tweens irisSize through
 * UpdateIrisSize, so the hole grows or shrinks over time.
 */
using UnityEngine;

public class IrisZoom : MonoBehaviour
{
    public Material irisMaterial;
    public float irisSize = 5;
    public float outerSize = 30;
    public Vector3 irisCenter = Vector3.zero;
	
	void Start ()
    {
	}
	
	void Update ()
    {
	}
    
    void OnPostRender()
    {
        // Pushing and popping keeps any GL matrix change here out of later rendering.
        GL.PushMatrix();
        irisMaterial.SetPass(0);
        DrawIris(irisSize);
        GL.PopMatrix();
    }
    
    private void DrawIris(float inner_radius)
    {        
        float outer_radius = outerSize;
        GL.Begin(GL.TRIANGLE_STRIP);
        float z = -5f;
        // Steps of 4 degrees from 0 to 360 inclusive give 91 inner/outer vertex pairs; the last
        // repeats the first, so the ring closes.
        for (int i = 0; i <= 360; i += 4)
        {
            float t = i * Mathf.Deg2Rad;
            float cosT = Mathf.Cos(t);
            float sinT = Mathf.Sin(t);
            // Vertex positions
            GL.Vertex3(cosT * inner_radius + irisCenter.x, 
                                  sinT * inner_radius + irisCenter.y, 
                                  z + irisCenter.z);
            GL.Vertex3(cosT * outer_radius + irisCenter.x, 
                                  sinT * outer_radius + irisCenter.y, 
                                  z + irisCenter.z);
        }
        GL.End();
    }
    
    public void AnimateZoom ( float startSize, float endSize, float time, iTween.EaseType easing )
    {
        // The easing is passed through, and the tween calls UpdateIrisSize on this object each
        // step.
        iTween.ValueTo(gameObject, iTween.Hash("from", startSize, "to", endSize,
                                    "time", time, "easetype", easing, 
                                    "onupdate", "UpdateIrisSize", "onupdatetarget", gameObject));
    }
    
    private void UpdateIrisSize ( float val )
    {
        irisSize = val;
    }
}
