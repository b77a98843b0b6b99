/*
 * Moves the object along the line from its local origin to its starting offset once StartSuck is
 * called. The first call records that offset as a direction and a distance. It then starts a
 * linear tween that drives ShrinkTweener from 0 to 1. Each frame the object is placed at the
 * recorded distance scaled by suckCurve at that value. Enabling clears the recorded state so the
 * next StartSuck starts over, and disabling removes the tween.
 */
using UnityEngine;

public class HungryDotSuck : MonoBehaviour {
	public float maxRadius = 1f;
	public AnimationCurve suckCurve;
	bool _initialized;
	Vector3 _origPos;
	Vector3 _origDirection;
	float _origDistance;
	GoTween _shrinkTween;
	float _shrinkTweener;

	public float ShrinkTweener { get { return _shrinkTweener;}set{ _shrinkTweener = value;}}
	void OnEnable(){
		_initialized = false;
	}
	void OnDisable(){
		if(_shrinkTween != null){
			Go.removeTween(_shrinkTween);
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(this.gameObject.transform.position, this.maxRadius);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(_initialized){
			UpdateDistance(_shrinkTweener);
		}
	}

	void Initialize(){
		// Save orig position
		_origPos = this.gameObject.transform.localPosition;
		_initialized = true;
		_origDirection = _origPos;
		_origDistance = _origDirection.magnitude;
		_origDirection.Normalize();
		_shrinkTweener = 0f;
		// Clamp if orig position was farther than max radius
		float startingTowards = Mathf.Clamp01(_origDistance / this.maxRadius);
		// Shrink with a fixed duration and a linear tween
		var shrinkTweenProp = new FloatTweenProperty("ShrinkTweener", 1f, false);
		var shrinkConfig = new GoTweenConfig();
		shrinkConfig.addTweenProperty(shrinkTweenProp);
		shrinkConfig.setEaseType(GoEaseType.Linear);
		shrinkConfig.setDelay(.05f);
		_shrinkTween = new GoTween(this, .79f, shrinkConfig);
		_shrinkTween.autoRemoveOnComplete = false;
		Go.addTween(_shrinkTween);
	}
	public void UpdateDistance(float val){
		float curveValue = this.suckCurve.Evaluate(val);
		var distance = _origDistance * curveValue;
		this.gameObject.transform.localPosition = _origDirection * distance;
	}
	public void StartSuck(){
		if(!_initialized){
			Initialize();
		}
	}
}
