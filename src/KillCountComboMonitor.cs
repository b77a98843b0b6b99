/*
 * Polls the kill counter each frame and adds a link named messages[i] the first time dot kills
 * reach thresholds[i], moving through both arrays in order.
 */
using UnityEngine;

public class KillCountComboMonitor : BaseComboMonitor {
	
	public int[] thresholds = new int[]{10,20,30,40,50};
	public string[] messages = new string[]{ "You Only Tilt Twice", "A Dot To Kill", "License To Tilt", "Tilt Another Day", "Tiltfall" };
	
	private int _currentIndex;
	
    public override void Start ()
	{
        base.Start();
        _currentIndex = 0;
    }
	
    // Update is called once per frame
    void Update ()
	{
		if( _currentIndex < thresholds.Length )
		{
			if( killCounter.DotKills >= thresholds[_currentIndex] )
			{
				ComboMonitor.Instance.AddLink( new ComboChainLink(messages[_currentIndex]) );
				// Advances one index per frame, so a jump past several thresholds awards them on
				// consecutive frames.
				_currentIndex++;
			}
		}
	}	
}
