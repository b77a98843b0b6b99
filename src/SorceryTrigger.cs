/*
 * Counts combo links announced while enabled and reports each new total as absolute progress to
 * three awards. The count begins at zero in Start and survives re-enabling.
 */
using UnityEngine;

public class SorceryTrigger : MonoBehaviour {

	private int _count;
	
	// Use this for initialization
	void Start () {
		_count = 0;
	}
	
	void OnEnable() {
		Messenger<ComboChainLink>.AddListener( "comboLinkAdded", OnCombo );
	}
	
	void OnDisable() {
		Messenger<ComboChainLink>.RemoveListener( "comboLinkAdded", OnCombo );
	}
	
	void OnCombo( ComboChainLink link ) {
		
		_count++;

		AwardListener.UpdateAwardProgressAbsoluteValue( 24, _count );
		AwardListener.UpdateAwardProgressAbsoluteValue( 28, _count );
		AwardListener.UpdateAwardProgressAbsoluteValue( 47, _count );
	}
	
	// Update is called once per frame
	void Update () {
	}
}
