/*
 * Shows a popup announcing a newly opened overseas area. OpenPopup creates the prefab instance and
 * sets its name sprite, then starts the entry animation and wires the buttons. The instance, its
 * transform and its component sit in static fields, so only the latest popup is reachable, and
 * ClosePopup acts on that one. Entry runs the gray overlay fade, then a fade with an overshooting
 * scale, then the cat sequence. Closing runs a scale bump, then a shrink and fade whose completion
 * destroys the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class Popup_NewOverseasArea : L3_MonoBehaviour
{

	/// <summary>
	/// Shared by the static and instance methods and overwritten by each OpenPopup call; the hide
	/// fade sets it to null when it completes.
	/// </summary>
	private static GameObject GO;   // プレハブのインスタンス
	private static Transform TF;

	// ポップアップ本体
	private static Popup_NewOverseasArea self;
	// 透明度コントローラ
	private UIWidget alphaController;

	public static void OpenPopup(string areaName)
	{
		GO = Object.Instantiate(L2.Asset.Load("Popup_NewOverseasArea", typeof(GameObject)) as GameObject) as GameObject;

		TF = GO.transform;
		// The parent setter keeps world scale, so the local scale is reset to 1 after reparenting.
		TF.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		TF.localScale = new Vector3(1f, 1f, 1f);
		self = GO.GetComponent<Popup_NewOverseasArea>();
		GameObject spriteManager = L2.Asset.Load("AdventureEndTextureSpriteManager", typeof(GameObject)) as GameObject;
		SpriteManager areaSprite = spriteManager.GetComponent<SpriteManager>();
		// The same areaName is used as the sprite key here and as the id matched in SetImage.
		self.Find("Alpha/Contents/Name").GetComponent<SpriteRenderer>().sprite = areaSprite.GetSprite(areaName);
		GO.SetActive(true);
		self.ViewAnimation();
		self.SetImage(areaName);

	}

	public static void ClosePopup()
	{
		// HideAnimation2 reads alphaController, which only ViewAnimation assigns, so this needs an
		// OpenPopup call first.
		self.HideAnimation();
	}

	private void SetImage(string areaName)
	{
		// アトラスを先に取得しておく
		UIAtlas atlas = ((GameObject)Resources.Load("Common/Image/CommonUI/CommonNguiPrefab", typeof(GameObject))).GetComponent<UIAtlas>();

		TF.Find("Alpha/Middle/Texture").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Common/Image/CommonTexture/PopUpBase_Middle", typeof(Texture2D));
		TF.Find("Alpha/Middle/PopUp_Peke").GetComponent<UISprite>().atlas = atlas;
		TF.Find("Alpha/Cat/CatFace").GetComponent<UISprite>().atlas = atlas;
		TF.Find("Alpha/Cat/LeftHand").GetComponent<UISprite>().atlas = atlas;
		TF.Find("Alpha/Cat/RightHand").GetComponent<UISprite>().atlas = atlas;

		ClickEvent.SetOnClickEvent(this.Find("Alpha/Middle/PopUp_Peke"), delegate()
		{
			ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);

		// Both stay empty when no setting's id equals areaName.
		string countryName = string.Empty;
		string stationName = string.Empty;

		//国名、駅名を取得
		foreach (KeyValuePair<string, Dictionary<string, PropertySetting.PropertySettingBase[]>> country in PropertySetting.overseasPropertySetting)
		{
			foreach (KeyValuePair<string, PropertySetting.PropertySettingBase[]> station in country.Value)
			{
				foreach (PropertySetting.PropertySettingBase area in station.Value)
				{
					// Every match overwrites the results, so within one country the last matching
					// station wins. The station's array is also stored as the property list here,
					// before any click.
					if (areaName == area.id)
					{
						countryName = country.Key;
						stationName = station.Key;
						Layout_OverseasPropertyList.propertyList = station.Value;
					}
				}
			}

			// This check runs only after a whole country has been scanned, so the search stops at
			// the first country that has a match.
			if (countryName != string.Empty)
			{
				break;
			}
		}

		ClickEvent.SetOnClickEvent(Find("Alpha/Contents/Popup_NewArea_Button"), delegate()
		{
			Layout_OverseasPropertyArea.viewAreaName = countryName;
			// Reverse lookup that takes the key of the first entry whose value equals the found
			// country name.
			Layout_OverseasPropertyArea.viewAreaNumber = Layout_OverseasPropertyTop.countryName.First(x => x.Value == countryName).Key;
			Layout_OverseasPropertyList.stationName = stationName;
			Control.ChangeScene("RaidBossScene", "Layout_OverseasPropertyList", false, null);

			ClosePopup();
		}, UIButtonMessage.Trigger.OnClick);
	}

	//オブジェクトの検索
	private GameObject Find(string target)
	{
		// All lookups are relative to the static TF; a missing path makes this throw, because
		// Transform.Find returns null.
		return TF.Find(target).gameObject;
	}
	private Transform FindTransform(string target)
	{
		return TF.Find(target);
	}
	private UISprite FindUISprite(string target)
	{
		return TF.Find(target).GetComponent<UISprite>();
	}

	//ゲームオブジェクトを表示
	private void Show(string target)
	{
		TF.Find(target).gameObject.SetActive(true);
	}
	//ゲームオブジェクトを非表示
	private void Hide(string target)
	{
		TF.Find(target).gameObject.SetActive(false);
	}

	// 表示アニメーション処理
	private void ViewAnimation()
	{
		// Caches the root widget so the entry and hide fades can drive it.
		alphaController = Find("Alpha").GetComponent<UIWidget>();
		SpriteRenderer areaName = Find("Alpha/Contents/Name").GetComponent<SpriteRenderer>();
		// Everything starts invisible and the cat hidden, so nothing shows before the fades begin.
		areaName.color = new Color(1f, 1f, 1f, 0f);
		Hide("Alpha/Cat");
		alphaController.alpha = 0f;
		FindUISprite("AlphaGray").alpha = 0f;

		// 灰色被り描画アニメーション
		AddAnimationTask("ViewAnimation", 0.1f, 0, 0, 0f, 0.5f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			FindUISprite("AlphaGray").alpha = r;
		}, () =>
		{
			ViewAnimationStep2();
		});
	}

	private void ViewAnimationStep2()
	{
		SpriteRenderer areaName = Find("Alpha/Contents/Name").GetComponent<SpriteRenderer>();
		//透明処理
		AddAnimationTask("ViewAnimation", 0.1f, 0, 0, 0f, 1f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			alphaController.alpha = r;
			areaName.color = new Color(1f, 1f, 1f, r);
		}, () =>
		{
		});

		// サイズ変更
		AddAnimationTask("ViewAnimation2", 0.2f, 0, 0, 0.9f, 1.05f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			// The scale goes from 0.9 to 1.05, then the next task brings it from 1.05 back to 1,
			// which gives an overshoot. That second task's completion starts the cat.
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, () =>
		{
		});
		AddAnimationTask("ViewAnimation2", 0.1f, 0, 0, 1.05f, 1f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, () =>
		{
			catsIn();
		});
	}

	// 猫を入場させる
	private void catsIn()
	{
		// Resets the pose so every run starts the same: the face 84 units down, and the left hand
		// at -9 with depth 6.
		FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace1";
		FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand1";

		FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0f, -84f, 0f);
		FindUISprite("Alpha/Cat/LeftHand").depth = 6;
		FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, -9f, 0f);

		Show("Alpha/Cat");
		Hide("Alpha/Cat/RightHand");

		// The first task receives this delegate when it is called, so reassigning action later
		// leaves it unchanged. When the lift finishes, the left hand's depth rises to 15.
		System.Action action = delegate()
		{
			FindUISprite("Alpha/Cat/LeftHand").depth = 15;
		};

		// 左手を上に上げて戻す挙動
		AddAnimationTask("cat1", 0.2f, 0.2f, 0f, -9f, 9f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, r, 0f);
		}, action);
		action = delegate()
		{
		};
		AddAnimationTask("cat1", 0.1f, 0f, 0f, 9f, 0f, L2.Animator.Animation.Linear, null, delegate()
		{
		}, (float r) =>
		{
			FindTransform("Alpha/Cat/LeftHand").localPosition = new Vector3(0f, r, 0f);
		}, action);

		// 猫の顔出現
		AddAnimationTask("cat1", 0.3f, 0.2f, 0f, -84f, 0f, L2.Animator.Animation.QuadraticOut, null, null, (float r) =>
		{
			FindTransform("Alpha/Cat/CatFace").localPosition = new Vector3(0f, r, 0f);
		}, null);

		// 右手を出す
		AddAnimationTask("cat1", 0.5f, 0f, 0f, 0f, 0f, L2.Animator.Animation.Empty, null, null, (float r) =>
		{
		}, delegate()
		{
			// Tasks with Empty easing and a 0-to-0 range act only as timed steps, and their
			// completions swap or show sprites.
			Show("Alpha/Cat/RightHand");
		});

		AddAnimationTask("cat1", 0.05f, 0, 0, 0f, 0, L2.Animator.Animation.Empty, null, null, (float r) =>
		{
		}, delegate()
		{
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand2";
		});

		// ピース出しながら首かしげる
		AddAnimationTask("cat1", 0.05f, 0, 0, 0f, 0, L2.Animator.Animation.Empty, null, null, (float r) =>
		{
		}, delegate()
		{
			FindUISprite("Alpha/Cat/RightHand").spriteName = "PopUp_RightHand3";
			FindUISprite("Alpha/Cat/CatFace").spriteName = "PopUp_CatFace2";
		});


	}

	// 隠しアニメーション処理
	protected void HideAnimation()
	{
		// サイズ変更
		AddAnimationTask("HideAnimation", 0.1f, 0, 0, 1f, 1.05f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			// The popup scales from 1 up to 1.05, then HideAnimation2 shrinks it from 1 to 0.9
			// while fading.
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, () =>
		{
			HideAnimation2();
		});
	}

	protected void HideAnimation2()
	{
		SpriteRenderer areaName = Find("Alpha/Contents/Name").GetComponent<SpriteRenderer>();
		AddAnimationTask("HideAnimation", 0.2f, 0, 0, 1f, 0.9f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			FindTransform("Alpha").localScale = new Vector3(r, r, r);
		}, () =>
		{
		});

		//		透明処理
		AddAnimationTask("HideAnimation2", 0.2f, 0, 0, 1f, 0f, L2.Animator.Animation.Linear, null, null, (float r) =>
		{
			alphaController.alpha = r;
			areaName.color = new Color(1f, 1f, 1f, r);
			// With r falling from 1 to 0, r/2 takes the overlay from 0.5 to 0, the same level
			// ViewAnimation left it at.
			FindUISprite("AlphaGray").alpha = r / 2;
		}, () =>
		{
			// Only GO is cleared here; self and TF keep pointing at the destroyed instance until
			// the next OpenPopup.
			Destroy(Popup_NewOverseasArea.GO);
			Popup_NewOverseasArea.GO = null;
		});
	}
}
