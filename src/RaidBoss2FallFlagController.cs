/*
 * Keeps a pool of 100 flag pickups that pop out, fall, land with a small bounce and fly to the
 * flag counter when flicked. Initialize must run once, after baseObject and parentTransform are
 * set, to clone the hidden base object and record the counter's position as the flight target.
 * SetNewStart restarts a hidden instance, or, when all are showing, credits one flag for the
 * oldest and restarts that one. Each instance moves through its own Animator, ticked in Update
 * only while animatorEnable is set, chaining Jump into Fall into Bounce; landing makes it
 * collectable through Flic.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries.L2.Ex;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public class RaidBoss2FallFlagController : MonoBehaviour {
	private static RaidBoss2FallFlagController[] instances;
	private static int maxInstanceCount = 100;
	public static GameObject baseObject;
	private static Transform baseTransform;
	
	public static Transform parentTransform;
	
	private static float iconX;
	private static float iconY;
	
	private static float oldestStartTime;
	private static RaidBoss2FallFlagController oldestStartController;
	
	
	public GameObject GO;
	public Transform TF;
	
	private Animator animator = new Animator();
	private float startTime;
	float xPositionAnimatinTime = 0.85f;
	float jumpAnimatinTime = 0.2f;
	float getAnimationTime = 0.3f;
	private bool animatorEnable;
	private bool enableGet;
	private bool getAnimatingFlag;
	float startX;
	float startY;
	float targetX;
	float targetY;
	
	int point;
	Vector3 getStartPosition;
	
	private static ItemGetCounterController itemGetCounterController{
		get{
			return Layout_RaidBoss2Battle.flagGetCounterController;
		}
	}
	//**************************************************最初の処理*************************************************//
	public static void Initialize(){
		// The counter position is read once here, so the flight target does not follow later moves
		// of the counter.
		iconX = itemGetCounterController.transform.localPosition.x;
		iconY = itemGetCounterController.transform.localPosition.y;
		
		baseObject.SetActive(false);
		baseTransform = baseObject.transform;
		
		instances = new RaidBoss2FallFlagController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject tmp = Instantiate(baseObject) as GameObject;
			tmp.transform.parent = parentTransform;
			tmp.transform.localScale = baseTransform.localScale;
			tmp.GetComponent<RaidBoss2FallFlagController>().InstanceInitialize();
			instances[i] = tmp.GetComponent<RaidBoss2FallFlagController>();
		}
	}
	
	//**************************************************以下使われる処理*************************************************//
	public static void SetNewStart(int getPoint, Vector3 setPosition){
		// The scan tracks the lowest startTime as it goes but returns at the first hidden
		// instance, so the oldest is used only when every instance is showing.
		oldestStartController = null;
		oldestStartTime = -1;
		foreach(RaidBoss2FallFlagController controller in instances){
			if(oldestStartTime == -1 || oldestStartTime > controller.startTime){
				oldestStartTime = controller.startTime;
				oldestStartController = controller;
			}
			if(!controller.GO.activeSelf){
				controller.SetStart(getPoint, setPosition);
				return;
			}
		}
		
		// One flag is counted for the instance being taken over, whatever its own point value.
		itemGetCounterController.CountUp(1);
		
		oldestStartController.SetStart(getPoint, setPosition);
		
	}
	
	public static RaidBoss2FallFlagController[] GetInstances(){
		return instances;
	}
	
	void Update(){
		if(animatorEnable){
			animator.Update(Time.time);
		}
	}
	
	public void InstanceInitialize(){
		GO = gameObject;
		TF = transform;
	}
	
	void SetStart(int getPoint, Vector3 setPosition){
		point = getPoint;
		
		enableGet = false;
		getAnimatingFlag = false;
		
		startTime = Time.time;
		animator.AllClear();
		// Flic shrinks the flag, so each restart puts the scale back to 1.
		TF.localScale = new Vector3(1f, 1f, 1f);
		
		targetX = UnityEngine.Random.Range(-500, 500);
		targetY = UnityEngine.Random.Range(-270, -280);
		
		startX = setPosition.x;
		startY = setPosition.y;
		TF.localPosition = new Vector3(setPosition.x, setPosition.y, -400 + targetY);
		
		Jump();
		// Horizontal travel lasts 0.85 s plus startY/1500, so a start at y 270 takes 1.03 s and
		// one at -150 takes 0.75 s.
		animator.Add(
			"AnimationX", xPositionAnimatinTime + startY / 1500f, 0f, startX, targetX,
			Animator.Animation.Linear,
			() => {},
			() => {},
			r => {
				TF.localPosition = new Vector3(r, TF.localPosition.y, TF.localPosition.z);
			},
			() => {}
		);
		animatorEnable = true;
		
		GO.SetActive(true);
	}
	
	//飛び出し
	void Jump(){
		// Rises 70 units over 0.2 s with an easing that slows near the top, then hands over to
		// Fall.
		animator.Add(
			"AnimationY", jumpAnimatinTime, 0f, startY, startY + 70f, 
			Animator.Animation.QuarticOut,
			() => {},
			() => {},
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
			}, 
			() => {
				Fall();
			}
		);
		
	}
	
	//落下
	void Fall(){
		// Aims 1000 units below the start over 0.7 s, but once the value passes the landing height
		// it snaps there and bounces.
		animator.Add(
			"AnimationY", 0.7f, 0f, startY + 70f, startY - 1000f, 
			Animator.Animation.QuadraticIn,
			() => {},
			() => {},
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
				if(r < targetY){
					TF.localPosition = new Vector3(TF.localPosition.x, targetY, TF.localPosition.z);
					Bounce();
				}
			},
			() => {}
		);
	}
	
	//着地
	void Bounce(){
		// The fall tween is cancelled first because the bounce reuses the "AnimationY" name.
		animator.Cancel("AnimationY");
		
		enableGet = true;
		animator.Add(
			"AnimationY", 0.15f, 0f, targetY, targetY + 10f, 
			Animator.Animation.QuinticJump,
			() => {},
			() => {},
			r => {
				TF.localPosition = new Vector3(TF.localPosition.x, r, TF.localPosition.z);
			}, 
			() => {
				animatorEnable = false;
			}
		);
	}
	
	float newX;
	float newY;
	float newScale;
	public void Flic(bool force = false){
		// force lets a caller collect before landing; a second call while flying does nothing.
		if(!enableGet && !force){
			return;
		}
		if(getAnimatingFlag){
			return;
		}
		
		getAnimatingFlag = true;
		// Clearing the tweens stops any landing or sideways motion from fighting the flight.
		animator.AllClear();
		getStartPosition = TF.localPosition;
		
		animatorEnable = true;
		animator.Add(
			"AnimationY", getAnimationTime, 0f, 0f, 1f,
			Animator.Animation.Linear,
			() => {},
			() => {},
			r =>{
				// Moves in a straight line from where it was to the counter and shrinks from 1 to
				// 0.2; at r 0.5 it is halfway there at scale 0.6.
				newX = getStartPosition.x + (iconX - getStartPosition.x) * r;
				newY = getStartPosition.y + (iconY - getStartPosition.y) * r;
				TF.localPosition = new Vector3(newX, newY, getStartPosition.z);
				
				newScale = 1 - r * 0.8f;
				TF.localScale = new Vector3(newScale, newScale, newScale);
			}, 
			() => {
				// On arrival the counter rises by point and the daily flag mission by 1, and
				// hiding the object frees it for SetNewStart.
				itemGetCounterController.CountUp(point);
				DailyMission.UpResultIfNeed("RaidBossFlagCount", string.Empty, 1L);
				animatorEnable = false;
				GO.SetActive(false);
			}
		);
	}
	
}
