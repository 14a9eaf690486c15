/*
 * Drives a lineup screen and the purchase flow started from it. Initialize binds the header
 * buttons and the confirm button of a separate confirmation popup. Each activation toggles a
 * header image, then waits for a resume hook and a server login before starting SetImage, which
 * fills backgrounds, detail textures and character prefabs over several seconds and then marks
 * itself done. One button opens the popup through GachaPopup, and the popup's button runs
 * GetGacha, which checks the stone balance, calls the server and switches scene when the call
 * completes. The static antiDoubleClick flag links these two steps so that repeated taps on the
 * confirm button do not send repeated requests.
 */
using UnityEngine;
using System.Collections;

public class Layout_GachaLineup : L2_LayoutController {
	/// <summary>
	/// Static, so it is shared by every instance of this layout rather than held per object.
	/// GachaPopup clears it, GetGacha sets it before doing anything else, and the server-error
	/// retry clears it again so the retried call is not stopped by its own guard. A failed balance
	/// check leaves it set, and only reopening the popup clears it.
	/// </summary>
	static bool antiDoubleClick;

	/// <summary>
	/// Becomes true only after the last prefab in SetImage is placed. A run that does not reach the
	/// end leaves it false, so the next SetImage starts again from the first step.
	/// </summary>
	bool ImageSetted;

	/// <summary>
	/// Advanced by Loop with the current game time on each call.
	/// </summary>
	com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
	
	/// <summary>
	/// Marks the layout as the first layout and binds four click handlers, each of which plays the
	/// same tap sound before its action. The last binding reaches into the layout registered as
	/// "Popup_GachaConf", so that layout must already be available through GetLayout when this
	/// runs.
	/// </summary>
	public override void Initialize() {
		base.isFirstLayout = true;
		
		// The back button switches to PowerUpScene with Layout_AddCharacter as the layout to show.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonBack"), () => {
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			com.dornetro.unityLibraries.L2.Control.ChangeScene("PowerUpScene", "Layout_AddCharacter", false);
		}, UIButtonMessage.Trigger.OnClick);

		// Unlike the back button, this switches layout within the current scene instead of
		// changing scene.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonGoHisatsuHelp"), () => {
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			com.dornetro.unityLibraries.L2.Control.ChangeLayout("Layout_HisatsuHelp");
		}, UIButtonMessage.Trigger.OnClick);
		
		// Opens the purchase confirmation popup. The purchase itself only happens from the popup's
		// own button, bound below.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(Find("Scroll/Header/ButtonDia3200"), () => {
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			GachaPopup();
		}, UIButtonMessage.Trigger.OnClick);

		// The confirm button inside the popup. Its handler goes through GetGacha, whose double-tap
		// guard is re-armed each time GachaPopup opens the popup.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent(L2_LayoutController.GetLayout("Popup_GachaConf").Find("Alpha/Contents/PopupButton"), () => {
			com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip, 1f);
			GetGacha();
		}, UIButtonMessage.Trigger.OnClick);

	}

	/// <summary>
	/// Runs each time the layout becomes active. The header and bottom buttons are switched on
	/// first, and image loading is deferred until the resume hook and then the login have both
	/// called back.
	/// </summary>
	public override void OnActiveLayout() {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(true);

		// GachaImage2 is visible only while GetGacha6Count returns exactly zero; any other value,
		// including a negative one, hides it.
		if (UserData.GetGacha6Count() == 0) {
			Show("Scroll/Header/GachaImage2");
		}
		else {
			Hide("Scroll/Header/GachaImage2");
		}

		// Because the two callbacks are nested, SetImage starts only after GameOnResumeDo calls
		// back and ServerLogin then calls back. Every activation requests this again, and the
		// ImageSetted check inside SetImage keeps a finished load from repeating.
		GlobalAction.GameOnResumeDo(() => {
			GlobalAction.ServerLogin(() => {
				StartCoroutine(SetImage());
			});
		});

	}

	/// <summary>
	/// Forwards Time.time, the scaled game time in seconds, to the animator once per call.
	/// </summary>
	public override void Loop(){
		animator.Update(Time.time);
	}

	/// <summary>
	/// Coroutine that fills the lineup in a fixed order: six background sprites in one frame, then
	/// character prefabs with detail or status textures placed between them. Most prefabs are
	/// followed by a 0.2 s wait and each texture assignment follows a one-frame yield, which
	/// spreads instantiation over many frames. With 28 waits of 0.2 s, a full run takes at least
	/// 5.6 s of scaled time. Every Find and FindTransform path must exist in the layout's hierarchy
	/// for its assignment to land.
	/// </summary>
	IEnumerator SetImage () {
		// Skips a load that has already finished, so nothing is instantiated twice. The flag is
		// checked only here at the start, not between steps.
		if(ImageSetted) {
			yield break;
		}

		// Each background slot gets a sprite loaded under the same name as its node. The as cast
		// leaves the sprite null if the loaded asset is not a Sprite.
		SpriteRenderer LineupBackground_1 = Find("Scroll/Background/LineupBackground_1").GetComponent<SpriteRenderer>();
		LineupBackground_1.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_1", typeof(Sprite)) as Sprite;
		
		SpriteRenderer LineupBackground_2 = Find("Scroll/Background/LineupBackground_2").GetComponent<SpriteRenderer>();
		LineupBackground_2.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_2", typeof(Sprite)) as Sprite;
		
		SpriteRenderer LineupBackground_3 = Find("Scroll/Background/LineupBackground_3").GetComponent<SpriteRenderer>();
		LineupBackground_3.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_3", typeof(Sprite)) as Sprite;
		
		SpriteRenderer LineupBackground_4 = Find("Scroll/Background/LineupBackground_4").GetComponent<SpriteRenderer>();
		LineupBackground_4.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_4", typeof(Sprite)) as Sprite;
		
		SpriteRenderer LineupBackground_5 = Find("Scroll/Background/LineupBackground_5").GetComponent<SpriteRenderer>();
		LineupBackground_5.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_5", typeof(Sprite)) as Sprite;




		SpriteRenderer LineupBackground_6 = Find("Scroll/Background/LineupBackground_6").GetComponent<SpriteRenderer>();
		LineupBackground_6.sprite = com.dornetro.unityLibraries.L2.Asset.Load("LineupBackground_6", typeof(Sprite)) as Sprite;

		//HEADチャラ
		GameObject Header_Ver2Amaterasu = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Amaterasu_prefab", typeof(GameObject)) as GameObject) as GameObject;
		// Assigning transform.parent keeps the instance's world position and scale. The local
		// scale and position are therefore reset afterwards, so the instance sits at the anchor
		// node's origin at the anchor's scale. The same prefab is instantiated again below for a
		// second anchor.
		Header_Ver2Amaterasu.transform.parent = FindTransform("Scroll/Chara/Header_Ver2Amaterasu");
		Header_Ver2Amaterasu.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		Header_Ver2Amaterasu.transform.localPosition = new UnityEngine.Vector3(0f,0f,0f);

		// WaitForSeconds counts scaled time, so a time scale of zero holds the coroutine at this
		// point.
		yield return new WaitForSeconds(0.2f);
		
		GameObject Ver2Amaterasu = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Amaterasu_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Amaterasu.transform.parent = FindTransform("Scroll/Chara/Ver2Amaterasu");
		Ver2Amaterasu.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		Ver2Amaterasu.transform.localPosition = new UnityEngine.Vector3(0f,0f,0f);

		yield return null;
		
		// Detail textures go onto UITexture components, each set one frame after the preceding
		// prefab is placed.
		Find("Scroll/CharaDetail_10").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("CharaDetail_10", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);

		GameObject Ver2Raijin = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Raijin_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Raijin.transform.parent = FindTransform("Scroll/Chara/Ver2Raijin");
		Ver2Raijin.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		Ver2Raijin.transform.localPosition = new UnityEngine.Vector3(0f,0f,0f);

		yield return null;

		Find("Scroll/CharaDetail_4").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("CharaDetail_4", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//ルビ
		GameObject Ver2Ruby = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Ruby_prefab", typeof(GameObject)) as GameObject) as GameObject;
		// Several instances from here on, this one included, only get their local scale reset.
		// Their local position stays at whatever preserves the world position they were created
		// at, unlike the anchors where it is zeroed.
		Ver2Ruby.transform.parent = FindTransform("Scroll/Chara/Ver2Ruby");
		Ver2Ruby.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);

		yield return null;

		Find("Scroll/CharaDetail_1").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("CharaDetail_1", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);

		//ダイヤ
		GameObject Ver2Diamond = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Diamond_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Diamond.transform.parent = FindTransform("Scroll/Chara/Ver2Diamond");
		Ver2Diamond.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/CharaDetail_2").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("CharaDetail_2", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);

		//エメラ
		GameObject Ver2Emerald = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Emerald_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Emerald.transform.parent = FindTransform("Scroll/Chara/Ver2Emerald");
		Ver2Emerald.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		Ver2Emerald.transform.localPosition = new UnityEngine.Vector3(0f,0f,0f);

		yield return null;
		
		Find("Scroll/CharaDetail_3").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("CharaDetail_3", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//ウリエル
		GameObject Ver2Uriel = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Uriel_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Uriel.transform.parent = FindTransform("Scroll/Chara/Ver2Uriel");
		Ver2Uriel.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		// Status textures follow the same pattern as the detail textures: each is set one frame
		// after the preceding prefab group.
		Find("Scroll/Lineup_Status7").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status7", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//ミカエル
		GameObject Ver2Michael = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Michael_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Michael.transform.parent = FindTransform("Scroll/Chara/Ver2Michael");
		Ver2Michael.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);

		//ガブリエル
		GameObject Ver2Gabriel = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Gabriel_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Gabriel.transform.parent = FindTransform("Scroll/Chara/Ver2Gabriel");
		Ver2Gabriel.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//ラフ
		GameObject Ver2Raphael = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Raphael_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Raphael.transform.parent = FindTransform("Scroll/Chara/Ver2Raphael");
		Ver2Raphael.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status6").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status6", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//プリンセスオーロラ
		GameObject Ver2PrincessAurora = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2PrincessAurora_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2PrincessAurora.transform.parent = FindTransform("Scroll/Chara/Ver2PrincessAurora");
		Ver2PrincessAurora.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status8").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status8", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//ラプンツェル
		GameObject Ver2Rapunzel = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Rapunzel_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Rapunzel.transform.parent = FindTransform("Scroll/Chara/Ver2Rapunzel");
		Ver2Rapunzel.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//人魚姫
		GameObject Ver2Mermaid = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2Mermaid_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2Mermaid.transform.parent = FindTransform("Scroll/Chara/Ver2Mermaid");
		Ver2Mermaid.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status9").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status9", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject Ver2DarkAlice = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2DarkAlice_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2DarkAlice.transform.parent = FindTransform("Scroll/Chara/Ver2DarkAlice");
		Ver2DarkAlice.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject KaguraMomone = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("KaguraMomone_prefab", typeof(GameObject)) as GameObject) as GameObject;
		KaguraMomone.transform.parent = FindTransform("Scroll/Chara/KaguraMomone");
		KaguraMomone.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status10").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status10", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//スノウクイーン
		GameObject Ver2SnowQueen = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2SnowQueen_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2SnowQueen.transform.parent = FindTransform("Scroll/Chara/Ver2SnowQueen");
		Ver2SnowQueen.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status1").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status1", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//スノウホワイト
		GameObject Ver2DarkSnowWhite = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2DarkSnowWhite_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2DarkSnowWhite.transform.parent = FindTransform("Scroll/Chara/Ver2DarkSnowWhite");
		Ver2DarkSnowWhite.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//クイーンオブハーツ
		GameObject Ver2QueenOfHearts = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2QueenOfHearts_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2QueenOfHearts.transform.parent = FindTransform("Scroll/Chara/Ver2QueenOfHearts");
		Ver2QueenOfHearts.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//チェシャキャット
		GameObject Ver2CheshireCat = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2CheshireCat_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2CheshireCat.transform.parent = FindTransform("Scroll/Chara/Ver2CheshireCat");
		Ver2CheshireCat.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status2").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status2", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//赤ずきんちゃん
		GameObject Ver2LittleRedRidingHood = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Ver2LittleRedRidingHood_prefab", typeof(GameObject)) as GameObject) as GameObject;
		Ver2LittleRedRidingHood.transform.parent = FindTransform("Scroll/Chara/Ver2LittleRedRidingHood");
		Ver2LittleRedRidingHood.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);

		//ユリーナ
		GameObject KatsuragiYurina = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("KatsuragiYurina_prefab", typeof(GameObject)) as GameObject) as GameObject;
		KatsuragiYurina.transform.parent = FindTransform("Scroll/Chara/KatsuragiYurina");
		KatsuragiYurina.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//カマリン
		GameObject KamijoRin = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("KamijoRin_prefab", typeof(GameObject)) as GameObject) as GameObject;
		KamijoRin.transform.parent = FindTransform("Scroll/Chara/KamijoRin");
		KamijoRin.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status3").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status3", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//ミオミオ
		GameObject MomoseMio = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("MomoseMio_prefab", typeof(GameObject)) as GameObject) as GameObject;
		MomoseMio.transform.parent = FindTransform("Scroll/Chara/MomoseMio");
		MomoseMio.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//ユッキー
		GameObject FukamiYukie = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("FukamiYukie_prefab", typeof(GameObject)) as GameObject) as GameObject;
		FukamiYukie.transform.parent = FindTransform("Scroll/Chara/FukamiYukie");
		FukamiYukie.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status4").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status4", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//カナデ
		GameObject HayamiKanade = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("HayamiKanade_prefab", typeof(GameObject)) as GameObject) as GameObject;
		HayamiKanade.transform.parent = FindTransform("Scroll/Chara/HayamiKanade");
		HayamiKanade.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//サーヤ
		GameObject IizukaSaaya = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("IizukaSaaya_prefab", typeof(GameObject)) as GameObject) as GameObject;
		IizukaSaaya.transform.parent = FindTransform("Scroll/Chara/IizukaSaaya");
		IizukaSaaya.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject OzoraYrika = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("OzoraYrika_prefab", typeof(GameObject)) as GameObject) as GameObject;
		OzoraYrika.transform.parent = FindTransform("Scroll/Chara/OzoraYrika");
		OzoraYrika.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return null;
		
		Find("Scroll/Lineup_Status5").GetComponent<UITexture>().mainTexture = com.dornetro.unityLibraries.L2.Asset.Load("Lineup_Status5", typeof(Texture2D)) as Texture2D;
		
		yield return new WaitForSeconds(0.2f);
		
		//アカリ
		GameObject MiuraAkari = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("MiuraAkari_prefab", typeof(GameObject)) as GameObject) as GameObject;
		MiuraAkari.transform.parent = FindTransform("Scroll/Chara/MiuraAkari");
		MiuraAkari.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		yield return new WaitForSeconds(0.2f);
		
		//エミリー
		GameObject MinamidaEmiri = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("MinamidaEmiri_prefab", typeof(GameObject)) as GameObject) as GameObject;
		MinamidaEmiri.transform.parent = FindTransform("Scroll/Chara/MinamidaEmiri");
		MinamidaEmiri.transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
		
		// Set only after the final prefab is placed, so completion is recorded only when every
		// step above has run.
		ImageSetted = true;
	}
	

	/// <summary>
	/// Prepares and opens the confirmation popup. It first clears the shared double-tap flag so the
	/// next press of the popup's confirm button is accepted, then writes two labels.
	/// </summary>
	void GachaPopup() {
		antiDoubleClick = false;
		
		L2_LayoutController layout = L2_LayoutController.GetLayout("Popup_GachaConf");
		// The "#,0" format inserts group separators and drops decimals. For example, a count of
		// 12345 becomes "12,345" under a culture that groups with commas, and it is then placed
		// between a fixed prefix and suffix.
		layout.FindUILabel("Alpha/Contents/Price").text  = "現在:"+ string.Format("{0:#,0}", MelvaviaStone.currentStoneCount) + "ダイヤ";

		// Concatenating with string.Empty converts gachaPrice to its plain string form with no
		// grouping, unlike the stone count on the label above.
		layout.FindUILabel("Alpha/Contents/NowDia").text  = string.Empty + Layout_AddCharacter.gachaPrice + "ダイヤで購入";

		// The popup opens only after both labels are written, so it shows values read at this
		// opening.
		L2_LayoutController.GetLayout("Popup_GachaConf").GetComponent<PopupController>().OpenPopup();
	}

	/// <summary>
	/// Runs the purchase. The order matters: the guard is set first, then the balance is checked,
	/// and the retry action is registered before the connecting indicator appears and the server
	/// call starts.
	/// </summary>
	void GetGacha() {
		// A second tap while a request is pending, or after a failed balance check, returns here
		// without effect.
		if(antiDoubleClick) {
			return;
		}
		antiDoubleClick = true;
		
		// If there are not enough stones, the shortage popup is shown and the confirmation popup
		// is closed. No server call is made, and the flag stays set.
		if(!MelvaviaStone.IsBuyable(Layout_AddCharacter.gachaPrice)) {
			GlobalLayoutController.ViewDiaTarinaiPopup();
			L2_LayoutController.GetLayout("Popup_GachaConf").GetComponent<PopupController>().ClosePopup();
			return;
		}
		
		// The flag must be cleared before the recursive call. Otherwise the guard at the top would
		// return at once and the retry would do nothing.
		GlobalLayoutController.serverErrorRetryAction = () => {
			antiDoubleClick = false;
			GetGacha();
		};
		GlobalLayoutController.ViewConnecting();
		// When the call completes, the callback switches to the result scene first and then hides
		// the connecting indicator.
		Gacha.GachaRun(() => {
			com.dornetro.unityLibraries.L2.Control.ChangeScene("GachaScene", "Layout_GachaResult", false);
			GlobalLayoutController.HideConnecting();
		});
	}

}
