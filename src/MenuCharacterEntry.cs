/*
 * Drives the menu character's intro run: on an unfinished intro it starts running shortly after
 * load, moves forward each frame, slides and stops at named triggers, then shows the offer pop-up
 * once or enters the menu UI. After the intro, it is placed at its end spot and the camera is
 * moved to suit the menu state.
 */
using UnityEngine;

public class MenuCharacterEntry : MonoBehaviour 
{
    public Animator anim_menuChar;
    public bool mb_start;
    public MenuPopUpEffect mscript_offer;
    
	void Start () 
	{
        // Both branches place the character at the same spot; only the camera x differs, 35 for
        // the costume screen and 15 otherwise.
        if (StaticVariables.sv_bIntroDone)
        {
            if (StaticVariables.enum_uiState != e_MENU_STATE.Character_Costume)
            {
                mb_start = false;
                gameObject.transform.position = new Vector3(10.22181f, 0.05f, -0.02643124f);
                Camera.main.transform.position = new Vector3(15f, 1f, 0);
            }
            else
            {
                mb_start = false;
                gameObject.transform.position = new Vector3(10.22181f, 0.05f, -0.02643124f);
                Camera.main.transform.position = new Vector3(35f, 1f, 0);
            }
        }
        else
        {
            mb_start = false;
            // Invoke finds the method by its name string, so renaming StartTheRun breaks the
            // delayed start.
            Invoke("StartTheRun", 0.25f);
        }
	}
	
	void Update () 
	{
	    if (mb_start == true)
	    {
	        transform.Translate(Vector3.forward * Time.deltaTime * 5);
	    }
	}
    
    public void StartTheRun()
    {
        mb_start = true;
        anim_menuChar.SetTrigger("Run");
    }
    
    void OnTriggerEnter(Collider _TrigEnter)
    {
        if (_TrigEnter.gameObject.name == "SlideTrigger")
        {
            anim_menuChar.SetTrigger("Slide");
            Destroy(_TrigEnter.gameObject);
        }
        else if (_TrigEnter.gameObject.name == "StopTrigger")
        {
            mb_start = false;
            anim_menuChar.SetTrigger("Idle");
            Destroy(_TrigEnter.gameObject);
            if (StaticVariables.enum_uiState == e_MENU_STATE.MainMenu)
            {
                StaticVariables.sv_bIntroDone = true;            
                // Once this PlayerPrefs key is saved, later stops skip the offer pop-up and go
                // straight to the menu UI.
                if(!PlayerPrefs.HasKey(StaticVariables.sv_sprefFirstEnter))
                {
                    CallOfferPopUp();
                    PlayerPrefs.SetString(StaticVariables.sv_sprefFirstEnter, "true");
                }
                else
                {
                    MenuManager.staticscript_menuMgr.EnterMenuUI();
                }
            }
        }
    }
    
    public void SlideCollider()
    {
    
    }
    
    public void StandCollider()
    {
    
    }
    
    public void Run()
    {
    }

    public void CallOfferPopUp()
    {
        mscript_offer.gameObject.SetActive(true);
        StartCoroutine(mscript_offer.OnEntryAnimation(0.01f));
    }

    public void ExitOfferPop()
    {
        StartCoroutine(mscript_offer.OnExitAnimation());
        // The menu UI is entered at once, while the exit animation is still running as a
        // coroutine.
        MenuManager.staticscript_menuMgr.EnterMenuUI();
    }
    
}
