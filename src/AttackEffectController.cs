/*
 * Plays short sprite-flipbook hit effects, each with a sound, from a fixed pool of copies of one
 * template object. Initialize clones the template under parentTransform and loads each configured
 * effect's clip, volume and channel. MakeSpriteCache must also run before any effect starts,
 * because SetStart looks frames up by name in the shared cache. SetNewStart does nothing until
 * enableEffect is set; then it hands the request to an inactive copy or, if all are busy, restarts
 * the one started earliest. Each copy drives its frames through its own L2.Animator, which Update
 * ticks.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class AttackEffectController : MonoBehaviour{
	/// <summary>
	/// Maps sprite name to sprite across every sheet in textures; SetStart builds keys as
	/// effectName_frameNumber, so the sheets must name their sprites that way.
	/// </summary>
	static Dictionary<string, Sprite> spriteCache;

	static AttackEffectController[] instances;
	public static GameObject baseObject;
	static Transform baseTransform;
	public static Transform parentTransform;

	static Dictionary<string, AudioClip> SE_cache;
	static Dictionary<string, float> SEVolume_cache;
	static Dictionary<string, int> SE_Channel;

	static string[] textures = new string[]{
		"AttackEffectTexture_1","AttackEffectTexture_2","AttackEffectTexture_3","AttackEffectTexture_4","AttackEffectTexture_5",
		"AttackEffectTexture_6","AttackEffectTexture_7","AttackEffectTexture_8","AttackEffectTexture_9","AttackEffectTexture_10",
		};

	static int maxInstanceCount = 20;

	public static bool enableEffect = false;

	public static void Initialize(){
		// The template is disabled before cloning so every copy starts inactive and counts as free
		// in SetNewStart.
		baseObject.SetActive(false);
		baseTransform = baseObject.transform;
		instances = new AttackEffectController[maxInstanceCount];
		
		for(int i = 0 ; i < maxInstanceCount ; i++){
			GameObject instanceGO = Instantiate(baseObject) as GameObject;
			instanceGO.transform.parent = parentTransform;
			instanceGO.transform.localScale = baseTransform.localScale;
			instanceGO.GetComponent<AttackEffectController>().InstanceInitialize();
			instances[i] = instanceGO.GetComponent<AttackEffectController>();
		}

		SE_cache = new Dictionary<string, AudioClip>();
		SEVolume_cache = new Dictionary<string, float>();
		SE_Channel = new Dictionary<string, int>();

		foreach(KeyValuePair<string, AttackEffectSetting.EffectSettingBase> pair in AttackEffectSetting.effectSetting){
			SE_cache[pair.Key] = L2.Asset.Load(pair.Value.soundFileName,typeof(AudioClip)) as AudioClip;
			SEVolume_cache[pair.Key] = pair.Value.soundVolume;
			// Each effect name gets one channel, drawn once here; Unity's integer Random.Range
			// excludes the upper bound, so the channel is 5 to 9.
			SE_Channel[pair.Key] = Random.Range(5,10);
		}
	}

	///スプライトキャッシュ
	public static void MakeSpriteCache(){
		spriteCache = new Dictionary<string, Sprite>();

		foreach(string pair in textures){
			Sprite[] sprites =  L2.Asset.LoadAllSprite(pair);
			foreach(Sprite spriteData in sprites){
				spriteCache[spriteData.name] = spriteData;
			}
		}
	}

	public static void ClearSpriteCache(){
		spriteCache = new Dictionary<string, Sprite>();
	}


///エフェクトいじり

	static float oldestStartTime;
	static AttackEffectController oldestStartController;

 	public static void SetNewStart(string setEffectName,Vector3 setPosition){
 		if(!enableEffect){
 			return;
 		}
		oldestStartController = null;
		oldestStartTime = -1;
		//1.終わってる、動いてない
		//2.時間止まってるやつ
		foreach(AttackEffectController instance in instances){

			// Copies never started have startTime 0, so they win this search; the -1 sentinel
			// works because Time.time is never negative.
			if(oldestStartTime == -1 || oldestStartTime > instance.startTime){
				oldestStartTime = instance.startTime;
				oldestStartController = instance;
			}
			//1
			if(!instance.GO.activeSelf){
				instance.SetStart(setEffectName,setPosition);
				return;
			}
		}

		// Reached only when every copy is active: the earliest-started one is cut off and
		// restarted with the new effect.
		oldestStartController.SetStart(setEffectName,setPosition);
 	}

 	public GameObject GO;
 	Transform TF;
 	SpriteRenderer imageSprite;
 	float startTime;
 	AttackEffectSetting.EffectSettingBase effectSetting;

	L2.Animator animator = new L2.Animator();

	void Update(){
		animator.Update(Time.time);
	}

 	public void InstanceInitialize(){
 		GO = gameObject;
 		TF = transform;
 		imageSprite = TF.Find("Image").GetComponent<SpriteRenderer>();
 	}

	public void SetStart(string setEffectName,Vector3 setPosition){
	 	startTime = Time.time;

  		animator.AllClear();

		// z is taken from the template so depth stays as set there, while x and y follow the hit
		// position.
		TF.localPosition = new Vector3(setPosition.x , setPosition.y , baseTransform.localPosition.z);
		imageSprite.sprite = spriteCache[setEffectName + "_" + 1];

		effectSetting = AttackEffectSetting.effectSetting[setEffectName];

		Sound.AttackEffectSE(SE_cache[setEffectName],SE_Channel[setEffectName],SEVolume_cache[setEffectName]);
		for(int i=2;i<=effectSetting.frameCount;i++){
			// A C# for loop shares one variable across iterations, so each callback needs its own
			// copy; without it every frame step would read frameCount+1 and look up a sprite past
			// the last frame.
			int i_copy = i;
			animator.Add("attackEffect",0.04f,0,0,0,L2.Animator.Animation.Empty,null,null,null,()=>{
				imageSprite.sprite = spriteCache[setEffectName + "_" + i_copy];
			});
		}
		animator.Add("attackEffect",0.04f,0,0,0,L2.Animator.Animation.Empty,null,null,null,()=>{
			GO.SetActive(false);
		});
		GO.SetActive(true);
	}
}
