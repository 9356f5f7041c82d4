using UnityEngine;
//---------Script Purpose-------------------
//Holds the run at a tutorial step and shows that step's hint
//------------------------------------------
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager staticscript_tutorialmgr;

	public int mi_step;
	public GameObject[] mg_stepHints;//hint shown at each step, from step 1

	void OnEnable()
	{
		if (staticscript_tutorialmgr == null)
		{
			staticscript_tutorialmgr = this;
		}
		StaticVariables.enum_tutorialState = eGameTutorial.None;//a level has no tutorial until GameManager starts one
	}

	void OnDisable()
	{
		if (staticscript_tutorialmgr != null)
		{
			staticscript_tutorialmgr = null;
		}
	}

	//the player's tap on the hint (InGameButtonInputs) sets play going again: the tutorial is over
	void Update()
	{
		if (StaticVariables.enum_tutorialState != eGameTutorial.None && StaticVariables.enum_gameState == eGAMESTATE.GamePlay)
		{
			SetFalse();
			StaticVariables.enum_tutorialState = eGameTutorial.None;
		}
	}

	public void StopTutorial()
	{
		StaticVariables.enum_gameState = eGAMESTATE.TutorialOn;
		SetTrue();
	}

	//hide the hint while a pop-up is open
	public void SetFalse()
	{
		mg_stepHints[mi_step - 1].SetActive(false);
	}

	public void SetTrue()
	{
		mg_stepHints[mi_step - 1].SetActive(true);
	}
}
