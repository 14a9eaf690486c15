using System.Collections.Generic;

/// <summary>
/// Domestic property table in its plainest working form: one station per area, each with one
/// property. Ids follow the "Station_Name" form that Layout_PropertyArea and UserData use; the
/// Nkukyu massage shop is the property a new player starts with. A level earns 28800 gold a day,
/// 100 a train pass.
/// </summary>
public partial class PropertySetting
{
	static PropertySetting()
	{
		areaList = new string[] { "Hokkaido", "Kantou", "Chubu", "Kinki", "Chugoku", "Shikoku", "Kyusyu" };
		string[,] stations = {
			{ "Hokkaido", "Ohma", "Maguroburger_1", "おおま" },
			{ "Kantou", "Akihabara", "Maidcafe", "あきはばら" },
			{ "Chubu", "Nanohana", "Softcream", "なのはな" },
			{ "Kinki", "Kinosaki", "Crab", "きのさき" },
			{ "Chugoku", "Yonago", "French", "よなご" },
			{ "Shikoku", "Kotohira", "Udon_1", "ことひら" },
			{ "Kyusyu", "Nkukyu", "Massage", "んくきゅう" },
		};
		rubyList = new Dictionary<string, string>();
		kaishimeBonus = new Dictionary<string, Prize.PrizeSettingBase>();
		for (int i = 0; i < stations.GetLength(0); i++) {
			string station = stations[i, 1];
			rubyList[station] = stations[i, 3];
			kaishimeBonus[station] = new Prize.PrizeSettingBase { type = "farmSaleUp", value = "1" };
			girlBaseData[stations[i, 0]] = new Dictionary<string, PropertySettingBase[]> {
				{ station, new PropertySettingBase[] { new PropertySettingBase {
					id = station + "_" + stations[i, 2], propertyName = station + " " + stations[i, 2], itemId = 1, itemCountAtOneDay = 1,
					goldAtOneDayMagnification = new long[] { 28800, 57600, 86400 }, price = new int[] { 10, 20, 30 },
					bonusType = "farmSaleUp", bonusValue = new float[] { 1f, 2f, 3f } } } }
			};
		}
	}
}
