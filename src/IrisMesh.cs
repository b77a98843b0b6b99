using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a screen-covering ring with a round hole that closes from startingIrisSize down to
/// irisSize.
/// </summary>
[RequireComponent(typeof(MeshFilter) )]
[RequireComponent(typeof(MeshRenderer) )]
[ExecuteInEditMode]
public class IrisMesh : MonoBehaviour {
	public float irisSize = 5f;
	public float outerSize = 30f;
	public Vector3 irisCenter = Vector3.zero;
	// Animation
	public float startingIrisSize = 10f;
	public float shrinkTime = 1f;
	public iTween.EaseType easing;

	MeshRenderer _renderer;
	MeshFilter _filter;

	void OnEnable () {
		Setup();
		BuildMesh(this.startingIrisSize);
	}
	void Setup(){
		_filter = this.gameObject.GetComponent<MeshFilter>();
		_renderer = this.gameObject.GetComponent<MeshRenderer>();
		_filter.mesh.MarkDynamic();
	}
	void Start () {
		if(_filter == null) {
			Setup();
		}
		if(Application.isPlaying){
			BuildMesh(this.startingIrisSize);
			AnimateZoom(this.startingIrisSize, this.irisSize, shrinkTime, easing);
			// Update draws the starting size until the tween's first update.
			this.irisSize = this.startingIrisSize;
		}
	}
	void Update () {
		// Rebuilt each frame so the animated irisSize shows; ExecuteInEditMode also makes
		// inspector edits visible.
		BuildMesh(this.irisSize);
	}

	// Builds the ring and sets the mesh data in the _filter mesh
	void BuildMesh(float inner_radius) {
		float outer_radius = this.outerSize;
		List<Vector3> vertices = new List<Vector3>();
		
		// Build the bottom layer vertices, in local space: the transform already sets the depth.
		float zPos = 0f;
		
		// 4-degree steps from 0 to 360 inclusive give 91 inner/outer pairs, 182 vertices; the last
		// pair repeats the first to close the ring.
		for (int theta = 0; theta <= 360; theta += 4) {
			float rads = theta * Mathf.Deg2Rad;
			float x = Mathf.Cos(rads);
			float y = Mathf.Sin(rads);
			var v1 = new Vector3(x * inner_radius + this.irisCenter.x, y * inner_radius + this.irisCenter.y, zPos + this.irisCenter.z);
			// Outer vertex
			var v2 = new Vector3(x * outer_radius + this.irisCenter.x, y * outer_radius + this.irisCenter.y, zPos + this.irisCenter.z);
			vertices.Add(v1);
			vertices.Add(v2);
		}			
		// Create the faces

		List<int> faces = new List<int>();
		// Use total vertices minus two because each face uses the next two vertices
		var end = vertices.Count - 2;
		// Odd triangles are wound in reverse so all strip triangles face the same way; 182
		// vertices give 180 triangles.
		for(int n = 0; n < end; n ++){
			if(n % 2 == 0){
				faces.Add(n);
				faces.Add(n+1);
				faces.Add(n+2);
			}else {
				faces.Add(n+2);
				faces.Add(n+1);
				faces.Add(n);
			}
		}
		
		// Set up the mesh
		Mesh mesh = _filter.mesh;
		// Clear first so new triangles never point past an old vertex array.
		mesh.Clear();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = faces.ToArray();
	}

	public void AnimateZoom(float startSize, float endSize, float time, iTween.EaseType easing){
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", startSize,
			"to", endSize,
			"time", time,
			"easetype", easing,
			"onupdate", "UpdateIrisSize",
			"onupdatetarget", this.gameObject,
			"ignoretimescale", true));
	}
	void UpdateIrisSize(float val){
		this.irisSize = val;
	}
}
