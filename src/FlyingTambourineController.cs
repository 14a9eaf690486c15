using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Animator = com.dornetro.unityLibraries.L2.Animator;

/// <summary>
/// Pool of tambourines that fly from a harvested scatter tambourine to the tambourine icon
/// (the sibling "Target"), like FlyingCoinController does for coins. Initialize clones this
/// object; every clone carries this component and flies one tambourine.
/// </summary>
public class FlyingTambourineController : MonoBehaviour {

	private const int maxInstanceCount = 50;
	private const float flyTime = 0.8f;

	private FlyingTambourineController[] instances;
	private Vector3 targetPosition;

	private Animator animator = new Animator();
	private GameObject GO;
	private Transform TF;
	private float startTime;

	public void Initialize() {
		GameObject baseObject = gameObject;
		Transform parentTransform = transform.parent.Find("TambourineParent");
		targetPosition = transform.parent.Find("Target").localPosition;
		baseObject.SetActive(false);
		instances = new FlyingTambourineController[maxInstanceCount];
		for (int i = 0; i < maxInstanceCount; i++) {
			GameObject instanceObject = Instantiate(baseObject) as GameObject;
			instanceObject.transform.parent = parentTransform;
			instanceObject.transform.localScale = transform.localScale;
			instances[i] = instanceObject.GetComponent<FlyingTambourineController>();
			instances[i].GO = instanceObject;
			instances[i].TF = instanceObject.transform;
		}
	}

	/// <summary>
	/// Flies from a screen position; when every clone is busy, the oldest one starts over.
	/// </summary>
	public void SetNewStart(Vector3 startPosition) {
		FlyingTambourineController oldest = instances[0];
		foreach (FlyingTambourineController instance in instances) {
			if (!instance.GO.activeSelf) {
				instance.SetStart(startPosition, targetPosition);
				return;
			}
			if (instance.startTime < oldest.startTime) oldest = instance;
		}
		oldest.SetStart(startPosition, targetPosition);
	}

	public void Update() {
		animator.Update(Time.time);
	}

	private void SetStart(Vector3 startPosition, Vector3 goalPosition) {
		startTime = Time.time;
		animator.AllClear();
		TF.localPosition = startPosition;
		GO.SetActive(true);
		animator.Add("Fly", flyTime, 0f, 0f, 1f, Animator.Animation.QuadraticIn, null, null, (r) => {
			TF.localPosition = Vector3.Lerp(startPosition, goalPosition, r);
		}, () => GO.SetActive(false));
	}
}
