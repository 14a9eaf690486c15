/*
 * A MonoBehaviour whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class AdBrixController : MonoBehaviour
{	
	public AdBrixController ()
	{
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}
}
