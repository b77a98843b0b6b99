using UnityEngine;

// Gives a monitor-like, digi-tv feel to materials
public class MaterialScanlineEffect : MonoBehaviour {
	public float scanLineSpeed = 0.001f; 
	public float scanlineMaxSpeed = 5f;
	public float startingTilingYSize = 40f;
	public float tilingSize = 40f;
	float _scanLinePos;
	float _tilingSize = 1f;
	GoTween _scanLineTween;
	float _lastTime;
	float currentTilingSize;
	GoTween _tileSizeIntroTween;
	public float TilingSize { get { return _tilingSize;} set{ _tilingSize = value;}}
	public float OffsetSpeed { get { return this.scanLineSpeed; } set{ this.scanLineSpeed = value;}}

	Material material;
	// Use this for initialization
	void Start () {
		material = this.gameObject.GetComponent<MeshRenderer>( ).material;
		// Setup a tween to speed this material up until it hits max speed and then go back down again and repeat
		var prop = new FloatTweenProperty("OffsetSpeed", this.scanlineMaxSpeed);
		var config = new GoTweenConfig();
		config.addTweenProperty(prop);
		config.setEaseType(GoEaseType.Linear);
		config.setIterations(-1, GoLoopType.PingPong);
		_scanLineTween = new GoTween(this, 0.5f, config);
		_scanLineTween.autoRemoveOnComplete = false;
		Go.addTween(_scanLineTween);

		// Setup one tween for the intro animation
		_tilingSize = startingTilingYSize;
		Vector2 g = material.mainTextureScale;
		g.y = _tilingSize;
		material.mainTextureScale= g;

		// BackOut overshoots the target, which is why Update clamps the tiling.
		prop = new FloatTweenProperty("TilingSize", this.tilingSize);
		config = new GoTweenConfig();
		config.setEaseType(GoEaseType.BackOut);
		config.addTweenProperty(prop);
		_tileSizeIntroTween = new GoTween(this, 1.5f, config);
		_tileSizeIntroTween.autoRemoveOnComplete = false;
		Go.addTween(_tileSizeIntroTween);
		_lastTime = Time.realtimeSinceStartup;
	}
	void OnDestroy(){
		if(_tileSizeIntroTween != null){
			Go.removeTween(_tileSizeIntroTween);
		}
		if(_scanLineTween != null){
			Go.removeTween(_scanLineTween);
		}
	}
	// Update is called once per frame
	void Update () {
		// Keeps the tiling between 0.1 and 50.
		currentTilingSize = Mathf.Clamp(this.TilingSize, 0.1f, 50f);
		// Enforce even scroll updates
		_scanLinePos = this.scanLineSpeed * (Time.realtimeSinceStartup - _lastTime);
		_lastTime = Time.realtimeSinceStartup;
		Vector2 v = material.mainTextureOffset;
		v.y += _scanLinePos;
		material.mainTextureOffset = v;

		Vector2 vTile = material.mainTextureScale;
		vTile.y = currentTilingSize;
		material.mainTextureScale = vTile;

	}
}
