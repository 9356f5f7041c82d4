/*
 * Once, at start, shows or hides each level's lock image based on the unlocked-level count stored
 * in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockCheck : MonoBehaviour 
{
    public Image[] mImg_locks;
    
    void OnEnable()
    {
    
    }
    
    void OnDisable()
    {
    
    }

	void Start () 
	{
        int unlockedLevels = PlayerPrefs.GetInt(StaticVariables.sv_iPrefUnlockedLevels);
        for (int i = 0; i < StaticVariables.m_iTotalLevels; i++)
        {
            // With 3 unlocked, locks 0 to 2 are hidden and the rest are shown.
            if (i < unlockedLevels)
            {
                mImg_locks[i].enabled = false;
            }
            else
            {
                mImg_locks[i].enabled = true;
            }
        }
	}
}
