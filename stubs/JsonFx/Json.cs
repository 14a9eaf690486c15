// Small replacement for JsonFx (a stand-in): Layout_BuyDia.cs and Layout_CampaignDetail.cs only
// alias JsonObject and JsonArray and use neither, so they are the plain collections JSON maps to.
using System.Collections.Generic;

namespace JsonFx.Json.Json
{
	public class JsonObject : Dictionary<string, object>
	{
	}

	public class JsonArray : List<object>
	{
	}
}
