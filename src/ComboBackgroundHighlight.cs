/*
 * Shows and hides combo UI objects in step with the ComboMonitor singleton and its messages. Each
 * added link turns the toggles on, restarts the increase animation and writes the multiplier
 * label. Update watches the combo timer; when it drops below 1.34 seconds, the expire animation
 * plays and hiding the toggles and a lost sound are scheduled. A new link cancels those pending
 * calls, and a combo end or game end hides the toggles at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboBackgroundHighlight : MonoBehaviour 
{
    public List<GameObject> comboToggles;
    public tk2dTextMesh label;
    
    private float _time;
    public GameObject glow;
    public string increaseAnimName;
    public string expireAnimName;
    private Vector3 origGlowScale;
    
    private float[] _labelSizes;

    void Awake()
    {
        origGlowScale = glow.transform.localScale;
        
        // Label scales indexed by label length minus two; see Sizelabel.
        _labelSizes = new []{ 0.4f, 0.28f, 0.23f };
    }

	void Start ()
    {
	}
	
	void Update ()
    {
        ComboMonitor cm = ComboMonitor.Instance;
        if ( cm == null )
        {
            return;
        }
        
        // _time holds last frame's value, so this is true only on the one frame the timer crosses
        // from at least 1.34 to below it.
        if ( cm.ComboTimeLeft < 1.34f && _time >= 1.34f )
        {
            animation.Rewind(expireAnimName);
            animation.Play(expireAnimName);
            // The 1.34 delay equals the threshold, so the toggles go off about when the timer
            // reaches zero; the sound comes 1 second in.
            Invoke("ToggleComboOff", 1.34f);
            Invoke("PlayComboOffSound", 1f);
        }
        _time = cm.ComboTimeLeft;
	}
    
    void OnEnable()
    {
        Messenger.AddListener("comboEnded", ComboEnded);
        Messenger<ComboChainLink>.AddListener("comboLinkAdded", ComboLinkAdded);
        Messenger.AddListener("GameHasEnded", OnGameEnd);
    }
    
    void OnDisable()
    {
        Messenger.RemoveListener("comboEnded", ComboEnded);
        Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", ComboLinkAdded);
        Messenger.RemoveListener("GameHasEnded", OnGameEnd);
    }
    
    void ComboEnded ()
    {
        ToggleComboOff();
    }
    
    private void OnGameEnd()
    {
        ToggleComboOff();
    }
    
    void ComboLinkAdded ( ComboChainLink link )
    {
        // Turn combo on...
        CancelInvoke("ToggleComboOff");
        CancelInvoke("PlayComboOffSound");
        foreach ( GameObject go in comboToggles )
        {
            go.SetActive(true);
        }
        animation.Stop(expireAnimName);
        animation.Rewind(increaseAnimName);
        animation.Play(increaseAnimName);
        // reset glow y-scale
        glow.transform.localScale = origGlowScale;
        
        // Syncing _time to the refreshed timer keeps Update's crossing test from firing off the
        // old value.
        _time = ComboMonitor.Instance.ComboTimeLeft;
        
        label.text = "x" +ComboMonitor.Instance.MultiplierValue;
        label.Commit();
        Sizelabel(label.text);
    }

    void Sizelabel(string text)
    {
        // "x2" (length 2) uses 0.4, "x10" uses 0.28 and "x100" uses 0.23; MultiplierValue is at
        // least 2 once a link exists and at most 100, so the index stays in range.
        float size = _labelSizes[text.Length-2]; //for 2 character text. 0 index above
        label.gameObject.transform.localScale = new Vector3(size, size, size);
    }

    void PlayComboOffSound()
    {
        Fabric.EventManager.Instance.PostEvent("common/combo_lost", Fabric.EventAction.PlaySound, gameObject);
    }
    
    void ToggleComboOff()
    {
        foreach ( GameObject go in comboToggles )
        {
            go.SetActive(false);
        }
    }
}
