/*
 * Drives the level-select carousel. While the menu is in the LevelSelect state, each frame it
 * enlarges the level object whose index matches the swipe control's currentValue and shrinks every
 * other level back to unit scale, using iTween spring animations. GoToCurrentLevel moves the swipe
 * control to the highest unlocked level read from PlayerPrefs, and the next frame's highlight then
 * follows it. A static reference to the enabled instance is kept for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDisplay : MonoBehaviour 
{
   /// <summary>
   /// Set by the first instance enabled while it is null. OnDisable clears it whenever it is set,
   /// whichever instance is being disabled.
   /// </summary>
   public static LevelDisplay staticscript_lvlDisplay;
   public SwipeControlMenu mscript_lvlswipe;
   /// <summary>
   /// Level objects indexed like currentValue. It needs at least StaticVariables.m_iTotalLevels
   /// entries, since PopOut reads that many.
   /// </summary>
   public GameObject[] mg_lvlArray;
   
   [HideInInspector]
   public Vector3 mv_lowerScale;
    private int unlocked;

    void OnEnable()
    {
        if (staticscript_lvlDisplay == null)
        {
            staticscript_lvlDisplay = this;
        }
    }

    void OnDisable()
    {
        if (staticscript_lvlDisplay != null)
        {
            staticscript_lvlDisplay = null;
        }
    }

    void Start()
    {
        mv_lowerScale = new Vector3(1.2f, 1.2f, 1.0f);
    }
    
    void Update()
    {
        // Highlighting runs only in the LevelSelect menu state, so level scales are left alone in
        // other menus.
        if (StaticVariables.enum_uiState == e_MENU_STATE.LevelSelect)
        {
            HighlightLevel();
        }
    }
    
    public void HighlightLevel()
    {
        // For any currentValue from 0 to 19, every branch calls PopOut, so PopOut runs once per
        // pass, m_iTotalLevels times per frame. Any other value leaves all scales unchanged.
        for (int i = 0; i < StaticVariables.m_iTotalLevels; i++)
        {
            if (mscript_lvlswipe.currentValue == 0)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 1)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 2)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 3)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 4)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 5)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 6)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 7)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 8)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 9)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 10)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 11)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 12)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 13)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 14)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 15)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 16)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 17)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 18)
            {
                PopOut();
            }
            else if (mscript_lvlswipe.currentValue == 19)
            {
                PopOut();
            }
        }
    }
    
    public void PopOut()
    {
        // Each level is compared with the selected index. The match heads to 1.2 on x and y and
        // all others to 1.0, over one second with spring easing.
        for (int i = 0; i < StaticVariables.m_iTotalLevels; i++)
        {
            if (i == mscript_lvlswipe.currentValue)
            {
                // Unity's Vector3 inequality is approximate, so a level already at its target
                // scale gets no new tween on later frames.
                if (mg_lvlArray[i].transform.localScale != mv_lowerScale)
                {
                    iTween.ScaleTo(mg_lvlArray[i], iTween.Hash("x", 1.2f, "y", 1.2f, "time", 1.0f, "easetype", iTween.EaseType.spring));
                }
            }
            else
            {
                if (mg_lvlArray[i].transform.localScale != Vector3.one)
                {
                    iTween.ScaleTo(mg_lvlArray[i], iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.spring));
                }
            }
        }
    }
    
    public void GoToCurrentLevel()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing. 0, and any count above 20, match
        // no case and leave currentValue where it was.
        unlocked = PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels);
        // The unlocked count is one-based and currentValue is zero-based, so a count of N selects
        // index N - 1. For example, 5 unlocked levels set currentValue to 4, the fifth level.
        switch (unlocked) 
        {
            case 1:
                mscript_lvlswipe.currentValue = 0;
                break;
            case 2:
				mscript_lvlswipe.currentValue = 1;            
                break;
            case 3:
				mscript_lvlswipe.currentValue = 2;            
                break;
            case 4:
				mscript_lvlswipe.currentValue = 3;            
                break;
            case 5:
				mscript_lvlswipe.currentValue = 4;            
                break;
            case 6:
				mscript_lvlswipe.currentValue = 5;            
                break;
            case 7:
				mscript_lvlswipe.currentValue = 6;            
                break;
            case 8:
				mscript_lvlswipe.currentValue = 7;            
                break;
            case 9:
				mscript_lvlswipe.currentValue = 8;            
                break;
            case 10:
				mscript_lvlswipe.currentValue = 9;            
                break;
            case 11:
				mscript_lvlswipe.currentValue = 10;            
                break;
            case 12:
				mscript_lvlswipe.currentValue = 11;            
                break;
            case 13:
				mscript_lvlswipe.currentValue = 12;            
                break;
            case 14:
				mscript_lvlswipe.currentValue = 13;            
                break;
            case 15:
				mscript_lvlswipe.currentValue = 14;            
                break;
            case 16:
				mscript_lvlswipe.currentValue = 15;            
                break;
            case 17:
				mscript_lvlswipe.currentValue = 16;            
                break;
            case 18:
				mscript_lvlswipe.currentValue = 17;            
                break;
            case 19:
				mscript_lvlswipe.currentValue = 18;            
                break;
            case 20:
				mscript_lvlswipe.currentValue = 19;            
                break;
        }
    }

}
