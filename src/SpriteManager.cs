/*
 * Loads every sprite under a Resources path into spriteList and looks them up by name, building
 * the name index on the first GetSprite after each SetSprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour
{
	public Texture2D texture;

	private Dictionary<string, int> spriteKey;
	public Sprite[] spriteList;

	public void SetSprite(string setPath)
	{
		// Turns an asset path such as "Assets/Resources/UI/Icons.png" into the Resources path
		// "UI/Icons".
		setPath = setPath.Replace(".png", string.Empty);
		setPath = setPath.Replace("Assets/Resources/", string.Empty);
		Sprite[] allLoadData = Resources.LoadAll<Sprite>(setPath);
		spriteList = new Sprite[allLoadData.Length];
		spriteKey = null;
		int m = -1;
		foreach (Sprite s in allLoadData)
		{
			m++;
			spriteList[m] = s;
		}
	}

	public Sprite GetSprite(string spriteName)
	{
		if (spriteKey == null)
		{
			spriteKey = new Dictionary<string, int>();
			for (int i = 0, len = spriteList.Length; i < len; i++)
			{
				// When two sprites share a name, the later index wins.
				spriteKey[spriteList[i].name] = i;
			}
		}
		if (spriteKey.ContainsKey(spriteName) == false)
		{
			com.dornetro.unityLibraries.L2.Debug.LogError("「" + spriteName + "」が見つかりません");
			return null;
		}
		return spriteList[spriteKey[spriteName]];
	}
}
