/*
 * Shows floating damage numbers from a pool of clones of one template, sized by
 * MachineSpec.GetDamageTextCount. Initialize must run first; SetNewStart is ignored until
 * enableEffect is set, then reuses an inactive clone or else restarts the one started earliest.
 * SetStart resets a clone's number, multiplier badge and opacity, then queues a rise and a fade on
 * the clone's own L2.Animator, which Update ticks; the rise's end callback hides the clone again.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class DamageTextController : MonoBehaviour{
	static int maxInstanceCount;
	static DamageTextController[] instances;
	public static GameObject baseObject;
	static Transform baseTransform;
	public static Transform parentTransform;

	
	public static bool enableEffect = false;

	public static void Initialize(){
		//インフレイヤー環境に合わせて調整。
		maxInstanceCount = MachineSpec.GetDamageTextCount();
		baseTransform = baseObject.transform;
		instances = new DamageTextController[maxInstanceCount];

		for(int i = 0 ; i < maxInstanceCount ; i++){
			GameObject GO = (Instantiate(baseObject) as GameObject);
			GO.transform.parent = parentTransform;
			GO.transform.localScale = baseTransform.localScale;
			GO.GetComponent<DamageTextController>().InstanceInitialize();
			instances[i] = GO.GetComponent<DamageTextController>();
			// Clones are disabled one by one because the template itself is only disabled after
			// the loop.
			GO.SetActive(false);
		}
		baseObject.SetActive(false);
	}

	public static void SetNewStart(long setNumber, Vector3 setPosition , int magnification = 1){
		if(!enableEffect){
			return;
		}
		oldestStartController = null;
		oldestStartTime = -1;
		foreach(DamageTextController instance in instances){

			//時間で一番雄。
			if(oldestStartTime == -1 || oldestStartTime > instance.startTime){
				// Clones never started still have startTime 0, so they are picked first; -1 is a
				// workable sentinel since Time.time is never negative.
				oldestStartTime = instance.startTime;
				oldestStartController = instance;
			}
			
			//一応起動してないのを探してる
			if(!instance.GO.activeSelf){
				instance.SetStart(setNumber,setPosition,magnification);
				return;
			}
		}

		//なかったら時間に雄のに行く
		oldestStartController.SetStart(setNumber,setPosition,magnification);
	}

	static float oldestStartTime;
	static DamageTextController oldestStartController;


 	public GameObject GO;
 	Transform TF;
 	ImageNumber2 imageNumber;

	GameObject magnificationGO;
 	SpriteRenderer magnificationSR;
	SpriteRenderer batsuSR;

	float startTime;
	Vector3 startPosition;

	L2.Animator animator = new L2.Animator();

	void Update(){
		animator.Update(Time.time);
	}

// Colorを入れてるだけだからここでもいいっちゃいいんだが、
// わざわざインスタンスの時にそのColorを向けて情報を引っ張ってくるのが不愉快。
// 要はImageNumberのColorプロパティが欲しいんだけどそのためだけにこんだけかよって感じ。
 	public void InstanceInitialize(){
 		GO = gameObject;
 		TF = transform;
 		imageNumber = TF.Find("ImageNumber").GetComponent<ImageNumber2>();
 		magnificationGO = TF.Find("Magnification").gameObject;
 		magnificationSR = magnificationGO.GetComponent<SpriteRenderer>();
 		batsuSR = TF.Find("Magnification/Batsu").GetComponent<SpriteRenderer>();
 	}

 	public void SetStart(long setNumber, Vector3 setPosition , int magnification){
	 	startTime = Time.time;

  		animator.AllClear();

  		// Opacity is reset because a reused clone may have been cut off partway through its fade.
  		imageNumber.SetAlpha(1);
  		imageNumber.SetNumber(setNumber);
  		magnificationSR.color = new Color(1 ,1, 1, 1);
  		batsuSR.color = new Color(1 ,1, 1 ,1);

  		startPosition = setPosition;

		TF.localPosition = new Vector3(setPosition.x , setPosition.y , baseTransform.localPosition.z);

		// A multiplier of 1 or less hides the badge; a multiplier of 3 shows the sprite
		// RedNumber_3 from the number's own sprite manager.
		if(magnification <= 1){
			magnificationGO.SetActive(false);
		}else{
			magnificationSR.sprite = imageNumber.spriteManager.GetSprite("RedNumber_"+magnification);
			magnificationGO.SetActive(true);
		}

  		animator.Add("DamageText",0.63f,0 , 0 , 150 , L2.Animator.Animation.Linear , ()=>{} , ()=>{} , (r)=>{
				// The rise sets z to 0, not to the template's z used when the clone was placed.
				TF.localPosition = new Vector3(startPosition.x , startPosition.y + r , 0);
  		} , ()=>{
  			// Deactivation, which frees the clone for SetNewStart, is tied to the end of the rise,
  			// not of the fade.
  			GO.SetActive(false);
  		});

  		animator.Add("DamageTextAlpha",0.18f,0.36f, 1f , 0f , L2.Animator.Animation.Linear , ()=>{} , ()=>{} , (r)=>{
		  	imageNumber.SetAlpha(r);
		  	magnificationSR.color = new Color(1 ,1, 1, r);
		  	batsuSR.color = new Color(1 ,1, 1, r);
  		} , ()=>{
  		
  		});

		GO.SetActive(true);
  	}

}
