// Stand-in for the swipe-menu kit: the carousels' state, without their drawing.
using UnityEngine;

public class SwipeControlMenu : MonoBehaviour
{
	public int currentValue;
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
