/*
 * Lazily creates one scene-persistent component that turns game UI requests into calls on platform
 * services: sign-in, leaderboards, achievements, ads, sharing, rating and in-app purchases.
 * OnExternalCallFromGame stores the caller's callback, data and request kind, then switches on the
 * kind to reach a helper. When isTesting is set, many external calls are skipped, and the purchase
 * and level-unlock paths call OnReturn directly. OnReturn reports the stored kind back to the
 * stored callback. If a user asks for achievements or leaderboards before signing in, flags in
 * GameConfigs2015 are set so the authentication-success handler can open them once sign-in
 * completes.
 */
using UnityEngine;
using Prime31;

public class ExternalInterfaceHandler : MonoBehaviour
{
	private static ExternalInterfaceHandler mInstance = null;
	/// <summary>
	/// The first access creates a GameObject named after the class, keeps it across scene loads and
	/// attaches this component. Every later access returns that same component.
	/// </summary>
	public static ExternalInterfaceHandler Instance
	{
		get
		{
			// If there is no instance already created then
			if(mInstance == null)
			{
				//Create new game object add itself
				GameObject newInstance = new GameObject();
				newInstance.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad(newInstance);
				newInstance.AddComponent<ExternalInterfaceHandler>();
				mInstance = newInstance.GetComponent<ExternalInterfaceHandler>();
			}
			
			// Serve the instance upon the request;
			return mInstance;
		}
	}

	#region Declaration Section
	/// <summary>
	/// Holds the data string passed with the latest request.
	/// </summary>
	private string _status = string.Empty;
	private string[] _AchievementIDs = new string[0];
	private string[] _inAppCost = new string[]{"Rs 1699.00","Rs 135.00","Rs 270.00","Rs 450.00"};
	/// <summary>
	/// Receives the request kind that was active and a status string.
	/// </summary>
	public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _btnState, string _status);
	/// <summary>
	/// Replaced on every OnExternalCallFromGame call, so OnReturn notifies only the most recent
	/// caller.
	/// </summary>
	public ExternalInterfaceCallBack OnInterfaceCallback;
	/// <summary>
	/// Request kind of the latest call, which OnReturn reports. The native unlock helpers overwrite
	/// it with their own kind.
	/// </summary>
	eBUTTON_CALL_STATE mButtonState;
	/// <summary>
	/// When true, external services are bypassed so that flows can be exercised without them.
	/// </summary>
	bool isTesting  =false;
	

    /// <summary>
    /// Level number captured when a full-screen ad is requested. The ad helpers pass it to
    /// runActions.
    /// </summary>
    int AdLevelNo;
	#endregion

	/// <summary>
	/// Call when some touch states are changed
	/// </summary>
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, string _dataToPass="", ExternalInterfaceHandler.ExternalInterfaceCallBack onCallBack = null, eACHIEVEMENTS_STATE _achievementId = eACHIEVEMENTS_STATE.None, eADS_STATE mAdsState = eADS_STATE.None)
	{
		//Storing current actions in instance variable
		
		OnInterfaceCallback = onCallBack;
		
		// Callback, data and kind are stored before dispatch because OnReturn reads them when a
		// result comes back.
		_status = _dataToPass;
		
		mButtonState = _touchState;
		
		// None returns at once. Kinds whose case is empty do nothing beyond the stored state.
		switch (_touchState)
		{
		
		// Internal purpose only
		case eBUTTON_CALL_STATE.None:
			print("Test call");
			return;
			
		// FirstTimeSignIn authenticates only on the first run of the app, while SignIn toggles
		// between signing in and signing out.
		case eBUTTON_CALL_STATE.FirstTimeSignIn:
			print("Sign in");
		if(!isTesting)
			{
				GP_Authentication();
			}
			break;
			
		case eBUTTON_CALL_STATE.SignIn:
			print("Sign in");
		if(!isTesting)
			{
				GP_SignIn();
			}
			break;
			
		case eBUTTON_CALL_STATE.SignOut:
			print("Sign out");
			break;

		case eBUTTON_CALL_STATE.Rateit:
			// Adds 100 coins to the saved total before the store page is opened, so the reward is
			// given even when isTesting skips the page.
			if (PlayerPrefs.GetInt(GlobalVariables._iTotalCoins) != null) 
			{
				int i = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins) + 100;
				PlayerPrefs.SetInt(GlobalVariables._iTotalCoins, i);
			}
			if(!isTesting)
			{
			Application.OpenURL("market://details?id=com.example.magicjack");
            }
			break;

		case eBUTTON_CALL_STATE.ShowAchievement:
			if(!isTesting)
			{
			ShowAchievements();
			}
			break;
			
		case eBUTTON_CALL_STATE.ShowLeaderboard:
			if(!isTesting)
			{
				ShowLeaderboard();
			}
			break;
			
		case eBUTTON_CALL_STATE.ShareIt:
			if(!isTesting)
			{
				gameConfigs.mee.ShareNativePopup(gameConfigs.mee.shareIconLink, gameConfigs.mee.gameName, "Experience the thrilling stunts on the Ice.");
			}
			break;
			
		case eBUTTON_CALL_STATE.FBShare:
			if(!isTesting)
			{
				FBLoginButton.Obj.extClick("shareOnly");
			}
			break;
			
		case eBUTTON_CALL_STATE.MoreGames:
			if(!isTesting)
			{
				GameConfigs2015.moreGames();
			}
			break;
			
		case eBUTTON_CALL_STATE.PromoCode:
			print ("Promo Code");
			break;
			
		case eBUTTON_CALL_STATE.FeedBack:
			if(!isTesting)
			{
				gameConfigs.mee.sendGmailFeebBack("Feedback Magic Jack",string.Empty);
			}
			break;
		case eBUTTON_CALL_STATE.FBLike:
			if(!isTesting)
			{
				Application.OpenURL ("fb://page/000000000000000");
			}
			break;
			
		case eBUTTON_CALL_STATE.ShowGPlus:
			if(!isTesting)
			{
			PlusButtonsAPIExample.mee.ShoweButtons();
			}
			break;
			
		case eBUTTON_CALL_STATE.HideGPlus:
			if(!isTesting)
			{
				PlusButtonsAPIExample.mee.HideButtons();
			}
			break;
			
		case eBUTTON_CALL_STATE.ShowFullScreenAds:
			// The selected level is captured before mAdsState picks the ad placement. The None
			// state only logs.
			AdLevelNo = GlobalVariables._iSelectedLevel;
			if (mAdsState == eADS_STATE.None) 
			{
				print ("No Ads");
			} 
			else if(mAdsState == eADS_STATE.GamePlay)
			{
				if(!isTesting)
				{
				InGame_Ad_INT();
				}
			}
			else  if(mAdsState == eADS_STATE.LevelComplete) 
			{
				if(!isTesting)
				{
				LC_AD();
				}
			}
			else if(mAdsState == eADS_STATE.Menu)
			{
				if(!isTesting)
				{
                Menu_Ad_INT();
				}
			}
			else if(mAdsState == eADS_STATE.LevelFailed)
			{
				if(!isTesting)
				{
				LF_AD();
				}
			}
			else if(mAdsState == eADS_STATE.StartAdLoading)
			{
				if(!isTesting)
				{
				LoadAd();
				}
			}
			
			break;

		case eBUTTON_CALL_STATE.Exit:
			
			Application.Quit();
			break;

		case eBUTTON_CALL_STATE.SubmitScore:
			// If the data is not numeric, TryParse fails and leaves Score at 0. For example, "abc"
			// submits a score of 0.
			int Score = 0;
			int.TryParse(_dataToPass, out Score);
			print("Score To Submit  : " +  Score);
			PlayGameServices.submitScore(GSConfig.LeaderBoardID,Score);
			break;
			
		case eBUTTON_CALL_STATE.RateNative:
			OnNativeRate1();
			break;
			
		case eBUTTON_CALL_STATE.ShareNative:
			OnNativeShare();
			break;
			
		case eBUTTON_CALL_STATE.UnlockLevelsNative:
			NativeUnlockAllLevels();
			break;

		case eBUTTON_CALL_STATE.UnlockCharcactersNative:
			NativeUnlockAllCharacters();
			break;
			
		case eBUTTON_CALL_STATE.SubmitAchievement:
			submitAchievementCall(_achievementId);
			break;
			
			#region IAP
		// RemoveAds, UnlockAllVehicles, UnlockAllLevelsAndVehicles and Pack4 start no purchase
		// here.
		case eBUTTON_CALL_STATE.RemoveAds:
			break;
		
		case eBUTTON_CALL_STATE.UnlockAllLevels :
			// UnlockAllLevels and Pack1 to Pack3 map to SKU indices 0 to 3. Each index is passed
			// as a string and parsed back in OnInAppClick.
			OnInAppClick(""+0);
			break;
			
		case eBUTTON_CALL_STATE.UnlockAllVehicles :
			break;
			
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles :
			break;
			
		case eBUTTON_CALL_STATE.Pack1 :
			OnInAppClick(""+1);
			break;
			
		case eBUTTON_CALL_STATE.Pack2 :
			OnInAppClick(""+2);
			break;
			
		case eBUTTON_CALL_STATE.Pack3 :
			OnInAppClick(""+3);
			break;
			
		case eBUTTON_CALL_STATE.Pack4 :
			break;			
			#endregion
		}
	}
	
	
	
	
	/// <summary>
	/// Maps the achievement enum to its configured id. For None or any unmapped value, IdString
	/// stays empty and nothing is submitted.
	/// </summary>
	void submitAchievementCall(eACHIEVEMENTS_STATE _state)
	{
		string IdString = string.Empty;
		switch (_state) 
		{
		case eACHIEVEMENTS_STATE.Achievement1:
			IdString = GSConfig.ACH_1;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement2:
			IdString = GSConfig.ACH_2;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement3:
			IdString = GSConfig.ACH_3;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement4:
			IdString = GSConfig.ACH_4;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement5:
			IdString = GSConfig.ACH_5;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement6:
			IdString = GSConfig.ACH_6;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement7:
			IdString = GSConfig.ACH_7;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement8:
			IdString = GSConfig.ACH_8;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement9:
			IdString = GSConfig.ACH_9;
			break;
			
		case eACHIEVEMENTS_STATE.Achievement10:
			IdString = GSConfig.ACH_10;
			break;
		}
		
		if(IdString != string.Empty)
		{
			print ("Submit achievemetn call " + IdString);
			PlayGameServices.unlockAchievement(IdString,true);
		}
	}
	
	
	
	/// <summary>
	/// In testing mode, calls OnReturn with an empty status in place of a purchase. Otherwise it
	/// buys the SKU at the parsed index, so the string must be a valid index into allSkus.
	/// </summary>
	void OnInAppClick(string _InAppID)
	{
		print ("In App ID " + _InAppID);
        if(isTesting)
		{
			OnReturn();
		}
        else
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[int.Parse(_InAppID)]);
		}
	}
	
	/// <summary>
	/// Does nothing when no callback is stored. After notifying, the removal, unlock and pack kinds
	/// set the NoAdsDone preference whatever the status string holds.
	/// </summary>
	public void OnReturn(string _status="")
	{
        if (OnInterfaceCallback != null)
		{
            OnInterfaceCallback(mButtonState, _status);

            if (mButtonState == eBUTTON_CALL_STATE.RemoveAds ||
			    mButtonState == eBUTTON_CALL_STATE.UnlockAllLevels ||
			    mButtonState == eBUTTON_CALL_STATE.Pack1 ||
				mButtonState == eBUTTON_CALL_STATE.Pack2 ||
				mButtonState == eBUTTON_CALL_STATE.Pack3 ||
			    mButtonState == eBUTTON_CALL_STATE.Pack4) {
				PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
			}
		}
	}
	
	
	
	#region IAP
	
	public void OnAuthenticationSuccess()
	{
	}
	
	/// <summary>
	/// Returns the price cached in PlayerPrefs under the SKU key, or "Buy" if none has been stored
	/// yet.
	/// </summary>
	public string getStringForBuyButtons(int buttonId)
	{
		string price = PlayerPrefs.GetString(InAppPurchaseManager.allSkus[buttonId],"Buy");
		Debug.LogError(price);
		return price;
	}
	#endregion
	
	/// <summary>
	/// Each ad helper runs the page actions for its placement with AdLevelNo. It skips them if the
	/// gameConfigs instance is missing or destroyed.
	/// </summary>
	void LC_AD()
	{
		Debug.Log("AD LEVEL COMPLETE");
		if (gameConfigs.mee) {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, AdLevelNo);
		}
	}
	
	void  LF_AD()
	{
		Debug.Log("AD LEVEL FAILED");
		if (gameConfigs.mee) {
            gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, AdLevelNo);
        }
    }

	void LoadAd()
	{
		Debug.Log("Load AD -- ");

		if (gameConfigs.mee) {
			// Only loads the menu ad here; no page actions are run.
			gameConfigs.mee.loadAdmobForMenu ();
		}
	}

    public void InGame_Ad_INT() {
		Debug.Log("AD INGAME");
		if (gameConfigs.mee) {
            gameConfigs.mee.runActions(gameConfigs.INGAME_page, AdLevelNo);
        }
    }
	
    public void Menu_Ad_INT()
    {
		Debug.Log("AD MENU");
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions(gameConfigs.MENU_page, AdLevelNo);
		}
		// Hides the plus buttons even when the gameConfigs instance is missing.
		PlusButtonsAPIExample.mee.HideButtons();
    }





	/// <summary>
	/// Does the same work as LoadAd without logging.
	/// </summary>
	public void StartAdsFromLEvelSelection()
	{
		if(gameConfigs.mee)
		{
			gameConfigs.mee.loadAdmobForMenu();
		}
	}
	
	/// <summary>
	/// Toggles sign-in: authenticates when the user is signed out and signs out when signed in,
	/// then refreshes the menu's sign-in texture.
	/// </summary>
	public void GP_SignIn()
	{
		Debug.Log ("*** SIGN IN BTN __");
		
		if (!PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();
			CheckSignInTexture("null");
		} 
		else
		{
			PlayGameServices.signOut();
			CheckSignInTexture("out");
		}
	}

	/// <summary>
	/// With "null", the menu's CheckSignInTexture runs in the else branch and again in the final
	/// check. With "out", only ChangeToSignInTexture runs. With any other value,
	/// ChangeToSignInTexture runs and then CheckSignInTexture.
	/// </summary>
	public void CheckSignInTexture(string _signInState="null")
	{
	if(_signInState!="null")
		{
			if(MenuManager.staticscript_menuMgr != null)
			{
				MenuManager.staticscript_menuMgr.ChangeToSignInTexture();
			}
		}
	else
			{
				if(MenuManager.staticscript_menuMgr != null)
				{
					MenuManager.staticscript_menuMgr.CheckSignInTexture();
				}
				
			}
		if(MenuManager.staticscript_menuMgr !=null && _signInState !="out")
		{
			MenuManager.staticscript_menuMgr.CheckSignInTexture();
		}
	}
	
	public void GP_Authentication()
	{
		// The PlayingForFirstTime key is saved after the first attempt, so later runs skip
		// automatic authentication.
		if(!PlayerPrefs.HasKey("PlayingForFirstTime"))
		{
			PlayGameServices.authenticate();
			PlayerPrefs.SetInt("PlayingForFirstTime",1);
		}
	}
	

	/// <summary>
	/// Subscribes to the sign-in events while the component is enabled; OnDisable removes them.
	/// </summary>
	public void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;		
		GPGManager.authenticationFailedEvent +=HandleauthenticationFailedEvent;
		GPGManager.userSignedOutEvent += HandleuserSignedOutEvent;
		print ("This is On GP_Authentication");
	}
	
	void HandleauthenticationFailedEvent(string obj)
	{
		Debug.Log ("Authentication failed :: " + obj);
	}
	
	void HandleuserSignedOutEvent()
	{
		CheckSignInTexture();
	}
	
	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -=HandleauthenticationFailedEvent;
		
		// The success and failure handlers are always removed. The sign-out handler is removed
		// only when the loaded scene is "Menu".
		if(Application.loadedLevelName=="Menu")
		{
			GPGManager.userSignedOutEvent -=	HandleuserSignedOutEvent;
		}
		print ("This is On Disable");
		
	}
	
	/// <summary>
	/// Refreshes the sign-in texture, then opens any achievements or leaderboard view that was
	/// requested before sign-in.
	/// </summary>
	void HandleauthenticationSucceededEvent (string obj)
	{
		CheckSignInTexture();

		if(GameConfigs2015.ShowAchievementsOnSignIn)
		{
			ShowAchievements();
		}
		
		if(GameConfigs2015.ShowLeaderBoardsOnSignIn)
		{
			ShowLeaderboard();
		}
	}
	
	
	/// <summary>
	/// When signed in, it clears the pending flag and opens the view. Otherwise it sets the flag
	/// and starts authentication so the success handler can open the view later.
	/// </summary>
	void ShowAchievements()
	{
		if(PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			PlayGameServices.showAchievements();
		}
		else
		{
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			PlayGameServices.authenticate();
		}
	}
	
	void ShowLeaderboard()
	{
		if(PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
			PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
		}
		else
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
			PlayGameServices.authenticate();
		}
	}
	
	void OnNativeRate1 ()
	{
		NativePopUp.myScript.Show_Rate1 ();
	}
	
	void OnNativeShare ()
	{
		NativePopUp.myScript.Show_Share ();
	}
	
	void NativeUnlockAllLevels()
	{
		// Sets the kind to UnlockAllLevels so that OnReturn reports it and sets the NoAdsDone
		// preference. In testing mode OnReturn is called at once.
		mButtonState = eBUTTON_CALL_STATE.UnlockAllLevels;
		if(!isTesting)
		{
			NativePopUp.myScript.UnLockAllLevels();
		}
		else
		{
			OnReturn(string.Empty);
		}
	}

	void NativeUnlockAllCharacters()
	{
		// UnlockAllVehicles is reported by OnReturn but does not set NoAdsDone. This path has no
		// testing bypass.
		mButtonState = eBUTTON_CALL_STATE.UnlockAllVehicles;
        NativePopUp.myScript.UnLockAllChar();
    }
	
}
