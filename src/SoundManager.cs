 using UnityEngine;
//---------------scrip puropse---------------
//TO MANAGE ALL THE DIFFERENT SOUNDS FROM ONE CLASS
//-------- CALLED ON--------
//menu, gamemanager,soundmanager gameobjectj,
//persistent singleton scene to scene when not changed
//-------------------------------------------
public class SoundManager : MonoBehaviour {

	public  AudioSource audio_menu, audio_btn, audio_slidePage, audio_loading
			,audio_levelFail,audio_levelWin,audio_slide, audio_jump,
			audio_fireWorks,audio_inGame,audio_diamond;


	public static SoundManager staticscript_soundMgr;//reference to soundManager itself

	
//-----------INITIALIZATION CASES-----------

	void OnEnable () 
	{
		if (staticscript_soundMgr == null)
			staticscript_soundMgr = this;
		
		
	}//END_OnEnable


	void OnDisable()
	{
		if (staticscript_soundMgr != null)
			staticscript_soundMgr = null;	
		
	}//END_OnDisable
	void Start () 
	{	
				//if first started on Menu then call this
				if (Application.loadedLevelName == "Menu") 
						{
							
							MenuMusic ();
							
						}
						//if in-game
				else	if (GameManager.staticscript_gameManager != null) 
						{
							
							InGameMusic ();
							
						}
						//if in loadingscene
				else if (Application.loadedLevelName == "LoadingScene") 
						{
							
							LoadingPage ();
							
						}



	}//END_START
	

//-----------RUNNING STATES----------
	
	public void MenuMusic()
	{

		audio_menu.Play ();

	}//END_MenuMusic

	public void InGameMusic()
	{
		
		audio_inGame.Play ();
		
	}//END_InGameMusic
	
	public void LoadingPage()
	{
		audio_loading.Play ();
	}//END_LoadingPage
	
	public void ButtonSound()
	{
		audio_btn.Play ();
		
	}//END_ButtonSound
	
	public void SlidePage()
	{
		Debug.Log ("Slide page Called");
		audio_slidePage.Play ();
	}//END_SlidePage
	
	public void FireWorks()
	{
		audio_fireWorks.Play ();
	}//END_FireWorks
	
	public void LevelWin()
	{
		audio_levelWin.Play ();
	}//END_LevelWin
	
	public void LevelFail()
	{
		audio_levelFail.Play ();
	}//END_LevelFail
	
	public void SlidePlayer()
	{
		audio_slide.Play ();
	}//END_SlidePlayer
	
	public void Jump()
	{
		audio_jump.Play ();
	}//END_Jump
	
	public void DiamondSound()
	{
		audio_diamond.Play ();
	}//END_DiamondSound
}//END_CLASS
