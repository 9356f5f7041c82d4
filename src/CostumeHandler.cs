/*
 * Runs the costume screen and works on the same character material and last-selected number as the
 * in-game costume script. Selecting a costume highlights its thumbnail, spawns an effect,
 * retextures the material and shows or hides the buy and level-selection images. Buying spends
 * saved gems and writes '1' into a saved ownership string. Start must load that string before
 * anything indexes it. Costumes 2–5 use string indices 1–4.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeHandler : MonoBehaviour {
	/// <summary>
	/// Set by OnEnable only while empty, and cleared by every OnDisable, so disabling any instance
	/// empties it.
	/// </summary>
	public static CostumeHandler staticscript_CostumeHdr;
	
	public Material mMat_character;
	public Texture mtext_char1;
	public Texture mtext_char2;
	public Texture mtext_char3;
	public Texture mtext_char4;
	public Texture mtext_char5;
	public Image mImg_buy2;
	public Image mImg_buy3;
	public Image mImg_buy4;
	public Image mImg_buy5;
	public Image mImg_levelSelection;
    public Animator anim_costumeController;
	/// <summary>
	/// Cached gem total. OnCostumePurchase writes it back to PlayerPrefs, and CheckGems reloads it.
	/// </summary>
	int mi_totalGems;
	/// <summary>
	/// Ownership flags: index i is '1' once costume i+1 is bought, e.g. "10100" means costume 3 is
	/// owned. This class never writes index 0.
	/// </summary>
	string ms_costume;

	public Image mImg_costume1;
	public Image mImg_costume2;
	public Image mImg_costume3;
	public Image mImg_costume4;
	public Image mImg_costume5;
	public Sprite sprite_c1;
	public Sprite sprite_c2;
	public Sprite sprite_c3;
	public Sprite sprite_c4;
	public Sprite sprite_c5;
	public Sprite sprite_slctc1;
	public Sprite sprite_slctc2;
	public Sprite sprite_slctc3;
	public Sprite sprite_slctc4;
	public Sprite sprite_slctc5;
	public GameObject mprefab_costumeEffect;
	public Transform mt_characterPosi;
	public Text mtext_totalGemsCostume;

	void OnEnable()
    {
        if (staticscript_CostumeHdr == null)
        {
            staticscript_CostumeHdr = this;
        }
    }

    void OnDisable()
    {
        if (staticscript_CostumeHdr != null)
        {
            staticscript_CostumeHdr = null;
        }
    }

    /// <summary>
    /// The animator is switched off first, and the ownership string is loaded before
    /// TexturestartChange indexes it.
    /// </summary>
    void Start () {
    	AnimatorDisable();
		mi_totalGems = PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);
		ms_costume = PlayerPrefs.GetString(StaticVariables.sv_sPrefCostume);
		mtext_totalGemsCostume.text = mi_totalGems.ToString();
		TexturestartChange();
	}

	void Update () {
	}
	
	/// <summary>
	/// Costume 1 is free, so it shows level selection straight away. Costumes 2–5 first hide it,
	/// then CheckCostumeLocks(costume − 1) shows it again if that costume is owned. Numbers outside
	/// 1–5 do nothing.
	/// </summary>
	public void SelectTexture(int costume)
	{
		switch(costume)
		{
			case 1:
			StaticVariables.sv_icostumelastSelected = 1;			
			CostumeSelectionEffect(1);
			PlayIn();
			Character1();
			break;

			case 2:
			StaticVariables.sv_icostumelastSelected = 2;
			CostumeSelectionEffect(2);			
			PlayOut();
			Character2();
			CheckCostumeLocks(1);
			break;

			case 3:
			StaticVariables.sv_icostumelastSelected = 3;
			CostumeSelectionEffect(3);			
			PlayOut();
			Character3();
			CheckCostumeLocks(2);
			break;

			case 4:
			StaticVariables.sv_icostumelastSelected = 4;
			CostumeSelectionEffect(4);			
			PlayOut();
			Character4();
			CheckCostumeLocks(3);
			break;	

			case 5:
			StaticVariables.sv_icostumelastSelected = 5;
			CostumeSelectionEffect(5);			
			PlayOut();
			Character5();
			CheckCostumeLocks(4);
			break;
		}

	}

	/// <summary>
	/// Turns costume numbers 2–5 into ownership indices 1–4. Costume 1 has nothing to buy.
	/// </summary>
	public void BuyCostume(int costume)
	{
		switch(costume)
		{
			
			case 1:
			break;

			case 2:
			OnCostumePurchase(1);
			break;

			case 3:
			OnCostumePurchase(2);
			break;

			case 4:
			OnCostumePurchase(3);
			break;	

			case 5:
			OnCostumePurchase(4);
			break;
		}

	}

	/// <summary>
	/// An owned costume (flag '1' at indices 1–4) hides its buy image and shows level selection. An
	/// unowned costume, or index 0, hides level selection.
	/// </summary>
	public void CheckCostumeLocks(int costumeNumber)
	{
        char[] chars = ms_costume.ToCharArray();

		if(chars[costumeNumber] == '1' && costumeNumber == 1)
		{
			mImg_buy2.gameObject.SetActive(false);
			PlayIn();
		}

		else if(chars[costumeNumber] == '1' && costumeNumber == 2)
		{
			mImg_buy3.gameObject.SetActive(false);
			PlayIn();
		}

		else if(chars[costumeNumber] == '1' && costumeNumber == 3)
		{
			mImg_buy4.gameObject.SetActive(false);
			PlayIn();
		}

		else if(chars[costumeNumber] == '1' && costumeNumber == 4)
		{
			mImg_buy5.gameObject.SetActive(false);
			PlayIn();
		}
		else
		{
			PlayOut();
		}
	}

	/// <summary>
	/// Grows costume 2's buy image to full size after a 0.25 s delay, while shrinking the other
	/// three to zero at once.
	/// </summary>
	public void Buy2Pop()
	{
		iTween.ScaleTo(mImg_buy2.gameObject, iTween.Hash
		(
			"x", 1,
			"y", 1,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0.25f
		));

		iTween.ScaleTo(mImg_buy3.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy4.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy5.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));
	}

	/// <summary>
	/// Same pattern as Buy2Pop, but costume 3's buy image is the one grown.
	/// </summary>
	public void Buy3Pop()
	{
		iTween.ScaleTo(mImg_buy2.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy3.gameObject, iTween.Hash
		(
			"x", 1,
			"y", 1,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0.25f
		));

		iTween.ScaleTo(mImg_buy4.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy5.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));
	}

	/// <summary>
	/// Same pattern as Buy2Pop, but costume 4's buy image is the one grown.
	/// </summary>
	public void Buy4Pop()
	{
		iTween.ScaleTo(mImg_buy2.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy3.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy4.gameObject, iTween.Hash
		(
			"x", 1,
			"y", 1,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0.25f
		));

		iTween.ScaleTo(mImg_buy5.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));
	}

	/// <summary>
	/// Same pattern as Buy2Pop, but costume 5's buy image is the one grown.
	/// </summary>
	public void Buy5Pop()
	{
		iTween.ScaleTo(mImg_buy2.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy3.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy4.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy5.gameObject, iTween.Hash
		(
			"x", 1,
			"y", 1,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1,
			"delay", 0.25
		));
	}
	
	/// <summary>
	/// Shrinks all four buy images to zero over 0.25 s with no delay. Character1 uses it because
	/// costume 1 has no purchase.
	/// </summary>
	public void BuyOff()
	{
		iTween.ScaleTo(mImg_buy2.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 0.25,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy3.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 0.25,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy4.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 0.25,
			"delay", 0
		));

		iTween.ScaleTo(mImg_buy5.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 0.25,
			"delay", 0
		));
	}

	/// <summary>
	/// Prices by index: 1 costs 150, 2 costs 300, 3 costs 500, 4 costs 750 gems. For example, 400
	/// gems buying index 2 leaves 100 and sets chars[2] to '1'. With too few gems no branch runs,
	/// and gems and flags stay unchanged.
	/// </summary>
	public void OnCostumePurchase(int costumeNumber)
	{
        char[] chars = ms_costume.ToCharArray();


        // Each branch saves the new total right away and refreshes the label before it marks the
        // costume as owned.
        if (mi_totalGems >= 150 && costumeNumber == 1)
		{
			mi_totalGems -= 150;
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds, mi_totalGems);
			mtext_totalGemsCostume.text = mi_totalGems.ToString();
            anim_costumeController.SetTrigger("BoughtCostume");
            chars[costumeNumber] = '1';
            ms_costume = new string(chars);
            
		}
		else if (mi_totalGems >= 300 && costumeNumber == 2)
		{
			mi_totalGems -= 300;
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds, mi_totalGems);
			mtext_totalGemsCostume.text = mi_totalGems.ToString();
            anim_costumeController.SetTrigger("BoughtCostume");
            chars[costumeNumber] = '1';
            ms_costume = new string(chars);
            
		}
		else if (mi_totalGems >= 500 && costumeNumber == 3)
		{
			mi_totalGems -= 500;
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds, mi_totalGems);
			mtext_totalGemsCostume.text = mi_totalGems.ToString();
            anim_costumeController.SetTrigger("BoughtCostume");
            chars[costumeNumber] = '1';
            ms_costume = new string(chars);
           
		}
		else if (mi_totalGems >= 750 && costumeNumber == 4)
		{
			mi_totalGems -= 750;
			PlayerPrefs.SetInt(StaticVariables.sv_iPrefTotalDaimonds, mi_totalGems);
			mtext_totalGemsCostume.text = mi_totalGems.ToString();
            anim_costumeController.SetTrigger("BoughtCostume");
            chars[costumeNumber] = '1';
            ms_costume = new string(chars);
           
			// The achievement call is made only for the most expensive costume, index 4.
			AchievementHandler.staticscript_AchHandler.CostumeBought();
		}
		// Saved even when no branch ran. The lock check then hides the buy image or level
		// selection to match the result.
		PlayerPrefs.SetString(StaticVariables.sv_sPrefCostume,ms_costume);
		CheckCostumeLocks(costumeNumber);
	}

	/// <summary>
	/// Character1–Character5 each set their texture, fire the animator's selection trigger and show
	/// only their own buy image. Character1 hides all the buy images.
	/// </summary>
	public void Character1()
	{
		mMat_character.mainTexture = mtext_char1;
        anim_costumeController.SetTrigger("SelectedCostume");
        BuyOff();
	}
	public void Character2()
	{
		mMat_character.mainTexture = mtext_char2;
        anim_costumeController.SetTrigger("SelectedCostume");
        Buy2Pop();
	}
	public void Character3()
	{
		mMat_character.mainTexture = mtext_char3;
        anim_costumeController.SetTrigger("SelectedCostume");
        Buy3Pop();
	}
	public void Character4()
	{
		mMat_character.mainTexture = mtext_char4;
        anim_costumeController.SetTrigger("SelectedCostume");
        Buy4Pop();
	}
	public void Character5()
	{
		mMat_character.mainTexture = mtext_char5;
        anim_costumeController.SetTrigger("SelectedCostume");
        Buy5Pop();
	}	

	/// <summary>
	/// Shrinks level selection to zero in 0.25 s. PlayIn grows it back to full size over 1 s.
	/// </summary>
	public void PlayOut()
	{
		Debug.Log("Out called");
	 	iTween.ScaleTo(mImg_levelSelection.gameObject, iTween.Hash
		(
			"x", 0,
			"y", 0,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 0.25
		));
	}
	public void PlayIn()
	{
		Debug.Log("In called");
		iTween.ScaleTo(mImg_levelSelection.gameObject, iTween.Hash
		(
			"x", 1,
			"y", 1,
			"easetype", iTween.EaseType.easeOutElastic,
			"time", 1
		));
	}

	/// <summary>
	/// Spawns one effect prefab at the character's position for costumes 1–5, and the spawned
	/// copies are not removed here. It sets the selected sprite on the chosen thumbnail and the
	/// normal sprite on the other four.
	/// </summary>
	public void CostumeSelectionEffect(int costumeNo)
	{
		if (costumeNo ==1)
		{
			Instantiate(mprefab_costumeEffect, mt_characterPosi.position, Quaternion.identity);
			mImg_costume1.sprite = sprite_slctc1;
			mImg_costume2.sprite = sprite_c2;
			mImg_costume3.sprite = sprite_c3;
			mImg_costume4.sprite = sprite_c4;
			mImg_costume5.sprite = sprite_c5;
		}
		else if (costumeNo ==2)
		{
			Instantiate(mprefab_costumeEffect, mt_characterPosi.position, Quaternion.identity);
			mImg_costume1.sprite = sprite_c1;
			mImg_costume2.sprite = sprite_slctc2;
			mImg_costume3.sprite = sprite_c3;
			mImg_costume4.sprite = sprite_c4;
			mImg_costume5.sprite = sprite_c5;
		}
		else if (costumeNo ==3)
		{
			Instantiate(mprefab_costumeEffect, mt_characterPosi.position, Quaternion.identity);
			mImg_costume1.sprite = sprite_c1;
			mImg_costume2.sprite = sprite_c2;
			mImg_costume3.sprite = sprite_slctc3;
			mImg_costume4.sprite = sprite_c4;
			mImg_costume5.sprite = sprite_c5;
		}
		else if (costumeNo ==4)
		{
			Instantiate(mprefab_costumeEffect, mt_characterPosi.position, Quaternion.identity);
			mImg_costume1.sprite = sprite_c1;
			mImg_costume2.sprite = sprite_c2;
			mImg_costume3.sprite = sprite_c3;
			mImg_costume4.sprite = sprite_slctc4;
			mImg_costume5.sprite = sprite_c5;
		}
		else if (costumeNo ==5)
		{
			Instantiate(mprefab_costumeEffect, mt_characterPosi.position, Quaternion.identity);
			mImg_costume1.sprite = sprite_c1;
			mImg_costume2.sprite = sprite_c2;
			mImg_costume3.sprite = sprite_c3;
			mImg_costume4.sprite = sprite_c4;
			mImg_costume5.sprite = sprite_slctc5;
		}
		
	}

    /// <summary>
    /// Start turns the animator off, so these two methods are the only place here that switches it
    /// back on or off.
    /// </summary>
    public void AnimatorEnable()
    {
        anim_costumeController.enabled =true;
    }

    public void AnimatorDisable()
    {
        anim_costumeController.enabled =false;
    }

		/// <summary>
		/// Reloads the gem total from PlayerPrefs, so a change made elsewhere shows up on the label
		/// and in later purchase checks.
		/// </summary>
		public void CheckGems()
		{
			mi_totalGems = PlayerPrefs.GetInt(StaticVariables.sv_iPrefTotalDaimonds);
			mtext_totalGemsCostume.text = mi_totalGems.ToString();
			
		}

		/// <summary>
		/// A saved string equal to "10000" selects costume 1. Otherwise flags 1–4 are checked in
		/// order and each match overwrites the last, so the highest owned costume wins, e.g.
		/// "10110" gives costume 4. If no flag is '1', nothing is assigned.
		/// </summary>
		public void TexturestartChange()
		{
			char[] chars = ms_costume.ToCharArray();
			// The comparison reads the saved value, but the flags come from the cached copy, which
			// Start loaded from that same key.
			if (PlayerPrefs.GetString(StaticVariables.sv_sPrefCostume) != "10000")
			{
				if (chars[1] == '1')
				{
			mMat_character.mainTexture = mtext_char2;
			StaticVariables.sv_icostumelastSelected = 2;
			
				}
				if (chars[2] == '1')
				{
			mMat_character.mainTexture = mtext_char3;
			StaticVariables.sv_icostumelastSelected =3;
				}
				if (chars[3] == '1')
				{
			mMat_character.mainTexture = mtext_char4;
			StaticVariables.sv_icostumelastSelected = 4;	
				}
				if (chars[4] == '1')
				{
			mMat_character.mainTexture = mtext_char5;
			StaticVariables.sv_icostumelastSelected = 5;

				}
			}
			else
			{
			mMat_character.mainTexture = mtext_char1;
			StaticVariables.sv_icostumelastSelected = 1;
			}
		}
}
