/*
 * Runs a pool of 50 sparkle effects built the same way as the coin pool, as clones of a hidden
 * template placed under "CoinParent". SetNewStart gives the position to the first inactive clone
 * and drops the request if every clone is busy. Each clone appears near the point at scale zero,
 * grows through an eased animation task, then hides itself, which frees it.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class FlyingCoinKirakiraController : L2_MonoBehaviour {
	
	
	Transform baseTransform; //これがコピーされる
	GameObject baseObject;
	Transform parentTransform;

	FlyingCoinKirakiraController[] instances;

	public void Initialize() {

		//初期化
		baseTransform = transform;
		baseObject = baseTransform.gameObject;
		parentTransform = transform.parent.Find("CoinParent");
		
		//先に隠す
		baseObject.SetActive(false);
		
		// ここからだ
		instances = new FlyingCoinKirakiraController[maxInstanceCount];
		for(int i = 0; i < maxInstanceCount; i++){
			GameObject kirakiraObject = Instantiate(baseObject) as GameObject;
			kirakiraObject.transform.parent = parentTransform;
			kirakiraObject.transform.localScale = baseTransform.localScale; //なぜだかおかしくなるので対策
			kirakiraObject.GetComponent<FlyingCoinKirakiraController>().InstanceInitialize();
			instances[i] = kirakiraObject.GetComponent<FlyingCoinKirakiraController>();
		}
	}
	

	public void SetNewStart(Vector3 setPosition) {
		foreach(FlyingCoinKirakiraController instance in instances) {
			if(instance.GO.activeSelf) continue;
			instance.SetStart(setPosition);
			return;
		}

		return;
	}
	
	
	/// <summary>
	/// Set by the field initializer, so the count is already 50 when Initialize runs.
	/// </summary>
	int maxInstanceCount = 50;
	
	
	
	
	//こっからは初期化と使うだけのやつ
	//	ここからは各インスタンスごとの処理だなぁ
	
	
	
	
	
	
	
	public GameObject GO; //キャッシュ用
	Transform TF;//キャッシュ用
	
	public void InstanceInitialize() {
		GO = gameObject;
		TF = transform;
	}
	
	int rotateDirection; //キラキラの回転方向
	
	public void SetStart(Vector3 setPosition) {	// 位置補正

		// Integer offsets: each axis moves by -70 to 69 from the requested point.
		setPosition = new UnityEngine.Vector3(setPosition.x + UnityEngine.Random.Range(-70, 70), setPosition.y + UnityEngine.Random.Range(-70, 70), 0f);
		
		TF.localPosition = setPosition;
		TF.localScale = new UnityEngine.Vector3(0f, 0f, 0f);
		GO.SetActive(true);
		
		
		// The callback applies r as a uniform scale; the finish callback hides the clone and
		// returns it to the pool.
		AddAnimationTask("Animation1", 0.5f, 0f, 0f, 0f, 0.7f, Easing.QuinticJump, null, null, (r) => {
			TF.localScale = new UnityEngine.Vector3(r, r, r);
		}, () => {
			GO.SetActive(false);
		});
	}
}
