using System;
using UnityEngine;
using Xunit;

public class DailyBonusTests
{
	// The menu works out the daily bonus from the stored date, the days counted and whether it was claimed.
	[Theory]
	[InlineData(null, 0, 0, true, 1)]      // first day
	[InlineData(0, 3, 1, false, 3)]        // same day, claimed
	[InlineData(0, 3, 0, true, 3)]         // same day, not claimed
	[InlineData(-1, 3, 1, true, 4)]        // next day
	[InlineData(-3, 3, 1, true, 1)]        // after a gap
	public void BonusFollowsTheDates(int? daysAgo, int days, int claimed, bool available, int daysAfter)
	{
		// With no rows nothing is stored: the first-day case.
		string[] prefs = daysAgo == null ? new string[0] : new[]
		{
			"CheckDailyBonus\t" + DateTime.Today.AddDays(daysAgo.Value),
			"CheckDailyBonusDays\t" + days,
			"IsDailyBonusClaimed\t" + claimed,
		};
		using (new Play("Menu", prefs))
		{
			Assert.Equal(available, StaticVariables.isDailyBonusAvaliable);
			Assert.Equal(daysAfter, PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount));
			// Every row leaves today's date stored; yesterday's 3 claimed days become 4, while a
			// longer gap restarts at 1.
			Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString(StaticVariables._dailyBonusDate)));
		}
	}
}
