/*
 * Runs one level's session: on enable it finds the player's components, then parses the level
 * number from the selected scene name and drives the shared game state held in StaticVariables
 * through play, pause, exit, fail and win. UI buttons arrive as strings in InGameUiInput and
 * branch into the pause, purchase, store and scene-load paths. Pop-ups animate through
 * PopUpEffects coroutines, and many steps are chained with Invoke or iTween callbacks by method
 * name, so renaming those methods breaks the chain without a compile error. The persisted diamond
 * total lives in PlayerPrefs: wins add to it, spell purchases take from it, and native purchases
 * credit it through OncallBackFromInappSuccess.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable only when empty and cleared in OnDisable, so other scripts reach this
	/// manager through it only while it is enabled.
	/// </summary>
	public static GameManager staticscript_gameManager;

	public PopUpEffects mscript_levelFail;
	public PopUpEffects mscript_levelWin;
	public PopUpEffects mscript_Pause;
	public PopUpEffects mscript_RateMe;
	public PopUpEffects mscript_ShareMe;
	public PopUpEffects mscript_InGamePurchase;
	public PopUpEffects mscript_inGameStore;
	public PopUpEffects mscript_exitPop;

	/// <summary>
	/// Seconds of active play. Update adds to it only while the state is GamePlay, so pauses,
	/// pop-ups and countdowns do not count. LevelComplete reads it for the star rating.
	/// </summary>
	private float mf_timeRecord = 0.0F;

	public int  mi_currentLevel;
	public int mi_nextLevel;
	/// <summary>
	/// Diamonds collected in this attempt. Start resets it, and only LevelComplete adds it to the
	/// persisted total, so a failed attempt adds nothing.
	/// </summary>
	[HideInInspector]public int mi_daimonds=0; //collected diamonds
	/// <summary>
	/// Cached copy of the persisted total, loaded in Start and re-read after each spell purchase.
	/// PurchaseCheck tests its costs against this value.
	/// </summary>
	public int mi_totalDaimond;
	
	//game objects
	public GameObject mg_star1;
	public GameObject mg_star2;
	public GameObject mg_star3;
	public GameObject mg_controlUI;
	public GameObject mg_tutorial;
	
	//text
	public Text mtext_daimond;
	public Text mtext_time;
	public Text mtext_totalD;
	public Text mtext_spellCount;

	CharacterControl mscript_charControl;
	AnimationControl mscript_animControl;

	int mi_swipeTouchID;

	/// <summary>
	/// TurnCharacter switches between these two fixed rotations, and FacingDirection compares the
	/// current rotation against mq_faceBack.
	/// </summary>
	Quaternion mq_faceFront;
	Quaternion mq_faceBack;
	/// <summary>
	/// True means the next TurnCharacter call turns the character to face back.
	/// </summary>
	bool mb_back = true;


	/// <summary>
	/// Icon of the spell type the player holds. Start hides it, and DisplayMagicType shows it with
	/// a sprite that matches the type.
	/// </summary>
	public Image img_src;
	public Sprite sprite_ice;
	public Sprite sprite_fire;
	public Sprite sprite_shield;

	public bool mb_tutorial;

	public Text mtext_totalGems;
	public Text mtext_gems;
	
	/// <summary>
	/// Countdown image. TimerOne, TimerTwo and TimerThree show msprite_three, msprite_two and
	/// msprite_one in that order.
	/// </summary>
	public Image mImg_timer=null;
	public Sprite msprite_one = null;
	public Sprite msprite_two = null;
	public Sprite msprite_three = null;

	public Text mtext_pack1;
	public Text mtext_pack2;
	public Text mtext_pack3;
	
	void OnEnable()
	{
		if(staticscript_gameManager == null){
			staticscript_gameManager = this;
		}

		// If no object carries the Player tag, FindGameObjectWithTag returns null and the
		// GetComponent calls below throw.
		mg_controlUI	= GameObject.FindGameObjectWithTag ("ControlUI");
		mscript_charControl = GameObject.FindGameObjectWithTag ("Player").GetComponent<CharacterControl>();
		mscript_animControl = GameObject.FindGameObjectWithTag ("Player").GetComponent<AnimationControl>();

		// The spell count resets on every enable, so each level load starts with no spells.
		StaticVariables.sv_ispellNumber = 0;
	}

	void OnDisable()
	{
		if (staticscript_gameManager != null) {
			staticscript_gameManager = null;
		}
	}
	// Use this for initialization
	void Start () {
		// Without a menu selection, for example when this scene is started directly, the name of
		// the loaded scene is used, which IdentifyLevel then parses.
		if (StaticVariables.sv_sLevelSelected == null) {
			StaticVariables.sv_sLevelSelected = Application.loadedLevelName;
		}
		// Must run before the level check below, because that check reads mi_currentLevel.
		IdentifyLevel ();
		mi_daimonds = 0;
		mtext_daimond.text = mi_daimonds.ToString ();


		mi_totalDaimond=	PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);

		img_src.gameObject.SetActive (false);



		// From level 5 on, play waits in state None with the controls hidden, and the purchase
		// pop-up opens after 1 s. Closing it through ExitPurchase calls ControlsIn, which starts
		// play. Earlier levels start at once.
		if (mi_currentLevel>=5) {
			StaticVariables.enum_gameState=eGAMESTATE.None;
			mg_controlUI.SetActive(false);
			Invoke("InGamePurchase",1.0F);

		}else {
			ControlsIn();
		}

		StaticVariables.enum_actionState = eMobileActionState.Stop;
		Input.multiTouchEnabled = true;

		mf_timeRecord = 0.0F;


		// Front is the identity rotation and back is a 180 degree turn about Y. mb_back is set to
		// true to match the front-facing start.
		mq_faceFront = Quaternion.Euler (0, 0, 0);
		mq_faceBack = Quaternion.Euler (0, 180.0F, 0);
		mb_back = true; 
		StaticVariables.sv_bBack = false;

		// Sets the countdown image's scale to zero, which hides it until a resume countdown runs.
		TimerEnd();

		// The labels of the three buy buttons come from the native side, one for each pack number.
		mtext_pack1.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
		mtext_pack2.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		mtext_pack3.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);


		//Full screen advertisement at game play start
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.GamePlay);

		StaticVariables.enum_magicType = eMagicType.none;


	}





	void Update(){


		// Example: 125.7 s gives minutes floor(2.095) = 2 and seconds floor(5.7) = 5, shown as
		// "2:05".
		if(StaticVariables.enum_gameState == eGAMESTATE.GamePlay){
			mf_timeRecord += Time.deltaTime;
			float minutes = Mathf.Floor (mf_timeRecord/ 60);
			float seconds = Mathf.Floor (mf_timeRecord % 60);
			mtext_time.text = string.Format("{0:0}:{1:00}",minutes,seconds);
		}
	}

	public void LevelFail(){

		// This guard makes fail and win exclusive and lets each happen once. After either state is
		// reached, later calls only log.
		if (StaticVariables.enum_gameState != eGAMESTATE.LevelComplete && StaticVariables.enum_gameState != eGAMESTATE.LevelFailed ) {
			// A static counter, so it keeps counting across level loads. Every third fail (3, 6, 9
			// and so on) while fewer than 20 levels are unlocked asks the native side for the
			// unlock offer below.
			StaticVariables.sv_iFails++;
			StaticVariables.enum_magicType = eMagicType.none;

			StaticVariables.enum_gameState = eGAMESTATE.LevelFailed;
			MagicManager.staticscript_magicManager.DestroyAfterWin();

			// Achievement counters are written to PlayerPrefs on fail as well as on win.
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefDestruction,AchievementHandler.staticscript_AchHandler.mi_obstaclesDestroyed);
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefMagicUsed,AchievementHandler.staticscript_AchHandler.mi_magicUsed);
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefCollectDaimonds,AchievementHandler.staticscript_AchHandler.mi_diamondCount);

			SoundManager.staticscript_soundMgr.LevelFail ();

			mg_controlUI.gameObject.SetActive (false);



			mscript_levelFail.gameObject.SetActive (true);
			StartCoroutine (mscript_levelFail.OnEntryAnimation (StaticVariables.enum_gameState, 0.01f));

			// The fail ad is delayed 1 s so the fail pop-up can start its entry animation first.
			Invoke("LevelFailAdCall",1.0F);

			if(StaticVariables.sv_iFails %3 ==0 && PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels)<20)
			{
				// The result comes back to OncallBackFromInappSuccess, where the UnlockAllLevels
				// state sets unlocked levels to 20.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockLevelsNative,string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(this.OncallBackFromInappSuccess), eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

		}
		Debug.Log("Fail");

	}
	
	public void LevelComplete()
	{

		if (StaticVariables.enum_gameState != eGAMESTATE.LevelFailed && StaticVariables.enum_gameState != eGAMESTATE.LevelComplete) {
			Debug.Log("Inside LevelWin Condition");
			StaticVariables.enum_magicType = eMagicType.none;

			StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;
			MagicManager.staticscript_magicManager.DestroyAfterWin();

			PlayerPrefs.SetInt(StaticVariables.sv_iPrefDestruction,AchievementHandler.staticscript_AchHandler.mi_obstaclesDestroyed);
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefMagicUsed,AchievementHandler.staticscript_AchHandler.mi_magicUsed);
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefCollectDaimonds,AchievementHandler.staticscript_AchHandler.mi_diamondCount);

			SoundManager.staticscript_soundMgr.LevelWin ();

			mscript_levelWin.gameObject.SetActive (true);

			PlayerPrefs.SetInt (StaticVariables.sv_iPrefTotalDaimonds, ( PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds) + mi_daimonds));


			StartCoroutine (mscript_levelWin.OnEntryAnimation (StaticVariables.enum_gameState, 0.01f));

			mtext_gems.text = mi_daimonds.ToString ();
			mtext_totalGems.text = (PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds)).ToString();

			// The first matching branch decides, so a time of exactly 50 s gets three stars and
			// exactly 90 s gets two. Example: 72.3 s gives two stars, and 95 s gives one.
			if(mf_timeRecord <= 50F){
				StarThree();
			}
			else if(mf_timeRecord >= 50F && mf_timeRecord <= 90F){
				StarTwo();
			}
			else if(mf_timeRecord >= 90F){
				StarOne();
			}


			// Progress only increases. Winning an earlier level again does not lower the unlocked
			// count.
			if (PlayerPrefs.GetInt (StaticVariables.sv_iPrefUnlockedLevels) < mi_nextLevel) {
				PlayerPrefs.SetInt (StaticVariables.sv_iPrefUnlockedLevels, mi_nextLevel);
			}


			// A next level of 11 means level 10 was just won. Any next level of 21 or more counts
			// as completing level 20.
			if (mi_nextLevel == 11) {
				AchievementHandler.staticscript_AchHandler.LevelTenComplete ();
			} else if(mi_nextLevel >= 21) {
				AchievementHandler.staticscript_AchHandler.LevelTwentyComplete ();
			}

			//Set Score
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitScore,string.Empty+(mi_daimonds*10).ToString(), null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);




			// The rate and share prompts fire at 2.25 s, before the ad at 2.5 s. RateCheck checks
			// the rated flag again when it fires, because the flag can change in the meantime.
			Invoke ("LevelCompleteAdCall",2.5F);
			if(PlayerPrefs.GetString(StaticVariables.sv_sPrefGameRated) != "true"){
				Invoke ("RateCheck", 2.25F);
			}
			Invoke ("ShareCheck", 2.25F);

		}

	}

	//collect daimond
	public void CollectedDaimond(){
		// Only this attempt's count changes here. The persisted total is updated on a win.
		mi_daimonds++;
		mtext_daimond.text = mi_daimonds.ToString ();

	}
	
	/// <summary>
	/// Each star scales to 1 with an elastic ease after its own delay. StarTwo and StarThree repeat
	/// the earlier stars' tweens, so the stars appear in order at 1.0, 1.5 and 2.0 s.
	/// </summary>
	public void StarOne(){
		iTween.ScaleTo(mg_star1.gameObject,iTween.Hash("x", 1, "y", 1,"delay",1.0F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
	}
	
	public void StarTwo(){
		iTween.ScaleTo(mg_star1.gameObject,iTween.Hash("x", 1, "y", 1,"delay",1.0F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(mg_star2.gameObject,iTween.Hash("x", 1, "y", 1,"delay",1.5F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
	}
	
	public void StarThree(){
		iTween.ScaleTo(mg_star1.gameObject,iTween.Hash("x", 1, "y", 1,"delay",1.0F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(mg_star2.gameObject,iTween.Hash("x", 1, "y", 1,"delay",1.5F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(mg_star3.gameObject,iTween.Hash("x", 1, "y", 1,"delay",2.0F, "time", 1,"easetype", iTween.EaseType.easeOutElastic));
	}

	/// <summary>
	/// Leaving GamePlay is enough to stop the timer in Update.
	/// </summary>
	public void Pause(){
		StaticVariables.enum_gameState = eGAMESTATE.Pause;
		EnterPauseUI();
	}

	/// <summary>
	/// Button names arrive as strings, and a name with no matching case does nothing.
	/// </summary>
	public void InGameUiInput(string buttonAction){

	
		switch (buttonAction) {
			
			case "Resume": 
				
				ExitPauseUI();
				break;
			
			case "Pause": 
				
				// Pausing is ignored while any tutorial state other than None is active.
				if(StaticVariables.enum_tutorialState == eGameTutorial.None)
				{
					Pause();
				}
				break;
			
			// NextLevel and Home both select "Menu" before loading LoadingScene, and differ only
			// in the menu UI state they set. Retry leaves sv_sLevelSelected as it is.
			case "NextLevel":
				StaticVariables.enum_uiState = e_MENU_STATE.Character_Costume;
				StaticVariables.sv_sLevelSelected = "Menu";
				Application.LoadLevel ("LoadingScene");
				break;
			
			case "Retry":
				Application.LoadLevel ("LoadingScene");
				break;
			
			case "MoreGames":
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
				break;
			
			case "Share":
				AchievementHandler.staticscript_AchHandler.ShareGame();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
				break;
			
			case "Like":
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
				break;
			
			case "Home":
				StaticVariables.enum_uiState = e_MENU_STATE.None;
				StaticVariables.sv_sLevelSelected = "Menu";
				Application.LoadLevel ("LoadingScene");
				break;

			// Buttons map to spell codes as follows: Ice is 1, Fire is 2 and Shield is 3.
			case "Btn_BuyFire":
				PurchaseCheck(2);
				break;
			case "Btn_BuyIce":
				PurchaseCheck(1);
				break;
			case "Btn_BuyShield":
			PurchaseCheck(3);
				break;

			
			case "Btn_closePurchase":
				ExitPurchase ();
			break;
			
			case "Btn_storeInGame":
				EnterInGameStore();
			break;
			
			case "Btn_closeInStore":
				BackToGame();
			break;
			
		}

	}

	public void EnterPauseUI(){

		mg_controlUI.SetActive (false);
		mscript_Pause.gameObject.SetActive (true);

		StartCoroutine (mscript_Pause.OnEntryAnimation (StaticVariables.enum_gameState, 0.01F));

	}

	/// <summary>
	/// The state is set to Pause on purpose. During the roughly 3 s countdown the controls are
	/// visible but the state is not GamePlay, and Resume after 3 s restores it.
	/// </summary>
	public void ExitPauseUI(){

		StartCoroutine (mscript_Pause.OnExitAnimation (StaticVariables.enum_gameState));

		//Reactivate
		TimerOne ();
		StaticVariables.enum_gameState = eGAMESTATE.Pause;
		mg_controlUI.SetActive (true);
		Invoke ("Resume", 3.0F);
	}

	//Open and close the exit pop-up
	
	public void EnterExitPopUp(){
		// The tutorial is hidden while the exit pop-up shows, and ExitExitPopUp turns it back on.
		mg_controlUI.SetActive (false);
		
		if(StaticVariables.enum_tutorialState != eGameTutorial.None)
		{
			TutorialManager.staticscript_tutorialmgr.SetFalse();
		}
		
		mscript_exitPop.gameObject.SetActive (true);
		StaticVariables.enum_gameState = eGAMESTATE.Exit;
		StartCoroutine(mscript_exitPop.OnEntryAnimation(StaticVariables.enum_gameState,0.01F));
		
	}
	/// <summary>
	/// Mirrors ExitPauseUI: it stays in Pause during the 3 s countdown and then Resume picks the
	/// state.
	/// </summary>
	public void ExitExitPopUp(){
		StaticVariables.enum_gameState = eGAMESTATE.Pause;
		StartCoroutine (mscript_exitPop.OnExitAnimation (StaticVariables.enum_gameState));
		
		if(StaticVariables.enum_tutorialState != eGameTutorial.None)
		{
			TutorialManager.staticscript_tutorialmgr.SetTrue();
		}
		
		mg_controlUI.SetActive (true);
		TimerOne ();
		Debug.Log ("State :" + StaticVariables.enum_gameState);
		Invoke ("Resume", 3.0F);
		
	}
	

	
	/// <summary>
	/// Called by name through Invoke when the countdown ends. Any tutorial state other than None
	/// resumes into TutorialOn instead of GamePlay.
	/// </summary>
	public void Resume(){
		
		
		
		Debug.Log("State after Resume:"+StaticVariables.enum_gameState);
		
		if (StaticVariables.enum_tutorialState != eGameTutorial.None) {
			Debug.Log("Tutorial state ");
			StaticVariables.enum_gameState = eGAMESTATE.TutorialOn;
		} else {
			Debug.Log("Play state ");
			StaticVariables.enum_gameState = eGAMESTATE.GamePlay;
		}
		
	}

	//purchase popup
	public void InGamePurchase(){

		// The label shows the cached mi_totalDaimond, not a fresh read from PlayerPrefs.
		mtext_totalD.text = mi_totalDaimond.ToString ();
		mscript_InGamePurchase.gameObject.SetActive (true);
		StartCoroutine (mscript_InGamePurchase.OnEntryAnimation (StaticVariables.enum_gameState, 0.01F));

	}

	/// <summary>
	/// Controls return 1 s later, after the exit animation. The spell icon shows only if at least
	/// one spell was bought.
	/// </summary>
	public void ExitPurchase(){
		StartCoroutine (mscript_InGamePurchase.OnExitAnimation (StaticVariables.enum_gameState));
		Invoke ("ControlsIn", 1.0F);

		if(StaticVariables.sv_ispellNumber>0){
			DisplayMagicType ();
		}else{
			img_src.gameObject.SetActive(false);
		}


	}

	/// <summary>
	/// The purchase pop-up and the store pop-up swap with a 1 s gap, and BackToGame does the same
	/// in reverse.
	/// </summary>
	public void EnterInGameStore(){
		//go to imgame store pop-up
		//close current pop-up
		StartCoroutine (mscript_InGamePurchase.OnExitAnimation (StaticVariables.enum_gameState));
		Invoke ("InGameStorePopUp", 1.0F);


	}

	public void InGameStorePopUp(){
		//open pop-up
		mscript_inGameStore.gameObject.SetActive (true);
		StartCoroutine (mscript_inGameStore.OnEntryAnimation (StaticVariables.enum_gameState, 0.01F));
	}

	public void BackToGame(){
		StartCoroutine (mscript_inGameStore.OnExitAnimation (StaticVariables.enum_gameState));
		Invoke ("InGamePurchase", 1.0F);
	}

	/// <summary>
	/// The single entry into play, reached directly for early levels and through ExitPurchase for
	/// later ones. Level1 also sets up the tutorial.
	/// </summary>
	public void ControlsIn(){

		mg_controlUI.SetActive (true);
		StaticVariables.enum_gameState = eGAMESTATE.GamePlay;
		StaticVariables.sv_bstartRun = true;

		if (StaticVariables.sv_sLevelSelected == "Level1") {
			TutorialScriptCalls();
		}



		
	}


	/// <summary>
	/// Runs only when the inspector flag mb_tutorial is set and the level is Level1. It puts the
	/// tutorial at step 1 in the Stop state.
	/// </summary>
	public void TutorialScriptCalls(){

		//Tutorial
		if (mb_tutorial && StaticVariables.sv_sLevelSelected == "Level1")
		{
			StaticVariables.enum_tutorialState = eGameTutorial.Stop;
			TutorialManager.staticscript_tutorialmgr.mi_step = 1;
			TutorialManager.staticscript_tutorialmgr.StopTutorial();
		}
		

	}


	/// <summary>
	/// A spell is bought only when no spell is held or the held type matches, so spells stack
	/// within one type. Ice costs 150 and sets Electric, Fire costs 150 and Shield costs 300.
	/// Example: with 400 diamonds, buying Fire twice leaves 250 and then 100 with a count of 2, and
	/// Shield is then refused. Too few diamonds or an unknown code does nothing.
	/// </summary>
	public void PurchaseCheck(int i_spell)
	{
		Debug.Log ("Entered Purchase Check");
		
		if (i_spell == 1) {
			if (StaticVariables.enum_magicType == eMagicType.Electric ||StaticVariables.enum_magicType == eMagicType.none) {
				if (mi_totalDaimond >= 150) {
					Debug.Log ("Entered Buy Ice");
					StaticVariables.sv_ispellNumber++;
					// The new total is written first and then read back, so the cache matches
					// storage.
					PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,mi_totalDaimond -150);
					mi_totalDaimond =	PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);
					mtext_totalD.text = mi_totalDaimond.ToString ();
					StaticVariables.enum_magicType = eMagicType.Electric;
					AchievementHandler.staticscript_AchHandler.MagicBuyer();
				}
			}
		} else if (i_spell == 2) {
			if (StaticVariables.enum_magicType == eMagicType.Fire || StaticVariables.enum_magicType == eMagicType.none) {
				if (mi_totalDaimond >= 150) {
					Debug.Log ("Entered Buy Fire");
					StaticVariables.sv_ispellNumber++;
					PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,mi_totalDaimond -150);
					mi_totalDaimond =	PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);
					mtext_totalD.text = mi_totalDaimond.ToString ();
					StaticVariables.enum_magicType = eMagicType.Fire;
					AchievementHandler.staticscript_AchHandler.MagicBuyer();
				}
			}
		} else if (i_spell == 3) {
			if (StaticVariables.enum_magicType == eMagicType.Shield ||StaticVariables.enum_magicType == eMagicType.none) {
				if (mi_totalDaimond >= 300) {
					Debug.Log ("Entered Buy Shield");
					StaticVariables.sv_ispellNumber++;
					PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,mi_totalDaimond -300);
					mi_totalDaimond =	PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);
					mtext_totalD.text = mi_totalDaimond.ToString ();
					StaticVariables.enum_magicType = eMagicType.Shield;
					AchievementHandler.staticscript_AchHandler.MagicBuyer();
				}
			}
		}
	}

	/// <summary>
	/// With eMagicType.none the icon is still shown, but its sprite and count are left unchanged.
	/// </summary>
	public void DisplayMagicType(){
		//display magic type
		img_src.gameObject.SetActive(true);
		
		if(StaticVariables.enum_magicType == eMagicType.Electric){
			mtext_spellCount.text = StaticVariables.sv_ispellNumber.ToString ();
			img_src.sprite = sprite_ice;
		}else if(StaticVariables.enum_magicType == eMagicType.Fire){
			mtext_spellCount.text = StaticVariables.sv_ispellNumber.ToString ();
			img_src.sprite = sprite_fire;
		}else if(StaticVariables.enum_magicType == eMagicType.Shield){
			mtext_spellCount.text = StaticVariables.sv_ispellNumber.ToString ();
			img_src.sprite = sprite_shield;
		}
		
	}
	

	/// <summary>
	/// CharacterControl receives the slide as the string "Slide" in s_characterState, and the
	/// shared action state is set as well.
	/// </summary>
	public void SlideCharacter(){
		//Sound mgr


		SoundManager.staticscript_soundMgr.SlidePlayer ();
		mscript_charControl.s_characterState = "Slide";
		StaticVariables.enum_actionState = eMobileActionState.Slide;

	}


	public void CasteMagicSpell(){
		//pass to magic manager
		MagicManager.staticscript_magicManager.CasteMagic ();
		
	}



	/// <summary>
	/// Toggles between the two fixed rotations, and sv_bBack mirrors the result for other scripts.
	/// Example: the first call faces back, and the second faces front again.
	/// </summary>
	public void TurnCharacter(){

		if (mb_back) {
			StaticVariables.sv_bBack = true;
			mscript_charControl.gameObject.transform.rotation = mq_faceBack;
			mb_back = false;
		} else {
			StaticVariables.sv_bBack = false;
			mscript_charControl.gameObject.transform.rotation = mq_faceFront;
			mb_back = true;
		}
	}

	/// <summary>
	/// True only when the current rotation equals the back rotation that TurnCharacter set.
	/// </summary>
	public bool FacingDirection(){

		if (mscript_charControl.gameObject.transform.rotation == mq_faceBack ) {
			return true;
		}
		return false;
	}

	public void PowerNumberDisplay(){
		mtext_spellCount.text = StaticVariables.sv_ispellNumber.ToString();
	}

	public void RemoveTutorial(){
		mg_tutorial.SetActive (false);
	}



	//OTHERS------------------------------------------------------------------------------------------

	public void IdentifyLevel(){

		// Expects names like "Level12". Substring(5) gives "12", so the current level is 12 and
		// the next is 13. A name shorter than five characters, or one with a non-numeric rest,
		// throws here.
		string s_levelNo = StaticVariables.sv_sLevelSelected.Substring (5);
		Debug.Log ("lvl no: "+s_levelNo);
		mi_currentLevel = int.Parse (s_levelNo);
		mi_nextLevel = mi_currentLevel + 1;
	}


	#region Timer
	/// <summary>
	/// Each countdown step sets the scale to zero, swaps the sprite and scales to 1 over 1 s.
	/// iTween then calls the next step by name on this object, ending in TimerEnd after about 3 s,
	/// which matches the 3 s Invoke of Resume.
	/// </summary>
	public void TimerOne(){

		Debug.Log ("1");
		mImg_timer.transform.localScale =  Vector2.zero;
		mImg_timer.sprite = msprite_three;
		
		iTween.ScaleTo(mImg_timer.gameObject,iTween.Hash("x", 1, "y", 1,"time", 1,"easetype", iTween.EaseType.linear,"OnComplete", "TimerTwo","OnCompleteTarget", gameObject));
		
	}

	public void TimerTwo(){

		Debug.Log ("2");
		mImg_timer.transform.localScale =  Vector2.zero;
		mImg_timer.sprite = msprite_two;
		
		iTween.ScaleTo(mImg_timer.gameObject,iTween.Hash("x", 1, "y", 1,"time", 1,"easetype", iTween.EaseType.linear,"OnComplete", "TimerThree","OnCompleteTarget", gameObject));
		
	}

	public void TimerThree(){

		Debug.Log ("3");
		mImg_timer.transform.localScale =  Vector2.zero;
		mImg_timer.sprite = msprite_one;
		
		iTween.ScaleTo(mImg_timer.gameObject,iTween.Hash("x", 1, "y", 1,"time", 1,"easetype", iTween.EaseType.linear,"OnComplete", "TimerEnd","OnCompleteTarget", gameObject));
		
	}

	public void TimerEnd(){

		Debug.Log ("Timer End");
		mImg_timer.transform.localScale =  Vector2.zero;

	}

	#endregion

#region Score And Ads
	/// <summary>
	/// The level must be listed in GameConfigs2015.RateLevels_ex. The rated flag is stored as the
	/// string "true".
	/// </summary>
	public void RateCheck(){
		if (GameConfigs2015.RateLevels_ex.Contains(mi_currentLevel) && PlayerPrefs.GetString(StaticVariables.sv_sPrefGameRated) != "true") {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RateNative,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
		}
	}

	/// <summary>
	/// RateNow stores the rated flag permanently, while RateLater only clears the session flag
	/// sv_bDontShowRate.
	/// </summary>
	public void RateNow(){
		StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;

		StaticVariables.sv_bDontShowRate = true;
		PlayerPrefs.SetString (StaticVariables.sv_sPrefGameRated, "true");
		Debug.Log ("Rate now");
	}

	public void RateLater(){
		StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;
		StaticVariables.sv_bDontShowRate = false;
		Debug.Log ("Rate later");
	}


	
	public void ShareCheck(){
		// The share prompt is offered only after winning levels 7, 12, 17 or 20.
		if(mi_currentLevel == 7 || mi_currentLevel == 12 ||mi_currentLevel == 17 || mi_currentLevel == 20)
		{
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShareNative,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
		}
	}

	public void ShareNow(){
		StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;
		Debug.Log ("Share now");
	}

	public void ShareCancel(){
		StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;
		Debug.Log ("Share Cancel");
	}


	/// <summary>
	/// The don't-show-rate flag is set only when returning from the Rate state. Every path ends in
	/// LevelComplete.
	/// </summary>
	public void BackToLevelWinUI(){
		if(StaticVariables.enum_gameState == eGAMESTATE.Rate){
			StaticVariables.sv_bDontShowRate = true;
		}
		StaticVariables.enum_gameState = eGAMESTATE.LevelComplete;
	}


	/// <summary>
	/// Each pack name starts a native purchase, and the result arrives in
	/// OncallBackFromInappSuccess. Unknown names do nothing.
	/// </summary>
	public void InAppPurchases(string buyItem){


		switch(buyItem){
		case "Pack1":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack1,string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(this.OncallBackFromInappSuccess), eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			break;

		case "Pack2":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack2,string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(this.OncallBackFromInappSuccess), eACHIEVEMENTS_STATE.None, eADS_STATE.None);			
			break;

		case "Pack3":
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack3,string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack(this.OncallBackFromInappSuccess), eACHIEVEMENTS_STATE.None, eADS_STATE.None);			
			break;
			
		}

	}



	/// <summary>
	/// Credits go straight to the persisted total: Pack1 adds 250, Pack2 adds 750 and Pack3 adds
	/// 1500. Example: a total of 100 becomes 850 after Pack2.
	/// </summary>
	public void OncallBackFromInappSuccess(eBUTTON_CALL_STATE mState,string status){


		if(mState == eBUTTON_CALL_STATE.Pack1){
			Debug.Log("Inapp 250 gems");
			PlayerPrefs.SetInt (StaticVariables.sv_iPrefTotalDaimonds, (PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds) +250));
		}else if(mState == eBUTTON_CALL_STATE.Pack2){
			Debug.Log("Inapp 750 gems");
			PlayerPrefs.SetInt (StaticVariables.sv_iPrefTotalDaimonds, (PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds) +750));
		}else if(mState == eBUTTON_CALL_STATE.Pack3){
			Debug.Log("Inapp 1500 gems");
			PlayerPrefs.SetInt (StaticVariables.sv_iPrefTotalDaimonds, (PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds) +1500));
		}else if(mState == eBUTTON_CALL_STATE.Pack1){
			Debug.Log("Inapp 2000 gems");
			PlayerPrefs.SetInt (StaticVariables.sv_iPrefTotalDaimonds, (PlayerPrefs.GetInt (StaticVariables.sv_iPrefTotalDaimonds) +2000));
		}else if(mState == eBUTTON_CALL_STATE.UnlockAllLevels){
			Debug.Log("LevelsUnlocked");
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefUnlockedLevels,20);
		}
		   

	}

	/// <summary>
	/// Both ad calls tell the native side which moment triggered them: level complete or level
	/// failed.
	/// </summary>
	public void LevelCompleteAdCall(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelComplete);
	}

	public void LevelFailAdCall(){
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds,string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelFailed);
	}

#endregion
}
