using UnityEngine;

public class CharacterControl : MonoBehaviour {

	 public float mf_speed;
  	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	public bool mb_turned;
	AnimationControl mscript_animControl;
	private CharacterController controller;

	[HideInInspector] public string s_characterState;
	private Vector3 moveDirection; //to store character moving direction
	private int count;
	public CharacterController playerCharacterController;
	public CapsuleCollider mcap_playercollider;

	private Vector3 mv_lowColValue; //for slide collider
	private Vector3 mv_highColValue; //for run collider
	[HideInInspector]public bool mb_fallToDeath; //returns true if character falls.


	 void Start()
	 {
		//**  Check if Mobile Platform or Not  **//
		StaticVariables.sv_bmobileControl = true;
		StaticVariables.sv_bBack = false;
		mb_turned = false;
		 print("Mobile Platform: " + StaticVariables.sv_bmobileControl);
		mv_lowColValue = new Vector3(0, 0.25f, 0);
		mv_highColValue = new Vector3(0, 0.9f, 0);

		moveDirection = transform.forward; //initial charcter moving direction.
		controller = GetComponent <CharacterController>();
		mscript_animControl = gameObject.GetComponent<AnimationControl>();
		 StaticVariables.sv_bstartRun = false;
   	 }

     void Update()
    {
        if (controller.enabled)//check if gameobject is active which in turn checks if the game is not over
        {
            if (StaticVariables.enum_gameState != eGAMESTATE.Pause && StaticVariables.enum_gameState != eGAMESTATE.Exit && StaticVariables.enum_gameState != eGAMESTATE.LevelFailed &&StaticVariables.enum_gameState != eGAMESTATE.TutorialOn)
            {
                MobileControl();
            }
            else
            {
                mscript_animControl.StandIdle();
            }
        }
    }

    public void MobileControl()
    {
		if(StaticVariables.sv_bstartRun && StaticVariables.enum_actionState != eMobileActionState.Magic) //do not go through this switch if activation time is on
		{
			if(mb_fallToDeath && StaticVariables.enum_actionState == eMobileActionState.Stop)
			{
				moveDirection = Vector3.zero;
				moveDirection.y -= gravity * Time.deltaTime*12;
				controller.Move(moveDirection * Time.deltaTime * mf_speed); //  move the player
			}

			if (controller.isGrounded) //if character is on the ground
			{

				switch (s_characterState)//check character state
				{
					case "Stop":
						mscript_animControl.StandIdle();
						return;

					case "Jump":
						mscript_animControl.Jump();
						moveDirection.y = jumpSpeed;
						Debug.Log ("Jump Now");
						break;

					case "Slide":
						if (StaticVariables.enum_gameState != eGAMESTATE.LevelFailed)
						{
							mscript_animControl.Slide();
							s_characterState = "Run";
							StaticVariables.enum_actionState  = eMobileActionState.Run;
						}
	        	    	break;

					default:
						mscript_animControl.Run();
						s_characterState = "Run";
						break;
				}

	        }
			else //if character is not on ground as in jumping.
			{
	        		moveDirection.y -= gravity * Time.deltaTime;
				if ( StaticVariables.enum_actionState == eMobileActionState.Stop)
				{
					s_characterState = "Run";
					StaticVariables.enum_actionState  = eMobileActionState.Run;
				}
			}

			//set movedirection backward
			if(StaticVariables.sv_bBack)
			{
				if(mb_turned)
				{
					Debug.Log ("run back");
					moveDirection = Vector3.zero;
					moveDirection = -Vector3.forward;
				}
				mb_turned = false;
			}
			else //move current moving forward
			{
				if(!mb_turned)
				{
					Debug.Log ("run front");
					moveDirection = Vector3.zero;
					moveDirection = Vector3.forward;
				}
				mb_turned = true;
			}
	
				if(StaticVariables.sv_bstartRun)
					controller.Move(moveDirection * Time.deltaTime * mf_speed);

	
		}
    }

	bool isGrounded()
	{
		if(controller.collisionFlags == CollisionFlags.Below)
		{
			return true;
		}
		return false;
	}

	public void SlideCollider()
	{
		//**  make chracter controller smaller and move lower while sliding on the ground  **//
		Debug.Log ("Slide Collider");
		playerCharacterController.height = 0;
		playerCharacterController.center = mv_lowColValue;

        //**   making capsule smaller while sliding  **//
        mcap_playercollider.center = mv_lowColValue;
		mcap_playercollider.height = 0;

    }

	public void StandCollider()
	{
		//**  make chracter controller bigger and reset its original position while Running **//
		Debug.Log ("Stand Collider");
		playerCharacterController.height = 1.8f;
		playerCharacterController.center = mv_highColValue;
		
        //**   retore capsule to normal while running  **//
       mcap_playercollider.center = mv_highColValue;
		mcap_playercollider.height =2;
	}

    public  void HeadHitAnim()
    {
        mscript_animControl.Dead();
    }

    public void ResetGravity()
    {
        moveDirection.y = 0;
    }
}
