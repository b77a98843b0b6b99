/*
 * Pops a highlight on the player in and out with the combo lifecycle. On "comboStarted" it grows
 * from zero to full scale with an elastic ease and shows the toggled objects. On "comboEnded" it
 * shrinks from full scale to near zero, and the objects are hidden only when that shrink
 * completes. Each "comboLinkAdded" spawns a shockwave at its position. Both tweens are built once
 * on first use, kept out of auto-removal so they can be re-added and restarted, and pulled from
 * the tween manager on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class ComboPlayerHighlight : MonoBehaviour {
	public GameObject shockwavePrefab;
	
	/// <summary>
	/// Shown when a combo starts and hidden only from the shrink tween's completion callback.
	/// </summary>
	public List<GameObject> toggeableObjects;
	
	private GoTween _startTween;
	private GoTween _endTween;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
		Messenger.AddListener("comboEnded", OnComboEnded);
		Messenger.AddListener("comboStarted", OnComboStarted);
		Messenger<ComboChainLink>.AddListener("comboLinkAdded", OnChainLinkAdded);
	}
	
	void OnDisable()
	{
		Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", OnChainLinkAdded);
		Messenger.RemoveListener("comboEnded", OnComboEnded);
		Messenger.RemoveListener("comboStarted", OnComboStarted);
		
		if( _startTween != null )
			Go.removeTween(_startTween);
		
		if( _endTween != null )
			Go.removeTween(_endTween);
	}
	
	void OnComboStarted()
	{
		if( _startTween == null )
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(Vector3.one);
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(scaleProperty);
			config.setEaseType(GoEaseType.ElasticOut);
			_startTween = new GoTween (transform, 1.0f, config);
			// Kept after completion, so later combos re-add and restart this same tween instead of
			// building a new one.
			_startTween.autoRemoveOnComplete = false;
		}
		
		// The restart tweens from the current scale, so snapping to zero first makes every grow
		// start from nothing.
		transform.localScale = Vector3.zero;
		
		// A shrink still running would fight the grow and hide the toggled objects when it ends.
		Go.removeTween(_endTween);
		Go.addTween(_startTween);
		_startTween.restart(false);
		
		foreach(GameObject obj in toggeableObjects)
		{
			obj.SetActive(true);
		}
	}
	
	void OnComboEnded()
	{
		if( _endTween == null )
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(new Vector3(0.001f,0.001f,0.001f));
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(scaleProperty);
			config.setEaseType(GoEaseType.BackIn);
			_endTween = new GoTween (transform, 1.0f, config, OnFinishShrink);
			_endTween.autoRemoveOnComplete = false;
		}
		
		// Snapping to full scale makes the shrink start from the same point even if the grow was
		// cut short.
		transform.localScale = Vector3.one;
		
		Go.addTween(_endTween);
		_endTween.restart(false);
	}
	
	void OnChainLinkAdded(ComboChainLink link)
	{
		// The shockwave is spawned with no rotation, and this script keeps no reference to it.
		Instantiate(shockwavePrefab, transform.position, Quaternion.identity);
	}
	
	/// <summary>
	/// Completion callback of the end tween only, so the objects stay hidden until the next combo
	/// start.
	/// </summary>
	void OnFinishShrink(AbstractGoTween tween)
	{
		foreach(GameObject obj in toggeableObjects)
		{
			obj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
