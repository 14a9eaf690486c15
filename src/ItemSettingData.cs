using System.Collections.Generic;

/// <summary>
/// Item table in its plainest working form: beside the tambourine (1) and its box (2), each food id
/// (3 is the water a new player holds) up to the highest that the farm's shops name (256), so the
/// ids run without a gap, as the loops over 1..MaxItemCount read them. Each sells at the
/// tambourine's price and has one bonus.
/// </summary>
public partial class ItemSetting
{
	static ItemSetting()
	{
		for (int id = 3; id <= 256; id++) {
			ItemBaseData[id] = new ItemSettingBase { id = id, name = "Food_" + id, imageFileName = "item/thumbnail/food" + id, priceMagnification = 2.5f,
				getTambourineCount = 15, bonusData = new Dictionary<int, Prize.PrizeSettingBase> {
					{ 1, new Prize.PrizeSettingBase { type = "tambourine", amount = 3, sellCount = 20 } } } };
		}
	}
}
