using UnityEngine;

/// <summary>
/// Routes the player's collisions and triggers to death, gravity reset and pickup handling.
/// </summary>
public class PlayerCollisionCheck : MonoBehaviour {

	private CharacterController mcol_charControl;
	private CharacterControl mscript_character;
	public GameObject mprefab_orbCollected;
	public GameObject mprefab_coinCollected;
	public GameObject mprefab_deadSpirit;



	public Vector3 mv_offSetValue;

	/// <summary>
	/// Set only by a diamond pickup. It blocks every pickup branch until LateUpdate or any trigger
	/// exit clears it.
	/// </summary>
	bool mb_enter;

	void Start()
	{
		mb_enter = false;
		mcol_charControl = this.gameObject.GetComponent<CharacterController>();
		mscript_character = this.gameObject.GetComponent<CharacterControl>();
	}//END_START

	//A COLLECTED DIAMOND IS DESTROYED INSIDE ITS TRIGGER, SO NO EXIT EVENT CLEARS THE FLAG
	void LateUpdate()
	{
		mb_enter = false;
	}//END_LateUpdate

void OnCollisionEnter(Collision _colEnter)
{
	if (_colEnter.gameObject.tag == "Blockade") 
	{
					// Hits are ignored once the game state is LevelFailed.
					if (StaticVariables.enum_gameState != eGAMESTATE.LevelFailed) {
							if (mcol_charControl.isGrounded) 
							{			//COLLIDED WHILE ON GROUND
									mscript_character.HeadHitAnim ();

							} else 
							{				//COLLIDED WHILE IN AIR
									Instantiate (mprefab_deadSpirit, transform.position + mv_offSetValue, Quaternion.identity);
									// Hides child 0; GetChild throws if the player has no
									// children.
									this.transform.GetChild (0).gameObject.SetActive (false);
							}
							// The 1 s delay lets the hit effect play first. Invoke finds
							// CallLevelFail by name, so renaming it breaks the fail.
							Invoke ("CallLevelFail", 1);//DELAY OF SOME SECONDS THEN CALLED FAIL
							// Disabling the CharacterController also turns off its collider, so no
							// further hits arrive from it.
							mcol_charControl.enabled = false;	//CHARACTER_CONTROLLER CALLIDER TURNED OFF
					}
			} 
			else if (_colEnter.gameObject.tag == "Obstacle") 
			{
					if (StaticVariables.enum_gameState != eGAMESTATE.LevelFailed) 
					{
						Debug.Log (_colEnter.gameObject.name);
						Instantiate (mprefab_deadSpirit, transform.position + mv_offSetValue, Quaternion.identity);
						this.transform.GetChild (0).gameObject.SetActive (false);							
							Invoke ("CallLevelFail", 1);//DELAY OF SOME SECONDS THEN CALLED FAIL
							mcol_charControl.enabled = false;	//CHARACTER_CONTROLLER CALLIDER TURNED OFF
					}
			}
			else if (_colEnter.gameObject.tag == "Ground") 
			{
				// Touching any Ground-tagged collider resets gravity, including mid-level
				// landings.
				mscript_character.ResetGravity();
			}
}//END_COLLISIONENTER

void OnCollisionExit(Collision _colExit)
{
		if (_colExit.gameObject.tag == "Ground") 
		{
		}
}//END_COLLISIONEXIT		

//COLLIDERS FOR POWERUPS ON ROAD TO RESLENISH CHARACTER'S POWER
void OnTriggerEnter(Collider _trigEnter)
	{

		// A separate if rather than an else-if, and it has no game-state check, unlike the
		// collision deaths.
		if (_trigEnter.gameObject.tag == "Cliff_fall") 
		{
				Instantiate(mprefab_deadSpirit, transform.position + mv_offSetValue, Quaternion.identity);
				this.transform.GetChild(0).gameObject.SetActive (false);
				Invoke ("CallLevelFail", 1);//DELAY OF SOME SECONDS THEN CALLED FAIL
				mcol_charControl.enabled = false;	//CHARACTER_CONTROLLER CALLIDER TURNED OFF

		}

		if (_trigEnter.gameObject.tag == "IcePower")

		{
			if(mb_enter == false)
			{
				// Destroy is deferred to the end of the frame, so the orb's position is still
				// readable on the next line.
				MagicManager.staticscript_magicManager.MagicPower (1, 1);//1 IS ICE//1 IS TO INCREMENT (NOT FOR DECREMENT)
				Destroy(_trigEnter .gameObject);//destroy orb
				Instantiate(mprefab_orbCollected,_trigEnter .gameObject.transform.position, Quaternion.identity);//TO INSTANCIATE BROKEN PREFAB...parent with all its chlidren
			}
		}
	else 	if (_trigEnter.gameObject.tag == "FirePower")
		{
			if(mb_enter == false)
			{
				MagicManager.staticscript_magicManager.MagicPower (2, 1);//2 IS FIRE//1 IS TO INCREMENT (NOT FOR DECREMENT)
				Destroy(_trigEnter .gameObject);
				Instantiate(mprefab_orbCollected,_trigEnter .gameObject.transform.position, Quaternion.identity);//TO INSTANCIATE BROKEN PREFAB...parent with all its chlidren
			}
		}
	else 	if (_trigEnter.gameObject.tag == "ShieldPower")
		{
			if(mb_enter == false)
			{
				MagicManager.staticscript_magicManager.MagicPower (3, 1);//3 IS SHIELD//1 IS TO INCREMENT (NOT FOR DECREMENT)
				Destroy(_trigEnter .gameObject);
				Instantiate(mprefab_orbCollected,_trigEnter .gameObject.transform.position, Quaternion.identity);//TO INSTANCIATE BROKEN PREFAB...parent with all its chlidren
			}
		}
	else 	if (_trigEnter.gameObject.tag == "Daimond")
		{
			if(mb_enter == false)
			{
				// Set before the pickup work, so a second diamond trigger in the same frame is
				// skipped.
				mb_enter = true;
				SoundManager.staticscript_soundMgr.DiamondSound();
				Destroy(_trigEnter.gameObject);	
				Instantiate(mprefab_coinCollected,_trigEnter  .gameObject .transform.position , Quaternion.identity );//TO INSTANCIATE BROKEN PREFAB...parent with all its chlidren
				
				GameManager.staticscript_gameManager.CollectedDaimond();//increment count of daimond collected in game
				
				//achievementHandler
				AchievementHandler.staticscript_AchHandler.DiamondCount();
			}
		}

	
}//END_TriggerEnter

/// <summary>
/// Every branch clears the flag, so exiting any trigger clears it regardless of tag.
/// </summary>
void OnTriggerExit(Collider _trigExit)
	{

		if (_trigExit.gameObject.tag == "Daimond")
		{
				mb_enter = false;
		}
		else if (_trigExit.gameObject.tag == "IcePower")
		{
				mb_enter = false;
		}
		else if (_trigExit.gameObject.tag == "FirePower")
		{
				mb_enter = false;
		}
		else if (_trigExit.gameObject.tag == "ShieldPower")
		{
				mb_enter = false;
		}
		else
		{
				mb_enter = false;
		}
	}//END_OnTriggerEXit
//------------CALLED WHEN LEVEL FAILED

	public void CallLevelFail()
	{
		GameManager.staticscript_gameManager.LevelFail();	//CALLED LEVEL FAIL

	}

}//END_CLASS
