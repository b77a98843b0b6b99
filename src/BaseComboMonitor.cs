/*
 * Base for per-weapon combo trackers. While enabled, it listens for the "weaponFinished" message
 * and switches itself off when the finished weapon is its own GameObject, which also stops any
 * subclass Update.
 */
using UnityEngine;

public class BaseComboMonitor : MonoBehaviour
{
    public KillCounter killCounter;
    
    public virtual void Start()
    {
    
        Init();
    }
    
    private void Init()
    {
    }
    
    protected virtual void OnEnable()
    {
        Messenger<GameObject>.AddListener("weaponFinished", OnWeaponFinished);
    }
    
    protected virtual void OnDisable()
    {
        Messenger<GameObject>.RemoveListener("weaponFinished", OnWeaponFinished);
    }
    
    private void OnWeaponFinished ( GameObject weap )
    {
        if ( weap == gameObject )
        {
            enabled = false;
        }
    }
}
