/*
 * Declares a customization wheel item that adds nothing to SkinItem.
 */
using UnityEngine;

public class CustomizationWheelItem : SkinItem
{
}
