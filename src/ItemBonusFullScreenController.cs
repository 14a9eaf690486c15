/*
 * Builds a full-screen window that lists the bonuses queued in ItemBonusCat.bonusItem. SetWindow
 * instantiates the prefab under the layout root and calls SetStart; Awake, which runs first, marks
 * isViewing. SetStart runs the present check, plays a fanfare, clears the user's bonus-got list
 * and wires close handlers guarded by a one-second click delay that Update counts down. It then
 * removes duplicate bonuses, fills up to six item slots and arranges them by count. Each close
 * path clears isViewing and destroys the window.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class ItemBonusFullScreenController : MonoBehaviour
{
	private static bool	_isViewing;
	private static Transform TF;
	
	private Transform FlashTF;
	public SpriteManager spriteManager;
	/// <summary>
	/// Seconds left before the background clicks may close the window; Update lowers it every
	/// frame.
	/// </summary>
	private float antiClickWait;
	
	public static bool isViewing
	{
		get{ return _isViewing; }
	}
	
	public static void SetWindow()
	{
		GameObject prefab = Instantiate( Resources.Load("Scenes/FarmScene/ItemBonusCat/ItemBonusFullScreen_prefab" ) ) as GameObject;
		Transform tf = prefab.transform;
		tf.parent = L2_LayoutRoot.lyaoutRootObject.transform;
		tf.localScale	 = new Vector3( 1, 1, 1 );
		tf.localPosition = new Vector3( 0, 0, 0 );
		
		prefab.GetComponent<ItemBonusFullScreenController>().SetStart();
	}
	
	public void Awake()
	{
		TF = transform;
		FlashTF = TF.Find( "Flash" );
		// Stays true until one of the click handlers closes the window.
		_isViewing = true;
	}
	
	public void Update()
	{
		antiClickWait -= Time.deltaTime;
		// Spins in the opposite direction to the flash on the cat's bubble.
		FlashTF.Rotate( 0, 0, -30 * Time.deltaTime );
	}
	
	public void SetStart()
	{		
		L2_LayoutController.GetLayout( "Layout_Farm" ).GetComponent<Layout_Farm>().PresentCheck();
		
		Sound.PlaySEAutoChannel( Asset.Load( "SE_Fanfare", typeof(AudioClip) ) as AudioClip, 1 );
		
		UserData.ClearBonusGotItemList();
		
		// Clicks are ignored until Update has lowered this below zero, which takes roughly one
		// second after SetStart.
		antiClickWait = 1;
		
		// Alpha, Dummy1, Dummy2 and Dummy3 all close the window the same way, once the click delay
		// has passed.
		TF.Find( "Alpha" ).GetComponent<ClickTargetController>().onClickAction = delegate(){
			if( antiClickWait > 0 )
			{
				return;
			}
			_isViewing = false;
			Destroy( gameObject );
		};
		TF.Find( "Dummy1" ).GetComponent<ClickTargetController>().onClickAction = delegate(){
			if( antiClickWait > 0 )
			{
				return;
			}
			_isViewing = false;
			Destroy( gameObject );
		};
		
		TF.Find( "Dummy2" ).GetComponent<ClickTargetController>().onClickAction = delegate(){
			if( antiClickWait > 0 )
			{
				return;
			}
			_isViewing = false;
			Destroy( gameObject );
		};
		
		TF.Find( "Dummy3" ).GetComponent<ClickTargetController>().onClickAction = delegate(){
			if( antiClickWait > 0 )
			{
				return;
			}
			_isViewing = false;
			Destroy( gameObject );
		};
		
		// The main button does not check the click delay. It goes straight to the present box, or,
		// while the parade is initialised, stores that target and opens the parade popup.
		TF.Find( "Button" ).GetComponent<ClickTargetController>().onClickAction = delegate() {
			Sound.PlaySEAutoChannel( Asset.Load( "SE_ButtonTap", typeof(AudioClip) ) as AudioClip, 1 );
			
			if( ! L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/Parade" ).GetComponent<ParadeController>().inited )
			{
				Control.ChangeScene( "FarmUIScene", "Layout_PresentBox", false );
			}
			else
			{
				GlobalLayoutController.goNextScene = "FarmUIScene";
				GlobalLayoutController.goNextLayout = "Layout_PresentBox";
				L2_LayoutController.GetLayout( "Popup_Parade" ).GetComponent<PopupController>().OpenPopup();
			}
			_isViewing = false;
			Destroy( gameObject );
		};
		
		// Keeps the first occurrence of each itemId and bonusNumber pair, in order. For example,
		// (5,1), (5,1), (5,2) becomes (5,1), (5,2).
		List<ItemBonusCat.BonusData> list = new List<ItemBonusCat.BonusData>();
		foreach( ItemBonusCat.BonusData bonusData in ItemBonusCat.bonusItem )
		{
			bool isOver = false;
			foreach( ItemBonusCat.BonusData itemBonus in list )
			{
				if( itemBonus.itemId == bonusData.itemId && itemBonus.bonusNumber == bonusData.bonusNumber )
				{
					isOver = true;
				}
			}
			if( isOver )
			{
				continue;
			}
			else
			{
				list.Add( bonusData );
			}
		}
		
		int useItemNum = 0;
		foreach( ItemBonusCat.BonusData bonusData in list )
		{
			ItemSetting.ItemSettingBase itemSettingBase = ItemSetting.GetRealItemData( bonusData.itemId );
			int bonusNumber = bonusData.bonusNumber;

			// Bonus numbers missing from the item's settings are skipped and take no slot.
			if( ! itemSettingBase.bonusData.ContainsKey( bonusNumber ) )
			{
				continue;
			}
			
			// ここにきたら（ボーナスが見つかったら）しっかり受かるので
			// +1してその数により色々変更する
			useItemNum++;
			// The counter is raised before this check, so a seventh valid bonus exits with
			// useItemNum at 7. The visibility loop below then still shows slots 1 to 6, and the
			// layout takes the even branch.
			if( useItemNum > 6 )
			{
				break;
			}
			
			TF.Find( "Item" + useItemNum + "/ItemImage" ).GetComponent<SpriteRenderer>().sprite = FallItemController.spriteCache["Food_" + bonusData.itemId]; 
			
			// The type chooses the label, the suffix and the icon. The value goes through
			// int.Parse and is formatted with thousands separators, so "12000" becomes "12,000".
			// An unknown type sets only the item image.
			switch( itemSettingBase.bonusData[ bonusNumber ].type )
			{
				case "gold":
					TF.Find( "Item" + useItemNum + "/Label" ).GetComponent<UILabel>().text = "ゴールド";
					TF.Find( "Item" + useItemNum + "/Label2" ).GetComponent<UILabel>().text = string.Format( "{0:#,0}", int.Parse( itemSettingBase.bonusData[ bonusNumber ].value ) ) + "G";
					TF.Find( "Item" + useItemNum + "/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite( "BonusIcon_gold" ); 
					break;
				case "medal":
					TF.Find( "Item" + useItemNum + "/Label" ).GetComponent<UILabel>().text = "にゃんこメダル";
					TF.Find( "Item" + useItemNum + "/Label2" ).GetComponent<UILabel>().text = string.Format( "{0:#,0}", int.Parse( itemSettingBase.bonusData[ bonusNumber ].value ) ) + "枚";
					TF.Find( "Item" + useItemNum + "/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite( "BonusIcon_medal" ); 
					break;
				case "farmSaleUp":
					TF.Find( "Item" + useItemNum + "/Label" ).GetComponent<UILabel>().text = "牧場収入UP";
					TF.Find( "Item" + useItemNum + "/Label2" ).GetComponent<UILabel>().text = string.Format( "{0:#,0}", int.Parse( itemSettingBase.bonusData[ bonusNumber ].value ) ) + "%UP";
					TF.Find( "Item" + useItemNum + "/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite( "BonusIcon_farmSaleUp" ); 
					break;
				case "attackUp":
					TF.Find( "Item" + useItemNum + "/Label" ).GetComponent<UILabel>().text = "全員の攻撃力";
					TF.Find( "Item" + useItemNum + "/Label2" ).GetComponent<UILabel>().text = string.Format( "{0:#,0}", int.Parse( itemSettingBase.bonusData[ bonusNumber ].value ) ) + "%UP";
					TF.Find( "Item" + useItemNum + "/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite( "BonusIcon_attackUp" ); 
					break;
				case "leaderAttackUp":
					TF.Find( "Item" + useItemNum + "/Label" ).GetComponent<UILabel>().text = "リーダーの攻撃力";
					TF.Find( "Item" + useItemNum + "/Label2" ).GetComponent<UILabel>().text = string.Format( "{0:#,0}", int.Parse( itemSettingBase.bonusData[ bonusNumber ].value ) ) + "%UP";
					TF.Find( "Item" + useItemNum + "/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite( "BonusIcon_leaderAttackUp" ); 
					break;
				default:
					break;
			}
		}
		
		// Slot i is shown only when at least i bonuses were placed.
		for( int i=1; i<=6;i++ )
		{
			TF.Find( "Item" + i ).gameObject.SetActive( useItemNum >= i );
		}
		
		// Odd counts of 1, 3 or 5 are centred, so 3 items sit at -180, 0 and 180. Other counts use
		// offsets of 90, 270 and 450, so 4 items sit at -270, -90, 90 and 270.
		if( useItemNum % 2 == 1 && useItemNum <= 5 )
		{
			TF.Find( "Item1" ).localPosition =	new Vector3(    0, 1, 0 );
			TF.Find( "Item2" ).localPosition =	new Vector3( -180, 1, 0 );
			TF.Find( "Item3" ).localPosition =	new Vector3(  180, 1, 0 );
			TF.Find( "Item4" ).localPosition =	new Vector3( -360, 1, 0 );
			TF.Find( "Item5" ).localPosition =	new Vector3(  360, 1, 0 );
		}
		else
		{
			TF.Find( "Item1" ).localPosition =	new Vector3(   90, 1, 0 );
			TF.Find( "Item2" ).localPosition =	new Vector3(  -90, 1, 0 );
			TF.Find( "Item3" ).localPosition =	new Vector3(  270, 1, 0 );
			TF.Find( "Item4" ).localPosition =	new Vector3( -270, 1, 0 );
			TF.Find( "Item5" ).localPosition =	new Vector3(  450, 1, 0 );
			TF.Find( "Item6" ).localPosition =	new Vector3( -450, 1, 0 );
		}
	}
}
