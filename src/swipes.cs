/*
 * Swipe directions, with None listed last, so its underlying value is four.
 */
using UnityEngine;

public enum swipes
{
    left, right, up, down, None
}
