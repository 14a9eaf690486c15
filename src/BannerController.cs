/*
 * Shows one promotional banner, picked at random on each enable, and on click runs that banner's
 * scene change. OnEnable must run before OnClick, since it sets the viewingBannerSetting that both
 * use. The static table is shared by every instance.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class BannerController : MonoBehaviour
{
    public static BannerSetting[] bannerSetting = new BannerSetting[]
    {
        new BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Ex/ExBanner",
            clickAction = () =>
            {
                Control.ChangeScene("PowerUpScene", "Layout_AddExCharacter", false);
            }
        },
        new BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Pay/PayBanner",
            clickAction = () =>
            {
                Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
            }
        },
        new BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/StaminaBooster/StaminBoosterBanner",
            clickAction = () =>
            {
                Control.ChangeScene("ShopScene", "Layout_RaidBossShop", false);
            }
        },
        new BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Gacha/GachaBanner",
            clickAction = () =>
            {
                Control.ChangeScene("GachaScene", "Layout_GachaLineup", false);
            }
        }


    };

	/// <summary>
	/// Pairs a Resources path with a click action. The iOS fields default to null and are used only
	/// on iOS when set; otherwise the plain fields apply.
	/// </summary>
	public class BannerSetting
	{
		public string imageURL;
		public System.Action clickAction;
		public string imageURL_iOS = null;
		public System.Action clickAction_iOS = null;

	}

	BannerSetting viewingBannerSetting;

	public void OnEnable()
	{
		// Random.Range with int bounds excludes the upper one, so any of the four entries can be
		// picked, indices 0 to 3.
		viewingBannerSetting = bannerSetting[UnityEngine.Random.Range (0, bannerSetting.Length)];

		if (L2.Globals.platformMode == L2.PlatformMode.iOS && !string.IsNullOrEmpty (viewingBannerSetting.imageURL_iOS)) {
			GetComponent<UITexture> ().mainTexture = Resources.Load (viewingBannerSetting.imageURL_iOS) as Texture2D;
		} else {
			// None of the table's entries set imageURL_iOS, so they load imageURL on every
			// platform. A missing path or a non-texture asset makes the as-cast yield null, which
			// leaves the texture empty.
			GetComponent<UITexture> ().mainTexture = Resources.Load (viewingBannerSetting.imageURL) as Texture2D;
		}

	}

    public void OnClick()
    {
        if (L2.Globals.platformMode == L2.PlatformMode.iOS && viewingBannerSetting.clickAction_iOS != null)
        {
            viewingBannerSetting.clickAction_iOS();
        }
        else
        {
        	viewingBannerSetting.clickAction ();
        }
    }


}
