/*
 * Runs the main menu screen around one shared state, StaticVariables.enum_uiState, which records
 * which popup panel is current. InputClick checks that state, closes the current panel, moves the
 * main camera to the x position for the next screen and schedules CallUIIn. When the delay ends,
 * CallUIIn opens whatever panel matches the state at that moment. OnEnable writes PlayerPrefs
 * defaults before Start reads them, and Start resets the panels or reopens the costume view. Store
 * purchases go through ExternalInterfaceHandler with OncallBackFromInappSuccess as the callback,
 * which stores the reward and then dims the bought items with CheckStoreDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI; 
using Prime31;

/// <summary>
/// Unity serializes the public fields, so they must be wired in the scene; the methods below use
/// them without null checks.
/// </summary>
public class MenuManager : MonoBehaviour {
		
		/// <summary>
		/// Shared instance for other scripts. The first enabled instance sets it, a later one never
		/// replaces it, and any disable clears it.
		/// </summary>
		public static MenuManager staticscript_menuMgr;
		
		/*MENU POPUP ANIMATION CALL*/
		public MenuPopUpEffect  mscipt_MenuPopUp; 
		
		/*SETTINGS SCRIPT POPUP ANIMATION CALL*/
		public MenuPopUpEffect  mscipt_settingsPage;
		
		/*STORE SCRIPT POPUP ANIMATION CALL*/
		public MenuPopUpEffect  mscipt_storePage;
		
		/*LEVELSELECTION SCRIPT POPUP ANIMATION CALL*/
		public MenuPopUpEffect  mscript_levelSelection;
		
		/*SELECT CHARACTER COSTUME SCRIPT CALL*/
		public MenuPopUpEffect  mscript_characterCostume;
		
		/*UNLOCK LEVEL AT END OF LEVELSELECTION*/
		public MenuPopUpEffect  mscript_unlockLevel;
		
		public MenuPopUpEffect  mscript_rate;
		
		/// <summary>
		/// Exit confirmation popup: CallUIIn opens it in the Exit state, and ExitExitPopUp closes
		/// it.
		/// </summary>
		public MenuPopUpEffect  mscript_ExitPop;
		
		/// <summary>
		/// Daily bonus popup, opened by input 12 through CallUIIn.
		/// </summary>
		public MenuPopUpEffect  mscript_dailyBonus;
		
		
		/// <summary>
		/// ScaleCostumeModel compares this camera's aspect with exactly 4/3 to choose the costume
		/// model's size.
		/// </summary>
		public Camera 			_modelCamera;
		
		/*COSTUME CHARACTER GAMEOBJECT*/
		public GameObject 		mg_costumeCharacter;
		
		/*LEVEL UNLOCK GAMEOBJECT*/
		public GameObject 		mg_lvlSelectionUnlock;
		
		/// <summary>
		/// Number of unlocked levels. A zero-based swipe index below it may be played, so 3 allows
		/// indices 0 to 2.
		/// </summary>
		public int 				mi_levelUnlocked;
		
		/// <summary>
		/// Credits image; input 13 tweens its fillAmount between 0 and 1, and leaving Settings
		/// resets it to 0.
		/// </summary>
		public Image			mImg_credits;
		/// <summary>
		/// Sign-in button; checksignindelay, CheckSignInTexture and ChangeToSignInTexture swap its
		/// sprite.
		/// </summary>
		public Image			mImg_googleSignIn;
		
		
		/// <summary>
		/// Level carousel; its currentValue is zero-based, so 0 loads "Level1".
		/// </summary>
		public SwipeControlMenu	mscript_swipeLevel;
		
		/// <summary>
		/// msprite_signIn is shown while signed out, and msprite_signOut while signed in.
		/// </summary>
		public Sprite			msprite_signIn;
		public Sprite			msprite_signOut;
		
		
		public Text				mtext_noAds;
		/// <summary>
		/// Price labels, filled in Start from getStringForBuyButtons indices 0 to 3.
		/// </summary>
		public Text				mtext_unlockLvls;
		
		public Text				mtext_pack1;
		public Text				mtext_pack2;
		public Text				mtext_pack3;
		
		
		/// <summary>
		/// EnterStoreUI resets this carousel with SlideStore(120) each time the store opens.
		/// </summary>
		public StoreSwipeControl mscript_storeSwipe;
		
		/// <summary>
		/// CheckStoreDisable fades these to 0.25 alpha and hides their buttons once the purchase is
		/// stored.
		/// </summary>
		public Image			mImg_NoAdsPanel;
		public Image			mImg_noAds; 
		
		public Image			mImg_UnlockLevelsPanel;
		public Image			mImg_UnlockLevels;
		
		public Sprite[]			_GPGSSpr;
		public Image	  		_GPGSSignInBtn;

		void OnEnable() {
				
				if (staticscript_menuMgr == null) {
						staticscript_menuMgr = this;

				}
			
			// Runs on every enable and, for the first enable, before Start, so the keys Start
			// reads already have defaults.
			PlayerPrefsCall();
		}
		void OnDisable() {			
				if(staticscript_menuMgr != null){
					staticscript_menuMgr =null;
				}
		}
	
		void Start() {

			// Startup calls: the first sign-in attempt, the menu full-screen ad and the G+ button.
			// The sign-in sprite is checked 3 s later and again 5 s after that.
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FirstTimeSignIn,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.Menu);
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
			Invoke("checksignindelay", 3.0f);
			
			// After PlayerPrefsCall this is at least the default of 1.
			mi_levelUnlocked = PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels);
			
		   // A static field survives scene loads, so coming back with the state at
		   // Character_Costume reopens the costume view. Any other state is reset to None, every
		   // panel animates out and the camera goes to the menu at x=15.
		   if(StaticVariables.enum_uiState !=e_MENU_STATE.Character_Costume)
		   {
				/*Setting up the start state and camera state on ininitiating*/
				StaticVariables.enum_uiState =e_MENU_STATE.None;	
				
	     		ExitSettingsUI();
				ExitStoreUI();
				ExitLevelSelectionUI();
				CameraMenu();	
		   }
		   else
		   {
				ShowCostumes();
		   }

				// Index 0 is the unlock-levels price, and indices 1 to 3 are the gem packs.
				mtext_unlockLvls.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(0) ;
				mtext_pack1.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(1) ;
				mtext_pack2.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2) ;
				mtext_pack3.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(3) ;


			// Dims items already bought, such as the level unlock after an earlier purchase.
			CheckStoreDisable();
		}
	
	
    /// <summary>
    /// Purchase callback passed in InAppPurchases; mState picks the reward and _status isn't read.
    /// UnlockAllLevels stores the flag and sets the count to 20, which CheckStoreDisable treats as
    /// all unlocked. Pack2 on the default balance gives 100 + 750 = 850.
    /// </summary>
    public void OncallBackFromInappSuccess(eBUTTON_CALL_STATE mState,string _status)
    {
    	if(mState == eBUTTON_CALL_STATE.UnlockAllLevels)
    	{
    		//Unlock all levels
			Debug.Log("Inapp Unlock Levels Done");
			PlayerPrefs.SetString(StaticVariables.sv_sPrefUnlockedlevel,"true");
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefUnlockedLevels,20);
    	}
    	else if(mState == eBUTTON_CALL_STATE.Pack1)
    	{
    		// give 250 gems    		
			Debug.Log("Inapp 250 gems");
			// Reads the current total and writes the sum, so each call adds once.
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds)+250);
			
    	}
    	else if(mState == eBUTTON_CALL_STATE.Pack2)
    	{
    		//give 750 gems
			Debug.Log("Inapp 750 gems");
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds)+750);
			
    	}
    	else if(mState == eBUTTON_CALL_STATE.Pack3)
    	{
    		//give 1500 gems
			Debug.Log("Inapp 1500 gems");
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds,PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds)+1500);
			
    	}
    	
    	// Runs after every callback, so the store's dimmed items match PlayerPrefs at once.
    	CheckStoreDisable();

    }
    
    
	void Update () {
		
	}
	
	/*Input to the whole screen*/
	public void InputClick(int ui) {
				
				switch(ui)
				{
					
					// Back: the current panel's exit runs after 0.15 s, the camera goes to the
					// menu, MenuState sets None at 0.5 s, and CallUIIn at 2 s opens the menu. From
					// Store, for example, ExitStoreUI runs at 0.15 s, None is set at 0.5 s and
					// EnterMenuUI runs at 2.0 s.
					case 0:
							/*Escape key*/
							if(StaticVariables.enum_uiState==e_MENU_STATE.None)
								return;
							
							if(StaticVariables.enum_uiState==e_MENU_STATE.Settings)
							{
								Debug.Log("Settings Exit");
								// Hides the credits so the next visit starts at 0, which is the
								// value input 13 needs to fill them.
								mImg_credits.fillAmount =0;
								Invoke("ExitSettingsUI",0.15f);
								
									
							
							}else if(StaticVariables.enum_uiState==e_MENU_STATE.Store)
							{
								Debug.Log("Store Exit");
							
									Invoke("ExitStoreUI",0.15f);
								
							}else if(StaticVariables.enum_uiState==e_MENU_STATE.LevelSelect)
							{
								
								Debug.Log("LevelSelect Exit");
								
								
								
									Invoke("ExitLevelSelectionUI",0.15f);

								

							}else if(StaticVariables.enum_uiState==e_MENU_STATE.Character_Costume)
							{
								Debug.Log("CharacterCostume Exit");
								Invoke("ExitCharacterCostume",0.15f);
								// CostumeHandler is told to end its own animation and buy view as
								// well.
								CostumeHandler.staticscript_CostumeHdr.PlayOut();
								CostumeHandler.staticscript_CostumeHdr.BuyOff();
								

							}else if(StaticVariables.enum_uiState==e_MENU_STATE.Exit)
							{
								Debug.Log("No Exit");
								Invoke("ExitExitPopUp",0.15f);
								
							}else if(StaticVariables.enum_uiState==e_MENU_STATE.DailyBonus)
							{
								Debug.Log("DailyBonus Exit");
								Invoke("ExitDailyBonus",0.15f);
								
							}else if(StaticVariables.enum_uiState==e_MENU_STATE.LevelBuy)
							{
								// LevelBuy sits on top of level selection, so both its popup and
								// the level list are closed.
								Debug.Log("LevelBuy Exit");
								StartCoroutine(mscript_unlockLevel.OnExitAnimation());
								Invoke("ExitLevelSelectionUI",0.15f);
							}
							
							CameraMenu();
							StartCoroutine(MenuState(0.5f));
							
							StartCoroutine(CallUIIn(2.0f));
							
							
						break;
					// Play from the costume view: the state is set first so that CallUIIn opens
					// level selection 1.5 s later, while the camera moves to x=40.
					case 1:
						
							if(StaticVariables.enum_uiState==e_MENU_STATE.LevelSelect)
								return;
							
							StaticVariables.enum_uiState =e_MENU_STATE.LevelSelect;
							ExitCharacterCostume();
							
							CameraLevelSelection();
							StartCoroutine(CallUIIn(1.5f));
							Debug.Log("Btn_play");
							
						break;
					
					case 2:
					
							// Settings opens only from the Menu state.
							if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
								return;
								
							if(StaticVariables.enum_uiState==e_MENU_STATE.Settings)
								return;
							
							StaticVariables.enum_uiState =e_MENU_STATE.Settings;
							ExitMenuUI();
							CameraSettings();
							
							StartCoroutine(CallUIIn(1.5f));
							Debug.Log("Btn_Settings");
						break;
						
					// From Menu or Character_Costume, the state becomes Store and the previous
					// panel leaves. The camera then moves to x=20, and the store opens 1.5 s
					// later.
					case 3:
						if(StaticVariables.enum_uiState==e_MENU_STATE.Store)
							return;
							
						if(StaticVariables.enum_uiState==e_MENU_STATE.Menu)
						{
							StaticVariables.enum_uiState =e_MENU_STATE.Store;
							ExitMenuUI();
						}else if(StaticVariables.enum_uiState==e_MENU_STATE.Character_Costume)
						{	
							StaticVariables.enum_uiState =e_MENU_STATE.Store;
							ExitCharacterCostume();
						}
						
							CameraStore();
							StartCoroutine(CallUIIn(1.5f));
							Debug.Log("Btn_Store");
						break;
						
					case 4:
						
						Debug.Log("Btn_MoreGames");
						// More games has no state check, so it works from any screen.
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
						break;
					case 5:
						// Leaderboard and achievements open only from the Menu state.
						if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
							return;
						
						Debug.Log("Btn_LdrBoard");
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
						
					break;
					case 6:
						
						if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
							return;
						
						Debug.Log("Btn_Achv");
						ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
						break;
					case 7:
						if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
							return;
						Debug.Log("Btn_RemoveAds");
						break;
					
					// Back from level selection to costumes uses no CallUIIn: when the camera
					// arrives, CameraCostume's OnComplete calls ShowCostumes.
					case 8:
						Debug.Log("Back to Character Selection");
						
							if(StaticVariables.enum_uiState==e_MENU_STATE.Character_Costume)
								return;
							
						if(StaticVariables.enum_uiState==e_MENU_STATE.LevelSelect)
						{
							StaticVariables.enum_uiState =e_MENU_STATE.Character_Costume;
							ExitLevelSelectionUI();
							CameraCostume();
							Debug.Log("Costume");

						}
							
					
						break;
					
					// From the menu to the costume view, through the same camera path as input 8.
					case 9:
						
						if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
							return;
							
						if(StaticVariables.enum_uiState==e_MENU_STATE.Character_Costume)
						{
							return;
						}
							
						/*Exiting menu and starting camera costume view point*/
						StaticVariables.enum_uiState =e_MENU_STATE.Character_Costume;
							ExitMenuUI();
						CameraCostume();
						Debug.Log("Btn_Play");
					break;
					
					case 10:
					
					
						break;
				case 11:
						Debug.LogError("Unused case");
					break;
				// Daily bonus opens only from Menu; CallUIIn opens its popup after 1.25 s.
				case 12:
						
						if(StaticVariables.enum_uiState!=e_MENU_STATE.Menu)
							return;
						
						/*Daily bonus management*/
						StaticVariables.enum_uiState =e_MENU_STATE.DailyBonus;
	     				ExitMenuUI();
					
						StartCoroutine(CallUIIn(1.25f));
					
					break;
				// Tweens 0 to 100 or 100 to 0 over 1 s. Only a fill of exactly 0 or 1 starts a
				// tween, so clicks during a tween are ignored.
				case 13:
						/*Credits button*/
					
							if(mImg_credits.fillAmount==0)
							{
								iTween.ValueTo(gameObject,iTween.Hash("from" , 0 ,
				  			"to" , 100 ,
				  			"time" , 1f ,
				  			"easetype" , iTween.EaseType.linear,
				  			"onupdate" , "CreditsFillAmount" ,
				  			"onupdatetarget" , gameObject));
							}else if(mImg_credits.fillAmount==1)
							{
								iTween.ValueTo(gameObject,iTween.Hash("from" , 100 ,
				  			"to" , 0 ,
				  			"time" , 1f ,
				  			"easetype" , iTween.EaseType.linear,
				  			"onupdate" , "CreditsFillAmount" ,
				  			"onupdatetarget" , gameObject));
							}
					
				
				break;
				// Share, feedback and sign-in pass straight to ExternalInterfaceHandler with no
				// state check.
				case 14:
						Debug.Log("Share click");
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShareIt,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);	
				
				break;
				case 15:
						Debug.Log("Feedback click");
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FeedBack,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);	
				
				break;
				case 16:
					
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
					
					break;
				}
				
				
				
				
	}
	
	/// <summary>
	/// Maps the 0 to 100 tween value to a fillAmount from 0 to 1, so 50 gives 0.5.
	/// </summary>
	public void CreditsFillAmount(int newVal)
	{
		mImg_credits.fillAmount =newVal/100.0f;
	}
	
	
	/*UI POPUP AND EXIT CALLS FOR MENU UI*/
	
	public void EnterMenuUI()
	{
			// Each Enter method activates the panel and then runs its entry animation. The Exit
			// methods only run the exit animation and don't deactivate anything here.
			mscipt_MenuPopUp.gameObject.SetActive(true);
		
			StartCoroutine(mscipt_MenuPopUp.OnEntryAnimation(0.01f));
	
	}
	
	public void ExitMenuUI()
	{
			
			// The coroutine runs on this component, so disabling the menu stops the animation too.
			StartCoroutine(mscipt_MenuPopUp.OnExitAnimation());
		
	}
	
	
	/*SETTINGS*/
	public void EnterSettingsUI()
	{
			mscipt_settingsPage.gameObject.SetActive(true);
		
			StartCoroutine(mscipt_settingsPage.OnEntryAnimation(0.01f));
	
	}
	
	public void ExitSettingsUI()
	{
			
			StartCoroutine(mscipt_settingsPage.OnExitAnimation());
		
	}
	
	
		/*STORE*/
	public void EnterStoreUI()
	{	
			mscript_storeSwipe.SlideStore(120.0f);
		
			mscipt_storePage.gameObject.SetActive(true);
		
			StartCoroutine(mscipt_storePage.OnEntryAnimation(0.01f));
		
	}
	
	public void ExitStoreUI()
	{
			StartCoroutine(mscipt_storePage.OnExitAnimation());
		
			
	}
	
	
		/*CHARACTER COSTUME*/
		
	public void EnterCharacterCostume()
	{
		
		// Hides the G+ button; the menu branch of CallUIIn shows it again.
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
		
		
			CostumeHandler.staticscript_CostumeHdr.CheckGems();
			mscript_characterCostume.gameObject.SetActive(true);
		
			StartCoroutine(mscript_characterCostume.OnEntryAnimation(0.01f));
		
			// Staged display: the animator starts at 0.75 s (CostumeOne), and the last selected
			// texture is applied 0.5 s after that.
			Invoke("CostumeOne",0.75f);
		
	}
	
	/// <summary>
	/// Also used when leaving costumes for the store or for play. The model shrinks to zero after
	/// 0.15 s.
	/// </summary>
	public void ExitCharacterCostume()
	{
			
			StartCoroutine(mscript_characterCostume.OnExitAnimation());
			CostumeHandler.staticscript_CostumeHdr.AnimatorDisable();
		
			ZeroScaleCostumeModel();
		
	}
	
	
	/*Exit pop up*/
	
	public void EnterExitPopUp()
	{
		mscript_ExitPop.gameObject.SetActive(true);
	
		StartCoroutine(mscript_ExitPop.OnEntryAnimation(0.01f));
	}
	
	public void ExitExitPopUp()
	{
			StartCoroutine(mscript_ExitPop.OnExitAnimation());
		
			// Going back to None lets the last branch of CallUIIn reopen the menu 1 s later.
			StaticVariables.enum_uiState =e_MENU_STATE.None;
		
			StartCoroutine(CallUIIn(1.0f));
	}
	
	
	/*LEVELSELECTION*/
	
	public void EnterLevelSelectionUI()
	{
			// Counts every entry into level selection; it isn't read here.
			StaticVariables.sv_iLevelBuyPop++;
		
			Example3DObjectCharacter.mee.SetOpacityBasedOnEnabledLevels();
			LevelDisplay.staticscript_lvlDisplay.GoToCurrentLevel();
			
			mscript_levelSelection.gameObject.SetActive(true);

			StartCoroutine(mscript_levelSelection.OnEntryAnimation(0.01f));
		
	}
	
	public void ExitLevelSelectionUI()
	{
			StartCoroutine(mscript_levelSelection.OnExitAnimation());
		
			
	}
	
	
	public void EnterUnlockLevel()
	{
			// Opens only from LevelSelect. ExitUnlockLevel reverses this, and 1 s later CallUIIn
			// reopens level selection.
			if(StaticVariables.enum_uiState == e_MENU_STATE.LevelSelect)
			{
				StaticVariables.enum_uiState =e_MENU_STATE.LevelBuy;
				
				mscript_unlockLevel.gameObject.SetActive(true);
		
				StartCoroutine(mscript_unlockLevel.OnEntryAnimation(0.01f));
	
			}
		
	}
	
	public void ExitUnlockLevel()
	{
		
			if(StaticVariables.enum_uiState ==e_MENU_STATE.LevelBuy) 
			{
				StartCoroutine(mscript_unlockLevel.OnExitAnimation());
		
				StaticVariables.enum_uiState =e_MENU_STATE.LevelSelect;
				
				StartCoroutine(CallUIIn(1.0f));
				
			}
		}
 	
 	
 	/*DAILY BONUS*/
 	
 	
 	public void EnterDailybonus()
 	{
			mscript_dailyBonus.gameObject.SetActive(true);
		
			StartCoroutine(mscript_dailyBonus.OnEntryAnimation(0.01f));
		
	
	}
	
	
	public void ExitDailyBonus()
	{
		
				StartCoroutine(mscript_dailyBonus.OnExitAnimation());
		
	}
	
	
	
	/// <summary>
	/// Reads the state when the delay ends, not when scheduled, so a change in between, such as
	/// MenuState at 0.5 s, decides what opens. States with no branch of their own, None included,
	/// reach the last branch.
	/// </summary>
	IEnumerator CallUIIn(float _delay)	
	{
		
		Debug.Log("Delay Called");
		yield return new WaitForSeconds(_delay);
		
		if(StaticVariables.enum_uiState == e_MENU_STATE.Store)
		{
				Debug.Log("Store Enter");
				EnterStoreUI();
			
		}else if(StaticVariables.enum_uiState == e_MENU_STATE.Settings)
		{
				Debug.Log("Settings Enter");
				EnterSettingsUI();
		}else if(StaticVariables.enum_uiState == e_MENU_STATE.LevelSelect)
		{
				Debug.Log("LevelSelect Enter");
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				EnterLevelSelectionUI();
				
		}else if(StaticVariables.enum_uiState == e_MENU_STATE.Exit)
		{
				Debug.Log("Exit Enter");
				
				EnterExitPopUp();
		}else if(StaticVariables.enum_uiState == e_MENU_STATE.DailyBonus)
		{
				Debug.Log("Enter DailyBonus");
				EnterDailybonus();
		}
		else
		{
				Debug.Log("Menu Enter");
				Debug.Log(StaticVariables.enum_uiState);
				// Skips the entry when the state is already Menu, so the panel isn't opened twice.
				if(StaticVariables.enum_uiState !=e_MENU_STATE.Menu )
				{
					Debug.Log("Menu Call UI");
					EnterMenuUI();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				}
		}
		
		
		
	}
	
	IEnumerator MenuState(float _delay)	
	{
		yield return new WaitForSeconds(_delay);
		
		// Frees the screen for the menu entry that CallUIIn makes later.
		StaticVariables.enum_uiState = e_MENU_STATE.None;
		
	}
	
	
	/*CAMERA TRANSITION FUNCTIONS CALLS*/
	public void CameraMenu()
	{
			// Camera x positions: menu 15, store 20, settings 30, costume 35 and levels 40. Only x
			// changes; the menu move takes 3 s and the rest take 2 s.
			iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",15,"time",3,"easetype",iTween.EaseType.easeInOutSine));
	    	
	}
	public void CameraStore()
	{    	
			iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",20,"time",2,"easetype",iTween.EaseType.easeInOutSine));
	    	
	}
	
	public void CameraSettings()
	{
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",30,"time",2,"easetype",iTween.EaseType.easeInOutSine));
	    	
	}
	
	public void CameraLevelSelection()
	{
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",40,"time",2,"easetype",iTween.EaseType.easeInOutSine));
	}
	
	public void CameraCostume()
	{
		// OnComplete calls ShowCostumes on this object, so the costume panel opens only when the
		// camera arrives.
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",35,"time",2,"easetype",iTween.EaseType.easeInOutSine,"OnComplete","ShowCostumes","OnCompleteTarget",gameObject));
	}
	
		
	
	public void ShowCostumes()
	{
			EnterCharacterCostume();
			ScaleCostumeModel();
	}
	
	
	/*Extra fucntionality*/
	public void LevelSelectInput()
	{
			
		
		// Read again because a purchase may have raised it. With 3 unlocked, index 2 loads
		// "Level3" and index 3 returns.
		mi_levelUnlocked = PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels);
			if(mscript_swipeLevel.currentValue>=mi_levelUnlocked)
			{	
				return;
			}
			
		
		
				StaticVariables.sv_sLevelSelected ="Level"+ (mscript_swipeLevel.currentValue+1);
		 		// The chosen level name goes through a static field to the loading scene.
		 		Application.LoadLevel("LoadingScene");
		
	}
	
	public void CostumeOne()
	{
			CostumeHandler.staticscript_CostumeHdr.AnimatorEnable();
		
			Invoke("CostumeShow",0.5f);
	}
	
	
	public void CostumeShow()
	{
		// Applies the last selected costume texture after the animator has started.
		CostumeHandler.staticscript_CostumeHdr.SelectTexture(StaticVariables.sv_icostumelastSelected);
	}
	
	
	
	public void ScaleCostumeModel()
	{
		// Exact float equality: only an aspect of exactly 4/3 takes the first branch. Any other
		// aspect scales x and y to 1 and keeps the model's position.
		float aRatio=4f / 3f; 
		
		
    			if (_modelCamera.aspect==aRatio) {
    	        			Debug.Log("Menu: 4:3");
    	        			iTween.ScaleTo(mg_costumeCharacter.gameObject,iTween.Hash("x",0.85f,"y",0.85f,"z",0.85f,"delay",0.25f,"time",0.8f,"easetype",iTween.EaseType.linear));
    	        
    	        
    	        			mg_costumeCharacter.transform.localPosition = new Vector3(0.67f,-0.86f,4.76f);
    		
    		} else {
    	        			Debug.Log("Menu: 16:9");
    	        
        					iTween.ScaleTo(mg_costumeCharacter.gameObject,iTween.Hash("x",1.0f,"y",1.0f,"delay",0.5f,"time",0.8f,"easetype",iTween.EaseType.linear));
    		}

	}
	
	public void ZeroScaleCostumeModel()
	{
		 		// Scales only x and y to zero; z keeps its value.
		 		iTween.ScaleTo(mg_costumeCharacter.gameObject,iTween.Hash("x",0,"y",0,"delay",0.15f,"time",0.1f,"easetype",iTween.EaseType.linear));
   
	}
	
	public void PlayerPrefsCall()
	{
		
		// Logs the counters before any default is written, so the first run shows 0.
		Debug.Log("Magic Used: "+PlayerPrefs.GetInt(StaticVariables.sv_iPrefMagicUsed));
		Debug.Log("Destruction Done: "+PlayerPrefs.GetInt(StaticVariables.sv_iPrefDestruction));
		
		// Defaults are written only for missing keys: 100 diamonds, 1 level, the costume string
		// "10000" and both counters at 0.
		if (!PlayerPrefs.HasKey(StaticVariables.sv_iPrefTotalDaimonds))
		{
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds, 100);
		}
		
		if (!PlayerPrefs.HasKey(StaticVariables.sv_iPrefUnlockedLevels))
		{
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefUnlockedLevels, 1);
		}
		
		if (!PlayerPrefs.HasKey(StaticVariables.sv_sPrefCostume))
		{
			PlayerPrefs.SetString(StaticVariables.sv_sPrefCostume, "10000");
		}
		
		if (!PlayerPrefs.HasKey(StaticVariables.sv_iPrefMagicUsed))
		{
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefMagicUsed, 0);
		}
		
		if (!PlayerPrefs.HasKey(StaticVariables.sv_iPrefDestruction))
		{
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefDestruction, 0);
		}
		
	}
	
	public	void QuitGame()
	{
		Application.Quit();
	}
	
	
	/// <summary>
	/// First sets the sprite from GameConfigs2015.CSignIn, then checks PlayGameServices.isSignedIn
	/// 5 s later.
	/// </summary>
	private void checksignindelay()
	{
		if(GameConfigs2015.CSignIn)
		{
			mImg_googleSignIn.sprite=msprite_signOut;
		}
		else
		{
			mImg_googleSignIn.sprite=msprite_signIn;
		}
		
		
		Invoke("CheckSignInTexture", 5.0f);
	}
	
	public void ChangeToSignInTexture()
	{
			Debug.Log("SIGN IN-- Normal");
			mImg_googleSignIn.sprite=msprite_signIn;
	}
	
	public void CheckSignInTexture()
	{
		// isSignedIn picks the sprite: signOut while signed in, signIn while signed out.
		if(PlayGameServices.isSignedIn())
		{
			Debug.Log("SIGNED IN");
			mImg_googleSignIn.sprite=msprite_signOut;
			
		}
		else
		{
			Debug.Log("SIGNED OUT");
			mImg_googleSignIn.sprite=msprite_signIn;
		}
		
	}
	
	public void InAppPurchases(string buyItem)
	{
		// buyItem comes from the UI button; an unknown string does nothing. Each purchase passes
		// OncallBackFromInappSuccess as its callback.
		switch(buyItem)
		{
			case "UnlockLevels":
			
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,string.Empty,OncallBackFromInappSuccess,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				break;
				
			case "Pack1":
				
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack1,string.Empty,OncallBackFromInappSuccess,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				break;
			case "Pack2":
				
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack2,string.Empty,OncallBackFromInappSuccess,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				break;
			case "Pack3":
				
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Pack3,string.Empty,OncallBackFromInappSuccess,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
				break;
		}
	}
	
	public void CheckStoreDisable()
	{
		
		Debug.Log("CheckStoreDeatails");
		
		
			//Unlocklevels
		if(PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels) >= 20 || PlayerPrefs.GetString(StaticVariables.sv_sPrefUnlockedlevel)=="true")
		{
			
			// Changes only the alpha to 0.25 and keeps the panel's RGB. Nothing here restores the
			// items.
			mImg_UnlockLevelsPanel.color = new Color(mImg_UnlockLevelsPanel.color.r, mImg_UnlockLevelsPanel.color.g,mImg_UnlockLevelsPanel.color.b,0.25f);
		
			mImg_UnlockLevels.gameObject.SetActive(false);
			
			mg_lvlSelectionUnlock.SetActive(false);
			
			Example3DObjectCharacter.mee.SetOpacityBasedOnEnabledLevels();
			
			Debug.Log("Unlocked Level");
		}
		
		// The no-ads purchase is read from its own key, gameConfigs.NoAdsDone.
		if(PlayerPrefs.GetString(gameConfigs.NoAdsDone)=="true")
		{
			mImg_NoAdsPanel.color = new Color(mImg_NoAdsPanel.color.r, mImg_NoAdsPanel.color.g,mImg_NoAdsPanel.color.b,0.25f);
			mImg_noAds.gameObject.SetActive(false);
			
		}
		
	}
	
}
