/*
 * Turns a boss defeat into a combo: it unlocks award 6, sets the kill counter to 50 dot kills,
 * adds the named link, then announces "weaponFinished" for this object.
 */
using UnityEngine;

public class DotBombBossComboMonitor : BaseComboMonitor {
	public string comboName = "Counter Terrorists Win";
	
    public override void Start ()
	{
        base.Start();
    }

    // Update is called once per frame
    void Update () {
	
	}
	
	public void OnBossDefeated()
	{
		AwardListener.UnlockAward(6);
		
		killCounter.DotKills = 50;
		
		ComboMonitor.Instance.AddLink( new ComboChainLink(comboName) );
		
		Messenger<GameObject>.Invoke("weaponFinished", gameObject);
	}
}
