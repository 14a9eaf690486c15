/*
 * Drifts a sprite down and left while spinning it, with a random start position, speed, spin and
 * transparency, and wraps it to the opposite edge once it passes the bottom or left bound.
 */
using UnityEngine;

public class PaperStomeController : MonoBehaviour {

	private Transform TF;
    private Vector3 nowPosition;
    private float moveX;
    private float moveY;

    private float rotateX;
    private float rotateY;
    private float rotateZ;

    private float newX;
    private float newY;


    // Use this for initialization
    void Start () {
		TF = transform;
		// The integer overload excludes the upper bound, so speeds fall in 30–99 and 100–299 units
		// per second.
		this.moveX = Random.Range(30, 100);
        this.moveY = Random.Range(100, 300);
        this.rotateX = Random.Range(0, 30);
        this.rotateY = Random.Range(0, 30);
        this.rotateZ = Random.Range(0, 30);
        this.TF.localPosition = new Vector3(Random.Range(-450, 450), Random.Range(600, 1200));
        this.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Random.Range(0.5f, 1));
	}
	
	// Update is called once per frame
	void Update () {
		nowPosition = TF.localPosition;
		newX = nowPosition.x - moveX * Time.deltaTime;
		newY = nowPosition.y - moveY * Time.deltaTime;

		// Each axis wraps on its own, so only the axis that crossed its bound jumps.
		if (newX < -600)
		{
			this.newX = 600;
		}
		if (newY < -700)
		{
			this.newY = 700;
		}

		TF.localPosition = new Vector3(this.newX, this.newY, 0);
		// These angles are added in degrees each frame and are not scaled by deltaTime.
		TF.Rotate(this.rotateX, this.rotateY, this.rotateZ);
	}
}
