/*
 * Counts the bounces that the "playerHitBrimstone" message reports for this stone and turns them
 * into combo links and awards; that subscription follows OnEnable and OnDisable alongside the base
 * weaponFinished one.
 */
using UnityEngine;

public class BrimstoneComboMonitor : BaseComboMonitor
{
    public string comboName = "Triple Dribble!";
    public string additionalBounceName = "He's On Fire!";

    private int _bounces;
    
    public override void Start()
    {
        base.Start();
        _bounces = 0;
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger<GameObject>.AddListener("playerHitBrimstone", OnBrimstoneBounce);
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<GameObject>.RemoveListener("playerHitBrimstone", OnBrimstoneBounce);
    }
    
    public void OnBrimstoneBounce ( GameObject stone )
    {
        if ( stone == gameObject )
        {
            _bounces++;
            
            // Bounces 1 and 2 add nothing, bounce 3 adds comboName and the triple-bounce award,
            // and every bounce from 4 on adds additionalBounceName, so the modulo branch is only
            // reached at 3.
            if ( _bounces > 3 )
            {
                // it's on fire!
                ComboChainLink link = new ComboChainLink(additionalBounceName);
                ComboMonitor.Instance.AddLink (link);
            }
            else if ( _bounces % 3 == 0 )
            {
                AwardListener.UnlockAward(AwardID.TRIPLE_BOUNCE);
                ComboChainLink link = new ComboChainLink(comboName);
                ComboMonitor.Instance.AddLink (link);
            }
            
            // This is checked apart from the chain above, so bounce 6 both adds a link and unlocks
            // the on-fire award.
            if ( _bounces == 6 )
            {
                AwardListener.UnlockAward(AwardID.HES_ON_FIRE);
            }
        }
    }
}
