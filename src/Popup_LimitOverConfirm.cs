/*
 * Fills and opens the limit-over confirmation popup for one character. It shows the limit-over
 * cost with thousands grouping and the character's first idle frame from that character's UI
 * atlas.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Popup_LimitOverConfirm : PopupController
{
  private SpriteRenderer girlImage = (SpriteRenderer) null;
  public Popup_LimitOverConfirm()
    : base()
  {
  }
  public void OpenLimitOverConfirm(GirlSetting.RealGirlData realGirlData)
  {
    FindUILabel("Alpha/Contents/LimitOverCost").text = string.Format("{0:#,0}", realGirlData.limitOverCost);
    UISprite uISprite = Find("Alpha/Contents/Image").GetComponent<UISprite>();
    // The atlas prefab and sprite names are built from imageFileName. For example, "x" loads
    // "UIGirlTexture_x_Prefab" and shows sprite "x_wait0000".
    GameObject gameObject = Asset.Load("UIGirlTexture_" + realGirlData.imageFileName + "_Prefab", typeof(GameObject)) as GameObject;
    uISprite.atlas = gameObject.GetComponent<UIAtlas>();
    uISprite.spriteName = realGirlData.imageFileName + "_wait0000";
    uISprite.MakePixelPerfect();
    Hide("Alpha/Contents/GirlBase/Shadow");
    OpenPopup();
    return;
  }
}
