/*
 * A smaller variant of BannerController that reuses its BannerSetting type with three entries.
 * OnEnable picks one at random, OnClick runs its action, and ForceBanner lets other code replace
 * the random choice with a fixed index.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class MiniBannrtController : MonoBehaviour
{
    public static BannerController.BannerSetting[] bannerSetting = new BannerController.BannerSetting[]
    {
        new BannerController.BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Ex/ExBannerMini",
            clickAction = () =>
            {
                Control.ChangeScene("PowerUpScene", "Layout_AddExCharacter", false);
            }
        },
		new BannerController.BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Pay/PayBannerMini",
            clickAction = () =>
            {
                Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
            }
        },
		new BannerController.BannerSetting
        {
			imageURL = "Common/Image/Campaign/Banner/Gacha/GachaBannerMini",
            clickAction = () =>
            {
                Control.ChangeScene("GachaScene", "Layout_GachaLineup", false);
            }
        }


    };

    BannerController.BannerSetting viewingBannerSetting;

    public void OnEnable()
    {
        // The int upper bound is exclusive, so only indices 0 to 2 are possible.
        viewingBannerSetting = bannerSetting[UnityEngine.Random.Range(0, bannerSetting.Length)];

		if (L2.Globals.platformMode == L2.PlatformMode.iOS && !string.IsNullOrEmpty (viewingBannerSetting.imageURL_iOS)) {
			GetComponent<UITexture> ().mainTexture = Resources.Load (viewingBannerSetting.imageURL_iOS) as Texture2D;
		} else {
			// No entry here sets the iOS fields, so imageURL is loaded on every platform, and a
			// failed load leaves the texture null.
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
			viewingBannerSetting.clickAction();
        }
    }

    /// <summary>
    /// number must be 0 to 2, or the array access throws IndexOutOfRangeException. The forced entry
    /// holds, and OnClick follows it, until the next OnEnable picks a random entry again.
    /// </summary>
    public void ForceBanner(int number)
    {
        viewingBannerSetting = bannerSetting[number];

		if (L2.Globals.platformMode == L2.PlatformMode.iOS && !string.IsNullOrEmpty (viewingBannerSetting.imageURL_iOS)) {
			GetComponent<UITexture> ().mainTexture = Resources.Load (viewingBannerSetting.imageURL_iOS) as Texture2D;
		} else {
			GetComponent<UITexture> ().mainTexture = Resources.Load (viewingBannerSetting.imageURL) as Texture2D;
		}
    }

}
