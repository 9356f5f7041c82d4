/*
 * Tracks a daily login streak in PlayerPrefs on wake and sets
 * StaticVariables.isDailyBonusAvaliable for other code to read. The stored date, day count and
 * claimed flag are compared with today, and the date is then overwritten with today.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour {

    void Awake()
    {
        // First launch starts the streak at day one, unclaimed.
        if (!PlayerPrefs.HasKey(StaticVariables._dailyBonusDate))
        {
            StaticVariables.isDailyBonusAvaliable = true;
            PlayerPrefs.SetString(StaticVariables._dailyBonusDate, DateTime.Today.ToString());
            PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount, 1);
            PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, 0);
        }
        else
        {
            DateTime currentDate = DateTime.Today;
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString(StaticVariables._dailyBonusDate));

            TimeSpan difference = currentDate - oldDate;

            int count = PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);

            // Launching on the next day extends the streak and clears the claimed flag.
            if (difference.TotalDays == 1)
            {
                count += 1;
                StaticVariables.isDailyBonusAvaliable = true;
                PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, 0);
            }
            else if (difference.TotalDays <= 0)
            {
                // Same day or an earlier date keeps the streak, and the bonus stays available only
                // while unclaimed.
                if (PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed) == 0)
                {
                    StaticVariables.isDailyBonusAvaliable = true;
                }
                else
                {
                    StaticVariables.isDailyBonusAvaliable = false;
                }
                
            }
            else
            {
				// A gap over one day, such as Monday to Wednesday (2 days), restarts the streak at
				// 1.
				PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, 0);
                count = 1;
                StaticVariables.isDailyBonusAvaliable = true;
            }

            PlayerPrefs.SetString(StaticVariables._dailyBonusDate, currentDate.ToString());
            PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount, count);
        }
    }
}
