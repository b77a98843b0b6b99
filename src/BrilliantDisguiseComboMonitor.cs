/*
 * Counts how long this component stays enabled, using TimeManager.deltaTime. Once that reaches
 * minimumCoverTime, it unlocks the Deep Cover award and adds one combo link; OnExtension adds a
 * further link whenever it is passed this GameObject.
 */
using UnityEngine;

public class BrilliantDisguiseComboMonitor : BaseComboMonitor
{
    public string extensionComboName = "Deep Cover";
    public float minimumCoverTime = 8;

    private float _coverTime;
    private bool _triggered;
    
    public override void Start()
    {
        base.Start();
        
        _coverTime = 0;
        _triggered = false;
    }
    
    public void OnExtension ( GameObject obj )
    {
        if ( gameObject == obj )
        {
            // Add to combo
            ComboMonitor.Instance.AddLink (new ComboChainLink(extensionComboName));
        }
    }
    
    void Update()
    {
        _coverTime += TimeManager.deltaTime;
        // _triggered limits the award and link to once after each Start; with the default of 8,
        // they fire on the first frame where the sum reaches 8.
        if ( _coverTime >= minimumCoverTime && !_triggered )
        {
            _triggered = true;
            AwardListener.UnlockAward(AwardID.DEEP_COVER);
            ComboMonitor.Instance.AddLink (new ComboChainLink(extensionComboName));
        }
    }
}
