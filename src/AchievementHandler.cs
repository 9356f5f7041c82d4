/*
 * Keeps three running counts (obstacles destroyed, magic used, diamonds collected) and unlocks
 * achievements by sending a SubmitAchievement call to ExternalInterfaceHandler. The counts are
 * reloaded from PlayerPrefs each time the script is enabled, and the first enabled instance is
 * kept in a static field for other scripts to call.
 */
using UnityEngine;
//---------Script Purpose-------------------
//Counts diamonds, magic used and obstacles destroyed across levels
//and unlocks the Play Games achievements through ExternalInterfaceHandler
//------------------------------------------
public class AchievementHandler : MonoBehaviour
{
	public static AchievementHandler staticscript_AchHandler;

	public int mi_obstaclesDestroyed;
	public int mi_magicUsed;
	public int mi_diamondCount;

	void OnEnable()
	{
		if (staticscript_AchHandler == null)
		{
			staticscript_AchHandler = this;
		}
		//counts go on from what GameManager saved at the end of the last level
		mi_obstaclesDestroyed = PlayerPrefs.GetInt(StaticVariables.sv_iPrefDestruction);
		mi_magicUsed = PlayerPrefs.GetInt(StaticVariables.sv_iPrefMagicUsed);
		mi_diamondCount = PlayerPrefs.GetInt(StaticVariables.sv_iPrefCollectDaimonds);
	}

	void OnDisable()
	{
		if (staticscript_AchHandler != null)
		{
			staticscript_AchHandler = null;
		}
	}

	public void LevelTenComplete()
	{
		UnlockAchievement(eACHIEVEMENTS_STATE.Achievement1);
	}

	public void LevelTwentyComplete()
	{
		UnlockAchievement(eACHIEVEMENTS_STATE.Achievement2);
	}

	public void ShareGame()
	{
		UnlockAchievement(eACHIEVEMENTS_STATE.Achievement3);
	}

	public void MagicBuyer()
	{
		UnlockAchievement(eACHIEVEMENTS_STATE.Achievement4);
	}

	public void CostumeBought()
	{
		UnlockAchievement(eACHIEVEMENTS_STATE.Achievement5);
	}

	public void DestroyedTenObstacles()
	{
		mi_obstaclesDestroyed++;
		// Only the step that reaches exactly 10 unlocks anything. If 9 was saved, the next
		// destruction makes 10 and unlocks the achievement; if 10 or more was saved, nothing more
		// unlocks.
		if (mi_obstaclesDestroyed == 10)
		{
			UnlockAchievement(eACHIEVEMENTS_STATE.Achievement6);
		}
	}

	public void MagicUsed()
	{
		mi_magicUsed++;
	}

	public void DiamondCount()
	{
		mi_diamondCount++;
	}

	void UnlockAchievement(eACHIEVEMENTS_STATE achievement)
	{
		// Only the achievement matters here: no text or object is passed, and the ad state is
		// None.
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null, achievement, eADS_STATE.None);
	}
}
