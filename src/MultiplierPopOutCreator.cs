/*
 * Spawns floating text pop-outs for combo events. Link names with the current multiplier, and
 * generic messages, stack upward above the player. "multiplierAdded" shows "x" plus the kill
 * count, at the weapon or at the player. "dotValueMultipliedPopOut" spawns a dot-value prefab
 * after two seconds and restores the theme music after four. The stacking offset grows by
 * popOutYIncrement per stacked pop-out and resets to zero once popOutIncreaseTime passes without a
 * new one.
 */
using UnityEngine;

public class MultiplierPopOutCreator : MonoBehaviour {
	public GameObject popOutPrefab;
	public GameObject dotValuePrefab;
	
	public float popOutYIncrement;
	public float popOutIncreaseTime;
	
	public string themeMusicParameter;
	
	GameObject _player;
	
	float _popOutTimeLeft;
	float _currentYIncrement;

	// Use this for initialization
	void Start () {
	
		_player = GameObject.FindGameObjectWithTag("Player");
		
		_currentYIncrement = 0;
	}
	
	void OnEnable()
	{
		Messenger<ComboChainLink>.AddListener("comboLinkAdded", OnLinkAdded);
		Messenger<int,KillCounter>.AddListener("multiplierAdded", OnMultiplierAdded);
		Messenger<string>.AddListener("genericPopOut", OnGenericMsg);
		Messenger.AddListener("dotValueMultipliedPopOut", ShowDotValueMultiplier);
	}
	
	void OnDisable()
	{
		Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", OnLinkAdded);
		Messenger<int,KillCounter>.RemoveListener("multiplierAdded", OnMultiplierAdded);
		Messenger<string>.RemoveListener("genericPopOut", OnGenericMsg);
		Messenger.RemoveListener("dotValueMultipliedPopOut", ShowDotValueMultiplier);
	}

	// Update is called once per frame
	void Update () {
	
		// Each stacked pop-out refills this timer, so a quick burst keeps climbing, and a pause
		// returns the next pop-out to the player's height.
		_popOutTimeLeft -= TimeManager.deltaTime;
		
		if( _popOutTimeLeft <= 0 )
		{
			_popOutTimeLeft = 0;
			_currentYIncrement = 0;
		}
	}
	
	public void OnLinkAdded(ComboChainLink link)
	{
		// A link "Tiltfall" at multiplier 4, for example, shows "Tiltfall x4".
		string msg = link.LinkName + " x" + ComboMonitor.Instance.MultiplierValue;
		CreatePopOut(msg);
	}
	
	public void OnGenericMsg(string msg)
	{
		CreatePopOut(msg);
	}
	
	void CreatePopOut ( string text )
	{		
		Vector3 pos = _player.transform.position;
		pos.z -= 1;
		// With an increment of 0.5, three quick pop-outs sit at +0, +0.5 and +1.0 above the
		// player.
		pos.y += _currentYIncrement;
		
		_currentYIncrement += popOutYIncrement;
		
		_popOutTimeLeft = popOutIncreaseTime;

	   	GameObject popOut = Instantiate(popOutPrefab, pos, Quaternion.identity) as GameObject;
		tk2dTextMesh textMesh = popOut.GetComponent<tk2dTextMesh>();
		textMesh.text = text;
		
		// GetComponentsInChildren includes the object itself, so the root mesh is covered here
		// too; every text mesh gets the same text and is committed.
		tk2dTextMesh[] textChildren = popOut.GetComponentsInChildren<tk2dTextMesh>();
		foreach( tk2dTextMesh child in textChildren )
		{
			child.text = text;
			child.Commit();
		}
		
		textMesh.Commit();
	}
	
	public void OnMultiplierAdded( int number, KillCounter counter )
	{
		Vector3 pos = Vector3.zero;
		// These weapon types show the pop-out at the counter's own object; every other type uses
		// the player's position.
		if( counter.counterType == WeaponCounterType.Nuke ||
			counter.counterType == WeaponCounterType.MagicMissile ||
			counter.counterType == WeaponCounterType.DeathLaser ||
			counter.counterType == WeaponCounterType.Brimstone ||
			counter.counterType == WeaponCounterType.DotBombBoss )
		{
			pos = counter.gameObject.transform.position; 
		}
		else
		{
			pos = _player.transform.position;
		}
		
	   	GameObject popOut = Instantiate(popOutPrefab, pos, Quaternion.identity) as GameObject;
		tk2dTextMesh textMesh = popOut.GetComponent<tk2dTextMesh>();
		// No stacking offset or timer refresh here, so these pop-outs leave the link stack
		// untouched.
		textMesh.text = "x" + number;
		textMesh.Commit();
	}
	
	private void ShowDotValueMultiplier()
	{
		// String-named delayed calls: renaming either private method breaks them without a compile
		// error.
		Invoke("_CreateDelayedValue", 2);
		Invoke("_TransitionMusicBack", 4);
	}
	
	private void _TransitionMusicBack()
	{
		// Turns the boss layer down and the theme named by themeMusicParameter back up on the
		// shared music event.
		Fabric.EventManager.Instance.SetParameter("music/all_themes", "BossVolume", 0f);
		Fabric.EventManager.Instance.SetParameter("music/all_themes", themeMusicParameter, 1f);
	}
	
	private void _CreateDelayedValue()
	{
		Instantiate(dotValuePrefab);
	}
}
