/*
 * Declares class-wide static storage for item setting objects, held in an integer-keyed
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ItemSetting
{
    private static ItemSettingBase returnItemSettingBase = null;

    private static Dictionary<int, ItemSettingBase> ItemBaseData = new Dictionary<int, ItemSettingBase>();
}
