/*
 * Draws a speech bubble showing a purchase count as digit sprites, or a sold-out bubble instead.
 * The static Initialize fills a shared name-to-sprite cache from one sprite sheet and loads a
 * separate sold-out image. It must run before any bubble is shown, since SpeakBuyCount reads
 * digits and frames from that cache. Each instance's Reset caches its child transforms and
 * renderers and hides the object. SpeakBuyCount and FukidashiSoldOut then restyle and show it, and
 * FukidashiOff hides it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L3;

public class WalkCatFukidashiController : MonoBehaviour{
	private static Sprite soldOutImage;
	public static void Initialize(){
		Sprite[] sprites = Resources.LoadAll<Sprite>("Scenes/FarmScene/Image/Common/FarmCommonSprite");
		// Array.Find returns null when no sprite has the name, so a missing sprite is stored as
		// null instead of failing here.
		spriteCache["CatFukidashi_1"] = Array.Find(sprites, sprite => sprite.name.Equals("CatFukidashi_1"));
		spriteCache["CatFukidashi_2"] = Array.Find(sprites, sprite => sprite.name.Equals("CatFukidashi_2"));
		spriteCache["CatFukidashi_3"] = Array.Find(sprites, sprite => sprite.name.Equals("CatFukidashi_3"));
		spriteCache["CatSerifu_Number_0"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_0"));
		spriteCache["CatSerifu_Number_1"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_1"));
		spriteCache["CatSerifu_Number_2"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_2"));
		spriteCache["CatSerifu_Number_3"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_3"));
		spriteCache["CatSerifu_Number_4"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_4"));
		spriteCache["CatSerifu_Number_5"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_5"));
		spriteCache["CatSerifu_Number_6"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_6"));
		spriteCache["CatSerifu_Number_7"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_7"));
		spriteCache["CatSerifu_Number_8"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_8"));
		spriteCache["CatSerifu_Number_9"] = Array.Find(sprites, sprite => sprite.name.Equals("CatSerifu_Number_9"));
		// The sold-out sprite is loaded by path from its own resource rather than taken from the
		// sheet above.
		soldOutImage = Resources.Load("Scenes/FarmScene/Image_MT/fukidashiSoldOut", typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// Static, so every bubble shares the sprites Initialize stores. Digits are looked up by the
	/// prefix plus a value from 0 to 9.
	/// </summary>
	private static Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();
	private GameObject GO;
	private Transform TF;
	private SpriteRenderer FukidashiBaseSprite;
	private SpriteRenderer BaseSprite;
	private SpriteRenderer Number_1Sprite;
	private SpriteRenderer Number_10Sprite;
	private SpriteRenderer Number_100Sprite;
	private SpriteRenderer Number_1000Sprite;
	private SpriteRenderer Number_10000Sprite;
	private SpriteRenderer Number_100000Sprite;
	private Transform BaseTF;
	private Transform SerifuTF;
	private Transform NumberTF;
	private GameObject CommaGO;
	private GameObject Number_10GO;
	private GameObject Number_100GO;
	private GameObject Number_1000GO;
	private GameObject Number_10000GO;
	private GameObject Number_100000GO;
	/// <summary>
	/// Must run before SpeakBuyCount or FukidashiSoldOut, because both use the references gathered
	/// here. It leaves the bubble hidden.
	/// </summary>
	public void Reset(){
		GO = gameObject;
		TF = transform;
		BaseTF = TF.Find("Base");
		SerifuTF = TF.Find("Base/Serifu1");
		NumberTF = TF.Find("Base/Number");
		BaseSprite = TF.Find("Base").GetComponent<SpriteRenderer>();
		Number_1Sprite = NumberTF.Find("Number_1").GetComponent<SpriteRenderer>();
		Number_10Sprite = NumberTF.Find("Number_10").GetComponent<SpriteRenderer>();
		Number_100Sprite = NumberTF.Find("Number_100").GetComponent<SpriteRenderer>();
		Number_1000Sprite = NumberTF.Find("Number_1000").GetComponent<SpriteRenderer>();
		Number_10000Sprite = NumberTF.Find("Number_10000").GetComponent<SpriteRenderer>();
		Number_100000Sprite = NumberTF.Find("Number_100000").GetComponent<SpriteRenderer>();
		CommaGO = NumberTF.Find("Number_Comma").gameObject;
		Number_10GO = Number_10Sprite.gameObject;
		Number_100GO = Number_100Sprite.gameObject;
		Number_1000GO = Number_1000Sprite.gameObject;
		Number_10000GO = Number_10000Sprite.gameObject;
		Number_100000GO = Number_100000Sprite.gameObject;
		GO.SetActive(false);
	}

	public void SpeakBuyCount(int buyCount, float positionZ){
		// Depth moves 30 units per unit of positionZ from -3000, so positionZ 2 gives a z of
		// -2940.
		BaseTF.localPosition = new Vector3(0f, 48f, -3000f + positionZ * 30f);
		// The frame sprite depends on the count's size: 0 to 99 uses frame 1, 100 to 9999 uses
		// frame 2, and 10000 or more uses frame 3.
		if(buyCount < 100){
			BaseSprite.sprite = spriteCache["CatFukidashi_1"];
		}else if(buyCount < 10000){
			BaseSprite.sprite = spriteCache["CatFukidashi_2"];
		}else{
			BaseSprite.sprite = spriteCache["CatFukidashi_3"];
		}
		// Each branch handles one digit count. It fills only the digit renderers it needs, shows
		// them, hides the higher places, and shifts the text and number groups to fit the width.
		// Counts above 999999 match no branch, so the digits and positions from the previous call
		// stay.
		if(buyCount <= 9){
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + buyCount];
			SerifuTF.localPosition = new Vector3(0.61f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0.55f, 0f, -0.1f);
			CommaGO.SetActive(false);
			Number_10GO.SetActive(false);
			Number_100GO.SetActive(false);
			Number_1000GO.SetActive(false);
			Number_10000GO.SetActive(false);
			Number_100000GO.SetActive(false);
		}else if(buyCount <= 99){
			// The ones digit is the remainder and the tens digit the quotient, so 47 gives 7 and
			// 4.
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount % 10)];
			Number_10Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10)];
			SerifuTF.localPosition = new Vector3(0.66f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0.5f, 0f, -0.1f);
			CommaGO.SetActive(false);
			Number_10GO.SetActive(true);
			Number_100GO.SetActive(false);
			Number_1000GO.SetActive(false);
			Number_10000GO.SetActive(false);
			Number_100000GO.SetActive(false);
		}else if(buyCount <= 999){
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount % 10)];
			// Middle digits divide, then take the remainder: for 352, 352 / 10 % 10 is 5 and 352 /
			// 100 is 3.
			Number_10Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10 % 10)];
			Number_100Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 100)];
			SerifuTF.localPosition = new Vector3(0.85f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0.32f, 0f, -0.1f);
			CommaGO.SetActive(false);
			Number_10GO.SetActive(true);
			Number_100GO.SetActive(true);
			Number_1000GO.SetActive(false);
			Number_10000GO.SetActive(false);
			Number_100000GO.SetActive(false);
		}else if(buyCount <= 9999){
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount % 10)];
			Number_10Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10 % 10)];
			Number_100Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 100 % 10)];
			Number_1000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 1000)];
			SerifuTF.localPosition = new Vector3(0.92f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0.23f, 0f, -0.1f);
			// The comma object is shown only for counts of 1000 or more.
			CommaGO.SetActive(true);
			Number_10GO.SetActive(true);
			Number_100GO.SetActive(true);
			Number_1000GO.SetActive(true);
			Number_10000GO.SetActive(false);
			Number_100000GO.SetActive(false);
		}else if(buyCount <= 99999){
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount % 10)];
			Number_10Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10 % 10)];
			Number_100Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 100 % 10)];
			Number_1000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 1000 % 10)];
			Number_10000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10000)];
			SerifuTF.localPosition = new Vector3(1.1f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0.08f, 0f, -0.1f);
			CommaGO.SetActive(true);
			Number_10GO.SetActive(true);
			Number_100GO.SetActive(true);
			Number_1000GO.SetActive(true);
			Number_10000GO.SetActive(true);
			Number_100000GO.SetActive(false);
		}else if(buyCount <= 999999){
			Number_1Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount % 10)];
			Number_10Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10 % 10)];
			Number_100Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 100 % 10)];
			Number_1000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 1000 % 10)];
			Number_10000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 10000 % 10)];
			// The top digit needs no remainder because this branch limits it to 0 to 9; for
			// example, 123456 / 100000 is 1.
			Number_100000Sprite.sprite = spriteCache["CatSerifu_Number_" + (buyCount / 100000)];
			SerifuTF.localPosition = new Vector3(1.16f, 0.23f, -0.1f);
			NumberTF.localPosition = new Vector3(-0f, 0f, -0.1f);
			CommaGO.SetActive(true);
			Number_10GO.SetActive(true);
			Number_100GO.SetActive(true);
			Number_1000GO.SetActive(true);
			Number_10000GO.SetActive(true);
			Number_100000GO.SetActive(true);
		}
		// Cancels the farm sizer's scale on each axis and multiplies by 100. A sizer scale of 0.5
		// gives 200, so the bubble keeps a fixed apparent size.
		BaseTF.localScale = new Vector3(1f / Layout_Farm.sizerTF.localScale.x * 100, 1f / Layout_Farm.sizerTF.localScale.y * 100, 1f / Layout_Farm.sizerTF.localScale.z * 100);
		SerifuTF.gameObject.SetActive(true);
		NumberTF.gameObject.SetActive(true);
		GO.SetActive(true);
	}

	public void FukidashiOff(){
		GO.SetActive(false);
	}

	/// <summary>
	/// Hides Serifu and Number; SpeakBuyCount turns them back on.
	/// </summary>
	public void FukidashiSoldOut(){
		// The sold-out bubble uses a fixed offset and a depth of -1000 instead of the
		// positionZ-based depth. It keeps whatever scale the last SpeakBuyCount set.
		BaseTF.localPosition = new Vector3(20f, 140f, -1000f);
		BaseSprite.sprite = soldOutImage;
		SerifuTF.gameObject.SetActive(false);
		NumberTF.gameObject.SetActive(false);
		GO.SetActive(true);
	}
}
