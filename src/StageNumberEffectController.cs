using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// "Stage N" banner of the stage battle: slides in from the right, stays a second and slides out
/// to the left. The banner is made from the StageNumberEffect prefab on first use.
/// </summary>
public class StageNumberEffectController : MonoBehaviour {
	private static StageNumberEffectController self;

	private GameObject GO;
	private Transform TF;
	private ImageNumber2 number;
	private Animator animator = new Animator();

	public static void EffectStart(int stageNumber){
		if(self == null){
			GameObject newGO = Instantiate(Asset.Load("StageNumberEffect", typeof(GameObject)) as GameObject) as GameObject;
			newGO.transform.parent = L2_LayoutRoot.lyaoutRootObject.transform;
			newGO.transform.localScale = new Vector3(1, 1, 1);
			self = newGO.GetComponent<StageNumberEffectController>();
			self.GO = newGO;
			self.TF = newGO.transform;
			self.number = self.TF.Find("Count").GetComponent<ImageNumber2>();
		}
		self.Play(stageNumber);
	}

	void Update(){
		animator.Update(Time.time);
	}

	private void Play(int stageNumber){
		animator.AllClear();
		number.SetNumber(stageNumber);
		TF.localPosition = new Vector3(1000f, 0f, 0f);
		GO.SetActive(true);
		animator.Add("SlideIn", 0.4f, 0f, 1000f, 0f, Animator.Animation.QuinticOut, null, null, r => {
			TF.localPosition = new Vector3(r, 0f, 0f);
		}, () => {
			animator.Add("SlideOut", 0.4f, 1f, 0f, -1000f, Animator.Animation.QuinticIn, null, null, r => {
				TF.localPosition = new Vector3(r, 0f, 0f);
			}, () => {
				GO.SetActive(false);
			});
		});
	}
}
