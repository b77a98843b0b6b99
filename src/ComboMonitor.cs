/*
 * A singleton holding the current combo as a list of links plus a countdown. AddLink appends a
 * link and resets the countdown to comboLiveTime. It also updates awards and analytics and
 * broadcasts "comboLinkAdded", plus "comboStarted" on the first link. Update counts down with
 * TimeManager.deltaTime, and EndCombo broadcasts "comboEnded" and clears the list. While
 * BossSpawnHandler.BOSS_COUNT is above zero, the timer pauses and AddLink ignores new links.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboMonitor : MonoBehaviour
{
    private static ComboMonitor _instance;
    private List<ComboChainLink> _links;
    public float comboLiveTime = 10;
    private float _comboTimeLeft;
    private int _bestMultiplierValue;
    
    public static ComboMonitor Instance
    {
        get { return _instance; }
    }
    
    public bool IsInCombo
    {
        get { return _links.Count > 0; }
    }
    
    public int MultiplierValue
    {
        //TTL-390 cap combo at x100
        get { return Mathf.Min(_links.Count + 1, 100); }
    }
    
    public int BestMultiplierValue
    {
        get { return _bestMultiplierValue; }
    }
    
    public float ComboTimeLeft
    {
        get { return _comboTimeLeft; }
    }
    
    void Awake()
    {
        // The latest Awake takes the slot and OnDestroy empties it, so Instance can be null, as
        // ComboBackgroundHighlight checks.
        _instance = this;
        _links = new List<ComboChainLink>();
        _bestMultiplierValue = 0;
    }
    
    void OnDestroy()
    {
        _instance = null;
    }
    
    void Start ()
    {
	}
	
	void Update ()
    {
        if ( IsInCombo && BossSpawnHandler.BOSS_COUNT == 0)
        {
            _comboTimeLeft -= TimeManager.deltaTime;
            if ( _comboTimeLeft <= 0 )
            {
                EndCombo();
            }
        }
	}
    
    public void EndCombo()
    {
        // Ending an empty combo sends nothing.
        if ( _links.Count > 0 )
        {
            // The message goes out before the list is cleared, so listeners still see the old
            // links and multiplier.
            Messenger.Invoke("comboEnded");
            _links.Clear();
        }
    }
    
    public void OnComboStarted()
    {
        Messenger.Invoke("comboStarted");
    }
    
    public void AddLink ( ComboChainLink combo )
    {
        if ( BossSpawnHandler.BOSS_COUNT > 0 )
        {
            return;
        }
        
        
        Fabric.EventManager.Instance.PostEvent("common/combo_triggered", Fabric.EventAction.PlaySound, gameObject);
        
        AwardListener.UpdateAwardProgressWithDelta(AwardID.COMBO_BREAKER, 1);
        AwardListener.UpdateAwardProgressWithDelta(AwardID.COMBO_MASTER, 1); //Combo master event
        // Every link refreshes the full countdown, so the combo lives on as long as links keep
        // coming within comboLiveTime.
        _comboTimeLeft = comboLiveTime;
        _links.Add(combo);
        if ( _links.Count == 1 )
        {
            OnComboStarted();
        }
        
        if ( _links.Count == 4)
        {
            AwardListener.UnlockAward(AwardID.COMBO_FINISHER);
        }
        if (_links.Count == 14)
        {
            AwardListener.UnlockAward(AwardID.DOUBLE_COMBO_FINISHER);
        }
        // Reports links plus one without the 100 cap used by MultiplierValue.
        AwardListener.UpdateAwardProgressAbsoluteValue(AwardID.COMBO , (_links.Count + 1) );

        Messenger<ComboChainLink>.Invoke("comboLinkAdded", combo);
        
        if ( _bestMultiplierValue < MultiplierValue )
        {
            _bestMultiplierValue = MultiplierValue;
        }
        
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("trickName", combo.LinkName);
        SocialGamingManager.logEventWithParameters("trick_executed", dic, false);
    }
    
    private void PrintCombo()
    {
        string logStr = string.Empty;
        foreach ( ComboChainLink link in _links )
        {
            logStr += link.ToString() + " + ";
        }
        logStr = logStr.TrimEnd(" + ".ToCharArray());
        Debug.Log(logStr);
    }
}
