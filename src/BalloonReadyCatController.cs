/*
 * Animates the two waiting cats and the speech bubble with independent looping sprite sequences.
 * Awake caches the renderers by child name. Each enable picks one of three face and bubble-content
 * variants, clears pending tasks and starts five loops. Each loop queues timed tasks under its own
 * name and ends with a task that calls the loop again.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

using System.Collections.Generic;

public class BalloonReadyCatController : L2_MonoBehaviour 
{
	public SpriteManager spriteManager;
	
	/// <summary>
	/// Keys are the child object names the renderers were found under.
	/// </summary>
	private Dictionary<string, SpriteRenderer> sprite;

	private int animationNumber;

	private void Awake()
	{
		Transform tf = transform;
		sprite = new Dictionary<string, SpriteRenderer>();
		// Each named child must exist, or GetComponent on the null result of Find throws.
		sprite["Cat1_Eye"] = tf.Find("Cat1_Eye").GetComponent<SpriteRenderer>();
		sprite["Cat1_Face"] = tf.Find("Cat1_Face").GetComponent<SpriteRenderer>();
		sprite["Cat1_Tail"] = tf.Find("Cat1_Tail").GetComponent<SpriteRenderer>();
		sprite["Cat2_Eye"] = tf.Find("Cat2_Eye").GetComponent<SpriteRenderer>();
		sprite["Cat2_Face"] = tf.Find("Cat2_Face").GetComponent<SpriteRenderer>();
		sprite["Cat2_Tail"] = tf.Find("Cat2_Tail").GetComponent<SpriteRenderer>();
		sprite["Fukidashi"] = tf.Find("Fukidashi").GetComponent<SpriteRenderer>();
		sprite["FukidashiNakami"] = tf.Find("FukidashiNakami").GetComponent<SpriteRenderer>();
	}

	private void OnEnable() 
	{
		// Integer Range excludes 4, so the variant is 1, 2 or 3; both faces and the bubble content
		// share it.
		animationNumber = UnityEngine.Random.Range(1, 4);
		sprite["Cat1_Face"].sprite = spriteManager.GetSprite("Balloon_Cat1_Face" + animationNumber);
		sprite["Cat2_Face"].sprite = spriteManager.GetSprite("Balloon_Cat2_Face" + animationNumber);
		sprite["FukidashiNakami"].sprite = spriteManager.GetSprite("Balloon_FukidashiNakami_" +animationNumber);
		
		// Clears tasks left from an earlier enable, so that each loop below runs once.
		TaskAllClear();
		Cat1Eye();
		Cat2Eye();
		Cat1Tail();
		Cat2Tail();
		Fukidashi();
	}

	private void Cat1Eye()
	{
		sprite["Cat1_Eye"].sprite = spriteManager.GetSprite("Balloon_Cat1_Eye");
		
		// The eye stays open for a random 0.1–5 s, then closes, and 0.1 s later the recursive call
		// reopens it.
		AddWaitTask("Cat1Eye", UnityEngine.Random.Range(0.1f, 5f), null, () =>{
			sprite["Cat1_Eye"].sprite = spriteManager.GetSprite("Balloon_Cat1_EyeClose");
		});
		AddWaitTask("Cat1Eye", 0.1f, null, () =>{
					// 無限
					Cat1Eye();
				});
	}

	private void Cat2Eye()
	{		
		sprite["Cat2_Eye"].sprite = spriteManager.GetSprite("Balloon_Cat2_Eye");
		AddWaitTask("Cat2Eye", UnityEngine.Random.Range(0.1f, 5f), null, () =>
		 {
			sprite["Cat2_Eye"].sprite = spriteManager.GetSprite("Balloon_Cat2_EyeClose");
		});
		AddWaitTask("Cat2Eye", 0.1f, null, () => 
		{
			// 無限
			Cat2Eye();
		});
	}

	private void Cat1Tail()
	{
		sprite["Cat1_Tail"].sprite = spriteManager.GetSprite("Balloon_Cat1_Tail_1");
		// The tail holds frame 1 for a random 0.1–5 s, then steps through frames 2 to 6 every 0.2
		// s before restarting.
		AddWaitTask("Cat1Tail", UnityEngine.Random.Range(0.1f, 5f), null, () =>
	    {
			// 何もしない
		});
		
		for (int i = 2; i <= 6; i++)
		{
			// The copy gives each lambda its own frame number. The for variable is shared across
			// iterations, so without the copy every task would read 7.
			int i_copy = i;
			{
				AddWaitTask("Cat1Tail", 0.2f, null, () =>
			 {
					sprite["Cat1_Tail"].sprite = spriteManager.GetSprite("Balloon_Cat1_Tail_" + i_copy)
						;
				}) 
		;
			}
		}
		AddWaitTask("Cat1Tail", 0.2f, null, () =>
		{
			// 無限
			Cat1Tail();
		});
	}

	private void Cat2Tail()
	{
		sprite["Cat2_Tail"].sprite = spriteManager.GetSprite("Balloon_Cat2_Tail_1");
		AddWaitTask("Cat2Tail", UnityEngine.Random.Range(0.1f, 5f), null, () =>
		{
			// 何もしない
		});
		for (int i = 2; i <= 6; i++) 
		{
			int i_copy = i;
			{
				AddWaitTask("Cat2Tail", 0.2f, null, () => 
			    {
					sprite["Cat2_Tail"].sprite = spriteManager.GetSprite("Balloon_Cat2_Tail_" + i_copy);
				});
			}
		}
		
		AddWaitTask("Cat2Tail", 0.2f, null, () => 
		{
			// 無限
			Cat2Tail();
		});
	}

	private void Fukidashi()
	{
		sprite["Fukidashi"].sprite = spriteManager.GetSprite("Balloon_Fukidashi_1");
		// The bubble cycles through frames 1, 2 and 3 at 0.2 s intervals, with no random pause.
		for (int i = 2; i <= 3; i++) 
		{
			int i_copy = i;
			{
				AddWaitTask("Fukidashi", 0.2f, null, () => 
				{
					sprite["Fukidashi"].sprite = spriteManager.GetSprite("Balloon_Fukidashi_" + i_copy);
				});
			}
		}
		
		AddWaitTask("Fukidashi", 0.2f, null, () => 
		{
			// 無限
			Fukidashi();
		});
	}
} 
