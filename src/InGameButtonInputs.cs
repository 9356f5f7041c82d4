/*
 * Turns an integer in-game UI button action into a change of the shared game state.
 */
using UnityEngine;

public class InGameButtonInputs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void InGameUiInput(int buttonAction){
		switch (buttonAction) {
			
			// Only action 0 alters the state.
			case 0: 
				StaticVariables.enum_gameState = eGAMESTATE.GamePlay;
				break;
			
			case 1: 
				break;
			
			case 2: 
				break;
			
			case 3: 
				break;
		}		
	}
	
	
}
