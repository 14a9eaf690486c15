public partial class PropertySetting
{
	//	海外解禁属性
	public static int overseasPropertyGettableLevel;
	/// <summary>
	/// Private, unlike the neighbouring fields, so only code in this class can read or replace it.
	/// </summary>
	private static System.Collections.Generic.List<string> enableOverseasPropertyList;
	public static System.Collections.Generic.Dictionary<string, Prize.PrizeSettingBase> overseasPropertyKaishimeBonus;
	/// <summary>
	/// A lookup needs two string keys before it reaches an array of settings.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, PropertySetting.PropertySettingBase[]>> overseasPropertySetting;

	public static string[] areaList;
	public static System.Collections.Generic.Dictionary<string, string> rubyList;
	public static System.Collections.Generic.Dictionary<string, Prize.PrizeSettingBase> kaishimeBonus;
	/// <summary>
	/// Static, so one stored delegate is shared across the class until replaced.
	/// </summary>
	private static System.Action cachedAction;

	/// <summary>
	/// Unlike its neighbours, this delegate takes one object argument.
	/// </summary>
	private static System.Action<object> cachedParamAction;

	private static System.Action cachedCallback;
}
