/*
 * Spawns comment sprites that scroll right to left. SetNewComment clones the shared template under
 * the shared parent, gives it the sprite named by the comment number and a random height, and sets
 * a start delay. Update then slides it left at 400 units per second and destroys it past x =
 * -2000. The static fields must be assigned before the first call.
 */
using UnityEngine;

public class NiconicoCommentController : MonoBehaviour {

    public Transform TF;
    static public Transform parentTF;
    static public GameObject baseObject;
    static public SpriteManager spriteManager;

    private float firstWait;

    static public void SetNewComment(int commentNumber, float setFirstWait = 0) {
        NiconicoCommentController NCC = ((GameObject)Instantiate(baseObject)).GetComponent<NiconicoCommentController>();
        NCC.TF = NCC.gameObject.transform;
        NCC.TF.parent = parentTF;
        NCC.TF.localScale = baseObject.transform.localScale;
        NCC.GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("" + commentNumber);
        NCC.TF.localPosition = new Vector3(2000, Random.Range(-180, 210), -3000);
        NCC.firstWait = setFirstWait;

    }

    public void Update() {

        firstWait -= Time.deltaTime;

        if(firstWait > 0) {
            return;
        }

        TF.localPosition = new Vector3(TF.localPosition.x - Time.deltaTime * 400, TF.localPosition.y, -3000);
        if (TF.localPosition.x < -2000) {
            Destroy(gameObject);
        }
    }
}
