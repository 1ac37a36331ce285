/*
 * Declares a UI_Button_Base subclass that adds no members of its own.
 */
using UnityEngine;

public class FreeGem : UI_Button_Base
{
}
