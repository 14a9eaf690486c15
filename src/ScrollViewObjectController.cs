/*
 * Keeps a long scroll list light by creating rows from a template only when a row's y, shifted by
 * scrollTF's y, lies within ±1000 units, and by hiding or destroying rows that leave that band.
 * Rows sit in a grid of listXCount columns, and setOneListAction fills a row's content by its
 * index. SetStart clears everything and builds the first rows, then a coroutine walks the list
 * again one visible row per frame and restarts itself when done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScrollViewObjectController : com.dornetro.unityLibraries.L2_MonoBehaviour
{

	public enum OutOfCameraObjectMode
	{
		Off,
		Destroy,
	}

	public Transform scrollTF;
	public GameObject listBaseGO;
	public Transform listParentTF;
	public OutOfCameraObjectMode outOfCameraObjectMode;

	/// <summary>
	/// Maps a row index, starting at 1, to its object; existList holds the indexes that currently
	/// have one.
	/// </summary>
	private Dictionary<int, GameObject> listObjectDictionary;
	public int listCount;
	public int listXCount = 1;
	public float listHeight;
	public float listTotalWidth;
	private List<int> existList;

	private float listTopY;

	public Action<int, Transform> setOneListAction;

	private Coroutine listCoroutine;

	// ------------------------------

	public void SetStart()
	{
		TaskAllClear();
		// Stops earlier sweeps and tasks before the old rows are destroyed.
		if (listCoroutine != null) StopCoroutine(listCoroutine);
		listBaseGO.SetActive(false);
		// childCount is read once, and Destroy takes effect at frame end, so GetChild(i) stays
		// valid during the loop.
		for (int i = 0, d = listParentTF.childCount; i < d; i++)
		{
			Destroy(listParentTF.GetChild(i).gameObject);
		}
		existList = new List<int>();
		listObjectDictionary = new Dictionary<int, GameObject>();
		listTopY = listBaseGO.transform.localPosition.y;
		SetListObject(true);
		SetCoroutine();
	}

	public void ForceUpdate()
	{
		SetListObject(forceUpdate : true);
	}

	private void SetTask()
	{
		// The task re-arms itself each time it runs, giving a sweep every 0.2 seconds.
		Action task = () =>
		{
			SetListObject();
			SetTask();
		};
		AddWaitTask("wait", 0.2f, finishAction : task);
	}

	private void SetListObject(bool firstFlag = false, bool forceUpdate = false)
	{
		int makeInstanceCount = 0;
		for (int i = 1; i <= listCount; i++)
		{
			// Columns are listTotalWidth / listXCount wide and shift left by listXCount / 2
			// columns (integer division); with width 600 and 3 columns the x values are -200, 0
			// and 200.
			float newX = -listTotalWidth / listXCount * (listXCount / 2) + (listTotalWidth / listXCount) * ((i - 1) % listXCount);
			float newY = listTopY - ((i - 1) / listXCount) * listHeight;
			// On the first pass, building stops at the first row more than 1000 below.
			if (newY < -1000 && firstFlag == true) break;
				
			// The last row is never culled.
			if (i != listCount && (newY + scrollTF.localPosition.y > 1000 || newY + scrollTF.localPosition.y < -1000))
			{
				if (existList.IndexOf(i) != -1 && outOfCameraObjectMode == OutOfCameraObjectMode.Destroy)
				{
					Destroy(listObjectDictionary[i].gameObject);
					existList.Remove(i);
				}
				else if (existList.IndexOf(i) != -1 && outOfCameraObjectMode == OutOfCameraObjectMode.Off)
				{
					listObjectDictionary[i].SetActive(false);
				}
			}
			else
			{
				if (existList.IndexOf(i) != -1 && listObjectDictionary[i].activeSelf == false)
				{
					setOneListAction(i, listObjectDictionary[i].transform);
					listObjectDictionary[i].SetActive(true);
				}
				// Without forceUpdate, rows that already exist are left as they are; with it, only
				// existing rows are refilled and none are created.
				if (existList.IndexOf(i) != -1 && forceUpdate == false) continue;
				if (existList.IndexOf(i) == -1 && forceUpdate == true) continue;
				if (forceUpdate == false)
				{
					MakeObjectInstance(i, newX, newY);
					makeInstanceCount++;
					// After the first pass, at most listXCount * 2 rows are created per sweep.
					if (firstFlag == false && makeInstanceCount >= (listXCount * 2))
					{
						setOneListAction(i, listObjectDictionary[i].transform);
						break;
					}
				}
				setOneListAction(i, listObjectDictionary[i].transform);
			}
		}
	}

	private void MakeObjectInstance(int i, float newX, float newY)
	{
		Transform newObject = (Instantiate(listBaseGO) as GameObject).transform;
		newObject.name = "List_" + i;
		newObject.parent = listParentTF;
		newObject.localScale = new Vector3(1, 1, 1);
		newObject.localPosition = new Vector3(newX, newY, 0);
		newObject.gameObject.SetActive(true);
		existList.Add(i);
		listObjectDictionary[i] = newObject.gameObject;
	}

	// ------------------------------

	private void SetCoroutine()
	{
		listCoroutine = StartCoroutine(SetListObjectCoroutine());
	}

	private IEnumerator SetListObjectCoroutine()
	{
		bool firstFlag = false;
		// Both flags stay false, so the creation cap always applies here.
		bool forceUpdate = false;
		int makeInstanceCount = 0;
		for (int i = 1; i <= listCount; i++)
		{
			float newX = -listTotalWidth / listXCount * (listXCount / 2) + (listTotalWidth / listXCount) * ((i - 1) % listXCount);
			float newY = listTopY - ((i - 1) / listXCount) * listHeight;
			if (newY < -1000 && firstFlag == true) { 
				break;
			}
			if (i != listCount && (newY + scrollTF.localPosition.y > 1000 || newY + scrollTF.localPosition.y < -1000))
			{
				if (existList.IndexOf(i) != -1 && outOfCameraObjectMode == OutOfCameraObjectMode.Destroy)
				{
					Destroy(listObjectDictionary[i].gameObject);
					existList.Remove(i);
				}
				else if (existList.IndexOf(i) != -1 && outOfCameraObjectMode == OutOfCameraObjectMode.Off)
				{
					listObjectDictionary[i].SetActive(false);
				}
			}
			else
			{
				if (existList.IndexOf(i) != -1 && listObjectDictionary[i].activeSelf == false)
				{
					setOneListAction(i, listObjectDictionary[i].transform);
					listObjectDictionary[i].SetActive(true);
				}
				if (existList.IndexOf(i) != -1 && forceUpdate == false) continue;
				if (forceUpdate == false)
				{
					MakeObjectInstance(i, newX, newY);
					makeInstanceCount++;
					if (firstFlag == false && makeInstanceCount >= (listXCount * 2))
					{
						setOneListAction(i, listObjectDictionary[i].transform);
						break;
					}
				}
				setOneListAction(i, listObjectDictionary[i].transform);
				// Handles one visible row per frame.
				yield return null;
			}
		}
		yield return null;
		// Starts a new sweep, so sweeping continues until SetStart stops it.
		SetCoroutine();
	}
}
