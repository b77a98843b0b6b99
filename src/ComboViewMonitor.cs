/*
 * Drives the combo banner label. Each "comboLinkAdded" records the link name, bounces the banner
 * in from a tiny scale and rewrites the text. When the bounce finishes, a looping ping-pong pulse
 * takes over. "comboEnded" clears the names and bounces the banner back down. The three tweens are
 * created lazily, kept after completion and restarted. Each new animation removes the tweens that
 * would conflict with it, since completion callbacks chain the bounce-in into the pulse. The label
 * text comes from the global combo multiplier, not from the stored names.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class ComboViewMonitor : MonoBehaviour {
	public UILabel comboLabel;
	
	/// <summary>
	/// Created in Start; names are appended per link and cleared on combo end, but BuildLabel does
	/// not read them.
	/// </summary>
	private List<string> _comboList;
	
	private GoTween _addLinkTween;
	private GoTween _endLinkTween;
	private GoTween _pulseTween;
	
	// Use this for initialization
	void Start () {

		_comboList = new List<string>();
		
		BuildLabel();
		
	}
	
	void OnDisable()
	{
		Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", OnLinkAdded);
		Messenger.RemoveListener("comboEnded", OnComboEnded);
		
		if( _addLinkTween != null )
			Go.removeTween(_addLinkTween);
		
		if( _endLinkTween != null )
			Go.removeTween(_endLinkTween);
		
		if( _pulseTween != null )
			Go.removeTween(_pulseTween);
	}
	
	void OnEnable()
	{
		Messenger<ComboChainLink>.AddListener("comboLinkAdded", OnLinkAdded);
		Messenger.AddListener("comboEnded", OnComboEnded);
		
		// Starts at 1% scale, so the first link's bounce-in is what reveals the banner.
		transform.localScale = new Vector3(0.01f,0.01f,0.01f);
	}
	
	void OnLinkAdded(ComboChainLink link)
	{
		_comboList.Add(link.LinkName);
		
		BounceIn();
		
		BuildLabel();
	}
	
	void BounceIn()
	{
		if( _addLinkTween == null )
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(Vector3.one);
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(scaleProperty);
			config.setEaseType(GoEaseType.ElasticOut);
			_addLinkTween = new GoTween (transform, 0.5f, config, OnFinishBounceIn);
			_addLinkTween.autoRemoveOnComplete = false;
		}
		
		// Stops the idle pulse so it does not fight the bounce.
		Go.removeTween(_pulseTween);
		
		transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		
		Go.addTween(_addLinkTween);
		// Restarts from the 1% scale set just above, so every link replays the full bounce even
		// mid-animation.
		_addLinkTween.restart(false);
	}
	
	void OnFinishBounceIn(AbstractGoTween tween)
	{
		PulseIdle();
	}
	
	void BounceOut()
	{
		if( _endLinkTween == null )
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(new Vector3(0.01f,0.01f,0.01f));
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(scaleProperty);
			config.setEaseType(GoEaseType.BackIn);
			_endLinkTween = new GoTween (transform, 0.5f, config, OnFinishBounceOut);
			_endLinkTween.autoRemoveOnComplete = false;
		}
		
		// A bounce-in still running would start the pulse when it ends.
		Go.removeTween(_addLinkTween);
		Go.removeTween(_pulseTween);
		
		transform.localScale = Vector3.one;
		
		Go.addTween(_endLinkTween);
		_endLinkTween.restart(false);
	}
	
	void PulseIdle()
	{
		if( _pulseTween == null )
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty( new Vector3(1.1f,1.1f,1.1f), false);
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty( scaleProperty );
			config.setEaseType( GoEaseType.SineInOut );
			// With -1 iterations and ping-pong looping, the swing between 1.0 and 1.1 repeats
			// until a bounce-out, a new bounce-in or disable removes it.
			config.setIterations( -1 );
			config.loopType = GoLoopType.PingPong;
			_pulseTween = new GoTween( transform, 0.6f, config );
			_pulseTween.autoRemoveOnComplete = false;
		}
		
		// Removes any running copy before adding it again.
		Go.removeTween(_pulseTween);
		
		// The pulse oscillates between this base scale and 1.1.
		transform.localScale = Vector3.one;
		
		Go.addTween(_pulseTween);
		_pulseTween.restart(false);
	}
	
	void OnFinishBounceOut(AbstractGoTween tween)
	{
		// Refreshes the text once the banner has shrunk, so it shows the multiplier as it stands
		// after the combo ended.
		BuildLabel();
	}
	
	void OnComboEnded()
	{
		_comboList.Clear();
		BounceOut();
	}
	
	void BuildLabel()
	{
		string text = " Combo Bonus!";
		
		comboLabel.text = text;
		
		int multiplier = ComboMonitor.Instance.MultiplierValue;
		
		// The suffix appears only above 1. For example, a multiplier of 3 gives " Combo Bonus!
		// x3", while 1 or less leaves the base text alone.
		if( multiplier > 1 )
			comboLabel.text = comboLabel.text + "   x" + ComboMonitor.Instance.MultiplierValue.ToString();
	}
}
