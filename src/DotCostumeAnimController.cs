/*
 * Plays the costume's animation clip for the current state of the DotCostumeStateMachine on the
 * same object. Start maps each state to a clip name. On a state change, Update cross-fades to that
 * state's clip over half a second. For the eight direction states, Update then sets the clip's
 * position to the state machine's normalizedSpeed each frame, so the clip follows movement speed
 * instead of time.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(DotCostumeStateMachine))]
public class DotCostumeAnimController : MonoBehaviour
{
	private Animation animations;
	/// <summary>
	/// Holds ten entries. A currentState with no entry makes the lookups in Update throw.
	/// </summary>
	private Dictionary< DotCostumeState, string > states;
	private string[] stateNames;
	
	private DotCostumeStateMachine stateMachine;

	void Start()
	{
		this.animations = this.GetComponent<Animation>();
		this.stateMachine = this.GetComponent<DotCostumeStateMachine>();
		
		this.states = new Dictionary<DotCostumeState, string>();
		this.states.Add( DotCostumeState.North, "wpn_BrilliantDisguise_N" );
		this.states.Add( DotCostumeState.South, "wpn_BrilliantDisguise_S" );
		this.states.Add( DotCostumeState.East, "wpn_BrilliantDisguise_E" );
		this.states.Add( DotCostumeState.West, "wpn_BrilliantDisguise_W" );
		this.states.Add( DotCostumeState.NorthWest, "wpn_BrilliantDisguise_NW" );
		this.states.Add( DotCostumeState.NorthEast, "wpn_BrilliantDisguise_NE" );
		this.states.Add( DotCostumeState.SouthWest, "wpn_BrilliantDisguise_SW" );
		this.states.Add( DotCostumeState.SouthEast, "wpn_BrilliantDisguise_SE" );
		this.states.Add( DotCostumeState.AtRest, "wpn_BrilliantDisguise_atRest" );
		this.states.Add( DotCostumeState.Dying, "wpn_BrilliantDisguise_death" );
	}
	

	void Update()
	{	
		if( this.stateMachine.ChangedState() )
		{
			string valName = this.states[ this.stateMachine.currentState ];
			
			if( this.stateMachine.currentState == DotCostumeState.AtRest )
			{
				this.animations.CrossFade( valName, 0.5f );
			}
			else
			{
				this.animations.CrossFade( valName, 0.5f );
			}
		}

		// At rest and dying, the clips play on their own. The other states are positioned by hand.
		if( this.stateMachine.currentState != DotCostumeState.AtRest &&
			this.stateMachine.currentState != DotCostumeState.Dying )
		{
			this.animation[ this.states[ this.stateMachine.currentState ] ].normalizedTime = this.stateMachine.normalizedSpeed;
		}
	}
}
