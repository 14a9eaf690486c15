/*
 * Shows a modal promotion popup whose button goes to the shop's diamond layout and whose close
 * button just destroys it. Start wires the buttons and begins a two-step show animation that
 * Update advances each frame by feeding Time.time to a private Animator.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class Popup_CampaignPromotionController : MonoBehaviour
{
    UIWidget alphaController;
    UISprite AlphaGray;

    Animator animator = new Animator();

    public static void SetWindow()
    {
		// 定額メンバーが登録されていたら表示しない
		if (WeeklyPass.weeklyPassRestDayCount != 0 && WeeklyPass.monthlyPassRestDayCount != 0)
		{
			return;
		}

        GameObject obj = Instantiate(Resources.Load("Common/Image/Campaign/Popup_CampaignPromotion")) as GameObject;

        Transform t = obj.transform;

        // Parenting under the layout root and then resetting scale and position places the popup
        // at the root's origin at unit scale.
        t.parent = L2_LayoutRoot.lyaoutRootObject.transform;
        t.localScale = new Vector3(1f, 1f, 1f);
        t.localPosition = new Vector3(0f, 0f, 0f);

        obj.SetActive(true);

    }

    void Start()
    {
        ClickEvent.SetOnClickEvent(transform.Find("Alpha/Contents/PopupButton"), () =>
        {
            Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1f);
            Control.ChangeScene("ShopScene", "Layout_BuyDia", false);
            Destroy(gameObject);
        });

        ClickEvent.SetOnClickEvent(transform.Find("Alpha/Contents/PopupPeke"), () =>
        {
            Sound.PlaySEAutoChannel((Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip), 1f);
            Destroy(gameObject);
        });

        /* ビュー表示 */
        ViewAnimation();
    }

    //フレームごとの処理
    void Update()
    {
        //アニメーター系を動かす
        animator.Update(Time.time);
    }

    #region 画面表示エフェクト

    /// <summary>
    /// 表示時のアニメーション
    /// ウィンドウが白からじわっと表示される
    /// </summary>
    void ViewAnimation()
    {
        alphaController = transform.Find("Alpha").GetComponent<UIWidget>();
        // Both alphas are zeroed before any animation runs, so the popup starts invisible instead
        // of showing fully for a frame.
        alphaController.alpha = 0f;
        AlphaGray = transform.Find("AlphaGray").GetComponent<UISprite>();
        AlphaGray.alpha = 0f;
        animator.Add("ViewAnimation", 0.1f, 0, 0f, 0.5f, Animator.Animation.Linear, null, null, (float r) =>
        {
            AlphaGray.alpha = r;

        }, () =>
        {
            // The content fade and scaling are started only from this completion callback, so they
            // follow the backdrop fade.
            ViewAnimationStep2();
        });

    }
    void ViewAnimationStep2()
    {
        animator.Add("ViewAnimation", 0.1f, 0, 0f, 1f, Animator.Animation.Linear, null, null, (float r) =>
        {
            alphaController.alpha = r;

        }, () =>
        {

        });

        //動くやつ
        animator.Add("ViewAnimation2", 0.2f, 0, 0.9f, 1.05f, Animator.Animation.Linear, null, null, (float r) =>
        {
            alphaController.transform.localScale = new Vector3(r, r, r);
        }, () =>
        {
        });
        // Together with the task above, this passes 0.9 to 1.05 and then 1.05 to 1 as scale
        // values, so the content settles at normal size after a slight overshoot.
        animator.Add("ViewAnimation2", 0.1f, 0, 1.05f, 1f, Animator.Animation.Linear, null, null, (float r) =>
        {
            alphaController.transform.localScale = new Vector3(r, r, r);
        }, () =>
        {
        });
    }


    #endregion
}
