/*
 * Shows an animated cat with a speech bubble that cycles through queued bonus items, and opens the
 * full-screen bonus window when the cat is clicked. The static SetItemBonusCat is the entry point.
 * While a cat exists, it only appends to the shared bonusItem list; otherwise it resets that list,
 * instantiates the prefab under prefabParent and calls SetStart. Awake caches child references and
 * wires the click handler, SetStart queues the smoke, bubble, cat and tail animations on one
 * Animator, and Update advances that Animator every frame. OnDisable clears isCatEnable and
 * destroys the object, so the next SetItemBonusCat call builds a fresh cat.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class ItemBonusCat : L2_MonoBehaviour
{

	/// <summary>
	/// True from the moment a cat is created until its OnDisable runs; it decides whether
	/// SetItemBonusCat appends to the list or starts a new cat.
	/// </summary>
	public	static bool				isCatEnable	 ;
	/// <summary>
	/// Read by ItemBonusFullScreenController when it builds its window. Appends are not checked, so
	/// the same item and bonus pair can appear more than once.
	/// </summary>
	public	static List<BonusData>	bonusItem = new List<BonusData>();
	
	/// <summary>
	/// Must be assigned before the first SetItemBonusCat call, since every new cat is parented
	/// under it.
	/// </summary>
	public	static Transform		prefabParent;
	
	private SpriteManager			spriteManeger;
	private		  Animator			animator	= new Animator();
	
	/// <summary>
	/// Static, so it holds the most recently awakened cat; the click handler hides the cat through
	/// it.
	/// </summary>
	public	static	GameObject		GO;
	private 		Transform		TF;
	
	private			SpriteRenderer	CatSR;
	private			SpriteRenderer	TailSR;
	
	private			GameObject		FukidashiGO;
	private			Transform		FukidashiTF;
	private			Transform		FlashTF;
	private			SpriteRenderer	ItemSR;
	
	/// <summary>
	/// The three smoke arrays share one index: entry i is the child Smoke/Smoke_(i+1).
	/// </summary>
	private			SpriteRenderer[]	SmokeSR;
	private			GameObject[]		SmokeGO;
	private			Transform[]			SmokeTF;
	
	/// <summary>
	/// Index into bonusItem of the item whose sprite is currently in the bubble.
	/// </summary>
	private int itemImageStep;
	
	public class BonusData
	{
		public int itemId;
		public int bonusNumber;
	}
	
	public static void SetItemBonusCat( int setItemId, int setBonusNumber )
	{
		if( isCatEnable )
		{
			bonusItem.Add( new BonusData(){ itemId = setItemId, bonusNumber = setBonusNumber } );
			return;
		}
		else
		{
			// Replacing the list drops any entries left from a previous cat, so a new cat starts
			// with only this bonus.
			bonusItem = new List<BonusData>() { new BonusData(){ itemId = setItemId, bonusNumber = setBonusNumber} };
		}
		
		// Once the flag is set, any later call made while this cat exists only appends to
		// bonusItem.
		isCatEnable = true;
		GameObject prefab = Instantiate( Resources.Load("Scenes/FarmScene/ItemBonusCat/ItemBonusCatPrefab" ) ) as GameObject;
		Transform tf = prefab.transform;
		
		// Parenting first and then resetting the local scale and position places the cat at the
		// parent's origin at unit scale.
		tf.parent = prefabParent;
		tf.localScale = new Vector3( 1, 1, 1 );
		tf.localPosition = new Vector3( 0, 0, 0 );
		
		// Awake has already run inside Instantiate for an active prefab, so the cached child
		// references exist when SetStart uses them.
		prefab.GetComponent<ItemBonusCat>().SetStart();
	}
	
	public void Awake()
	{
		// The texture prefab is not instantiated; only its SpriteManager is read, to supply the
		// Cat_n and Tail_n sprites.
		spriteManeger = ( Resources.Load( "Scenes/FarmScene/ItemBonusCat/ItemBonusCatTexture_Prefab" ) as GameObject ).GetComponent<SpriteManager>();
		GO 			= gameObject;
		TF 			= transform;
		CatSR 		= TF.Find( "Cat" ).GetComponent<SpriteRenderer>();
		TailSR 		= TF.Find( "Cat/Tail" ).GetComponent<SpriteRenderer>();
		FukidashiTF	= TF.Find( "Fukidashi" );
		FukidashiGO	= FukidashiTF.gameObject;
		FlashTF		= TF.Find( "Fukidashi/Flash" );
		ItemSR		= TF.Find( "Fukidashi/Item" ).GetComponent<SpriteRenderer>();
		SmokeSR 	= new SpriteRenderer[4];
		SmokeGO 	= new GameObject[4];
		SmokeTF 	= new Transform[4];
		// Expects children named Smoke_1 to Smoke_4 under Smoke. If one is missing, Find returns
		// null and the next line throws.
		for( int i = 0; i < 4; i++ )
		{
			SmokeTF[i] = TF.Find( "Smoke/Smoke_" + (i+1) );
			SmokeGO[i]  = SmokeTF[i].gameObject;
			SmokeSR[i]	= SmokeTF[i].GetComponent<SpriteRenderer>();
		}
		
		// The cat and the bubble stay hidden until SetStart turns them on.
		CatSR.gameObject.SetActive( false );
		FukidashiGO.SetActive( false );
		
		// onClick.ItemBonusFullScreen
		TF.Find( "ClickTarget" ).GetComponent<ClickTargetController>().onClickAction = delegate() {
			// If the parade is not initialised, hiding the cat triggers OnDisable, which clears
			// isCatEnable and destroys the cat before the window opens. Otherwise the cat stays,
			// and only the shop bubble is shown briefly.
			if( ! L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/Parade" ).GetComponent<ParadeController>().inited )
			{
				GO.SetActive(false);
				ItemBonusFullScreenController.SetWindow();
			}
			else
			{
				L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/MainShop/fukidashi" ).gameObject.SetActive(true);
				// The shop bubble is hidden again in the completion delegate of this wait task.
				AddWaitTask("fukidashi_wait", 1, delegate (){}, delegate () {
					L2_LayoutController.GetLayout( "Layout_Farm" ).Find( "Scroll/Sizer/MainShop/fukidashi" ).gameObject.SetActive(false);
				});
			}
		};
	}
	
	public void Update()
	{
		// The Animator is driven by absolute game time, not by a per-frame delta.
		animator.Update( Time.time );
		// Spins the bubble's flash by 30 degrees per second around z, independent of the Animator.
		FlashTF.Rotate( 0, 0, 30 * Time.deltaTime );
	}
	
	/// <summary>
	/// Any deactivation ends this cat, whether it comes from the click handler or from a parent
	/// being disabled.
	/// </summary>
	public void OnDisable()
	{
		isCatEnable = false;
		Destroy( gameObject );
	}
	
	/*********************************
	 * Animation
	 */
	private void SetStart()
	{
		CatSR.gameObject.SetActive( true );
		// Clears anything already queued so the entries below start from an empty Animator.
		animator.AllClear();
		
		SmokeAnimation();
		
		itemImageStep = 0;
		// bonusItem holds at least one entry here, because SetItemBonusCat fills it before
		// instantiating.
		FukidashiAnimation( bonusItem[itemImageStep].itemId );
		SetCatAnimation();
		SetTailAnimation();
	}
	
	private void SmokeAnimation()
	{
		// For each puff, the start delegate resets its position and full opacity, and the update
		// delegate fades the alpha to 1-r while moving it outward as r goes from 0 to 1. For
		// example, Smoke0 at r = 0.5 is at (60, 60) with alpha 0.5. The end delegate hides it.
		animator.Add( "Smoke0", 1.2f, 0, 0, 1, Animator.Animation.QuadraticOut, null, delegate() {
			SmokeTF[0].localPosition = new Vector3( 0, 0, 0 );
			SmokeSR[0].color				= new Color( 1, 1, 1, 1 );
			SmokeGO[0]					.SetActive( true );
		}, delegate( float r ) {
			SmokeSR[0].color				= new Color( 1, 1, 1, 1-r );
			SmokeTF[0].localPosition	= new Vector3( 	0+r*120, 0+r*120, 0 );
		}, delegate() {
			SmokeGO[0].SetActive( false );
		});
		
		animator.Add( "Smoke1", 1.2f, 0, 0, 1, Animator.Animation.QuadraticOut, null, delegate() {
			SmokeTF[1].localPosition = new Vector3( 0, 0, 0 );
			SmokeSR[1].color				= new Color( 1, 1, 1, 1 );
			SmokeGO[1]					.SetActive( true );
		}, delegate( float r ) {
			SmokeSR[1].color				= new Color( 1, 1, 1, 1-r );
			SmokeTF[1].localPosition	= new Vector3( 	0-r*120, 0+r*120, 0 );
		}, delegate() {
			SmokeGO[1].SetActive( false );
		});

		animator.Add( "Smoke2", 1.2f, 0, 0, 1, Animator.Animation.QuadraticOut, null, delegate() {
			SmokeTF[2].localPosition = new Vector3( 0, 0, 0 );
			SmokeSR[2].color				= new Color( 1, 1, 1, 1 );
			SmokeGO[2]					.SetActive( true );
		}, delegate( float r ) {
			SmokeSR[2].color				= new Color( 1, 1, 1, 1-r );
			SmokeTF[2].localPosition	= new Vector3( 	0-r*60, 0+r*240, 0 );
		}, delegate() {
			SmokeGO[2].SetActive( false );
		});

		animator.Add( "Smoke3", 1.2f, 0, 0, 1, Animator.Animation.QuadraticOut, null, delegate() {
			SmokeTF[3].localPosition = new Vector3( 0, 0, 0 );
			SmokeSR[3].color				= new Color( 1, 1, 1, 1 );
			SmokeGO[3]					.SetActive( true );
		}, delegate( float r ) {
			SmokeSR[3].color				= new Color( 1, 1, 1, 1-r );
			SmokeTF[3].localPosition	= new Vector3( 	0+r*60, 0+r*240, 0 );
		}, delegate() {
			SmokeGO[3].SetActive( false );
		});
	}
	
	private void FukidashiAnimation( int itemId )
	{
		// Starting at 60 degrees and zero scale keeps the bubble invisible until the scale entry
		// begins.
		FukidashiTF.eulerAngles = new Vector3( 0, 0, 60 );
		FukidashiTF.localScale = new Vector3( 0, 0, 0 );
		ItemSR.sprite = FallItemController.spriteCache["Food_" + itemId];
		
		// The three same-named rotation entries pass the angle from 40 to 0, then 0 to 5, then 5
		// back to 0, which gives a short settling wobble.
		animator.Add( "FukidashiRotate", 0.4f, 0, 40, 0, Animator.Animation.Linear, null, null, delegate( float r ) {
			FukidashiTF.eulerAngles = new Vector3( 0, 0, r );
		}, null );
		
		animator.Add( "FukidashiRotate", 0.1f, 0, 0, 5, Animator.Animation.Linear, null, null, delegate( float r ) {
			FukidashiTF.eulerAngles = new Vector3( 0, 0, r );
		}, null );
		
		animator.Add( "FukidashiRotate", 0.1f, 0, 5, 0, Animator.Animation.Linear, null, null, delegate( float r ) {
			FukidashiTF.eulerAngles = new Vector3( 0, 0, r );
		}, null );
		
		// The scale value runs from 20 to 100 with quartic easing and is used directly as the
		// local scale.
		animator.Add( "FukidashiScale", 0.3f, 0, 20, 100, Animator.Animation.QuarticIn, null, null, delegate( float r ) {
			FukidashiTF.localScale = new Vector3( r, r, r );
		}, null );
		
		SetItemImage();
		
		FukidashiGO.SetActive( true );
	}
	
	private void SetItemImage()
	{
		// Every 2 seconds this advances to the next item, wraps to 0 and queues itself again.
		// Count is read on each pass, so items appended later join the rotation; with 3 items the
		// steps go 0, 1, 2, 0.
		animator.Add( "FukidashiNextWait", 2, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			itemImageStep++;
			if( itemImageStep >= bonusItem.Count )
			{
				itemImageStep = 0;
			}
			ItemSR.sprite = FallItemController.spriteCache["Food_" + bonusItem[itemImageStep].itemId];
			SetItemImage();
		});
	}
	
	private void SetCatAnimation()
	{
		CatSR.sprite = spriteManeger.GetSprite( "Cat_1" );
		// A random idle wait of 1 to 5 seconds comes before the three cat frames. The last entry
		// calls this method again, so each cycle draws a new wait.
		animator.Add( "CatAnimation", Random.Range( 1f, 5f ), 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			CatSR.sprite = spriteManeger.GetSprite( "Cat_2" );
		});
		animator.Add( "CatAnimation", 0.3f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			CatSR.sprite = spriteManeger.GetSprite( "Cat_3" );
		});
		animator.Add( "CatAnimation", 0.8f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			CatSR.sprite = spriteManeger.GetSprite( "Cat_4" );
		});
		animator.Add( "CatAnimation", 0.3f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			SetCatAnimation();
		});
	}
	
	private void SetTailAnimation()
	{
		TailSR.sprite = spriteManeger.GetSprite( "Tail_1" );
		// After a random 2 to 3 second wait, the tail plays frames 2 to 6, then 1 to 6, at 0.1
		// seconds each before restarting.
		animator.Add( "TailAnimation", Random.Range( 2f, 3f ), 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_2" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_3" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_4" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_5" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_6" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_1" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_2" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_3" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_4" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_5" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			TailSR.sprite = spriteManeger.GetSprite( "Tail_6" );
		});
		animator.Add( "TailAnimation", 0.1f, 0, 0, 0, Animator.Animation.Empty, null, null, null, delegate() {
			SetTailAnimation();
		});
	}
}
