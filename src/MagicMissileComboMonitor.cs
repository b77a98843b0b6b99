using UnityEngine;

public class MagicMissileComboMonitor : MonoBehaviour {

	/// <summary>
	/// A link fires at each multiple of this count in an unbroken run of one colour, for example at
	/// 3, 6, 9.
	/// </summary>
	public int triggerCount = 3;
	public string comboName = "Color Coordinated";
	
	private int _count;
	private int _lastIndex;
	
	// Use this for initialization
	void Start ()
	{
		_lastIndex = -1;
	}
	
	void OnEnable()
	{
		Messenger<int>.AddListener("magicMissileTriggered", OnMissileTriggered);
	}
	
	void OnDisable()
	{
		Messenger<int>.RemoveListener("magicMissileTriggered", OnMissileTriggered);
	}
	
	// Called with the color index of the magic missile
	void OnMissileTriggered( int colorIndex )
	{			
		// A first missile starts the run at one.
		if( _lastIndex < 0 )
		{
			// start counting
			_count = 1;
		}
		else
		{
			// if the values match
			if( _lastIndex != colorIndex )
				CancelCombo();
			else
				CountTowardsCombo();
		}
				
		_lastIndex = colorIndex;
	}
		
	void CancelCombo() 
	{ 
		// A different colour starts a new run of one, the current missile.
		_count = 1;
	}
	
	void CountTowardsCombo() 
	{
		_count++;
		if( _count % triggerCount == 0 )
			TriggerCombo();
	}
	
	void TriggerCombo()
	{
		ComboMonitor.Instance.AddLink( new ComboChainLink(comboName) );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
