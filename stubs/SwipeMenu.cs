// Stand-in for the swipe-menu kit: the carousels' state, without their drawing; a typed `Swipe n` is the player's swipe.
using System;
using UnityEngine;

public class SwipeControlMenu : MonoBehaviour
{
	public int currentValue;
	public int mi_itemCount;

	// Moves the carousel by that many items (negative: back), never past the first or the last.
	public void Swipe(int items)
	{
		currentValue = Math.Clamp(currentValue + items, 0, mi_itemCount - 1);
	}
}

public class StoreSwipeControl : MonoBehaviour
{
	public void SlideStore(float position)
	{
	}
}

public class Example3DObjectCharacter : MonoBehaviour
{
	public static Example3DObjectCharacter mee = new Example3DObjectCharacter();

	public void SetOpacityBasedOnEnabledLevels()
	{
	}
}
