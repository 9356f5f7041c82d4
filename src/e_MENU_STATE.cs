/*
 * Menu screen identifiers; MainMenu and buffer share None's value 0, so Menu is 1.
 */
using UnityEngine;

public enum e_MENU_STATE
    {
      None ,
      MainMenu = None,
      buffer = None,
      Menu ,
      Settings ,
      Store ,
      Credits ,
      LevelSelect ,
      Character_Costume   ,
      DailyBonus   ,
      Rate   ,  
      Exit ,
      LevelBuy,
}
