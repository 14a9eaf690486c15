/*
 * Draws a whole number as a row of digit sprites, with optional thousands commas, using pooled
 * clones of a hidden template child. It sets itself up in Awake, and SetNumber runs Awake itself
 * if setup has not happened yet. Each digit and comma sprite is fetched by name from the assigned
 * spriteManager on every SetNumber call. Unused clones are hidden rather than destroyed, and each
 * placed sprite gets its own z value within a layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class ImageNumber2 : MonoBehaviour
{
	public void Awake()
	{
		// The Initialized flag limits setup to one run, since SetNumber may call Awake before
		// Unity does.
		if (this.Initialized)
		{
			return;
		}
		this.TF = base.transform;
		this.numberBaseTransform = this.TF.Find("NumberBase");
		this.numberBase = this.numberBaseTransform.gameObject;
		this.numberBase.SetActive(false);
		this.parentTransform = this.TF.Find("NumberParent");
		// The name stem is the template sprite's name minus its last underscore segment; num_big_3
		// gives num_big.
		this.imageNumberSplited = this.numberBase.GetComponent<SpriteRenderer>().sprite.name.Split(new char[]
		{
			'_'
		});
		this.imageNameBase = this.imageNumberSplited[0];
		for (int i = 1; i < this.imageNumberSplited.Length - 1; i++)
		{
			this.imageNameBase = this.imageNameBase + "_" + this.imageNumberSplited[i];
		}
		// Five digit clones are built up front; longer numbers get more clones in SetNumber.
		for (int i = 1; i <= 5; i++)
		{
			this.newObject = (UnityEngine.Object.Instantiate(this.numberBase) as GameObject);
			this.numberObject[i] = this.newObject;
			this.numberSprite[i] = this.newObject.GetComponent<SpriteRenderer>();
			this.numberTransform[i] = this.newObject.transform;
			this.numberTransform[i].parent = this.parentTransform;
			this.numberTransform[i].localScale = this.numberBaseTransform.localScale;
			this.numberTransform[i].localPosition = this.numberBaseTransform.localPosition;
		}
		if (this.comma)
		{
			for (int i = 1; i <= 1; i++)
			{
				this.newObject = (UnityEngine.Object.Instantiate(this.numberBase) as GameObject);
				this.commaObject[i] = this.newObject;
				this.commaSprite[i] = this.newObject.GetComponent<SpriteRenderer>();
				this.commaTransform[i] = this.newObject.transform;
				this.commaTransform[i].parent = this.parentTransform;
				this.commaTransform[i].localScale = this.numberBaseTransform.localScale;
				this.commaTransform[i].localPosition = this.numberBaseTransform.localPosition;
			}
		}
		this.Initialized = true;
	}

	public void SetNumber(long setNumber)
	{
		if (!this.Initialized)
		{
			// Covers SetNumber being called before Unity has run Awake, for example while the
			// object is still inactive.
			this.Awake();
		}
		this.setNumberString = string.Empty + setNumber;
		this.setNumberLength = this.setNumberString.Length;
		for (int i = 1; i <= this.setNumberLength; i++)
		{
			if (!this.numberSprite.ContainsKey(i))
			{
				this.newObject = (UnityEngine.Object.Instantiate(this.numberBase) as GameObject);
				this.numberObject[i] = this.newObject;
				this.numberSprite[i] = this.newObject.GetComponent<SpriteRenderer>();
				this.numberTransform[i] = this.newObject.transform;
				this.numberTransform[i].parent = this.parentTransform;
				this.numberTransform[i].localScale = this.numberBaseTransform.localScale;
				this.numberTransform[i].localPosition = this.numberBaseTransform.localPosition;
			}
			// The sprite name is the stem, an underscore and the digit character, so stem num_big
			// and digit 7 request num_big_7; nothing is cached between calls.
			this.numberSprite[i].sprite = this.spriteManager.GetSprite(this.imageNameBase + "_" + this.setNumberString.Substring(i - 1, 1));
			this.numberObject[i].SetActive(true);
		}
		// Clones beyond the current length stay pooled but hidden, so a shorter number after a
		// longer one shows no stale digits.
		for (int i = this.setNumberLength + 1; i <= this.numberObject.Count; i++)
		{
			this.numberObject[i].SetActive(false);
		}
		if (this.comma)
		{
			this.viewCommaCount = 0;
			// There is one comma per full group of three after the first digit: length 5 gives (5
			// - 1) / 3 = 1.
			this.commaCount = (this.setNumberLength - 1) / 3;
			for (int i = 1; i <= this.commaCount; i++)
			{
				if (!this.commaSprite.ContainsKey(i))
				{
					this.newObject = (UnityEngine.Object.Instantiate(this.numberBase) as GameObject);
					this.commaObject[i] = this.newObject;
					this.commaSprite[i] = this.newObject.GetComponent<SpriteRenderer>();
					this.commaTransform[i] = this.newObject.transform;
					this.commaTransform[i].parent = this.parentTransform;
					this.commaTransform[i].localScale = this.numberBaseTransform.localScale;
					this.commaTransform[i].localPosition = this.numberBaseTransform.localPosition;
				}
				// Every active comma clone requests the stem plus _Comma.
				this.commaSprite[i].sprite = this.spriteManager.GetSprite(this.imageNameBase + "_Comma");
				this.commaObject[i].SetActive(true);
			}
		}
		for (int i = this.commaCount + 1; i <= this.commaObject.Count; i++)
		{
			this.commaObject[i].SetActive(false);
		}
		// z restarts at 0 on every call and rises by one per placed digit or comma, so no two
		// sprites in one layout share a depth.
		this.zIndexCount = 0;
		switch (this.align)
		{
		case ImageNumber2.Align.Left:
			// The first digit's centre lands at x = 0, and later digits step right by numberWidth.
			this.nowX = -this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX += this.numberWidth / 2f;
				this.numberTransform[i].localPosition = new Vector3(this.nowX, 0f, (float)this.zIndexCount);
				this.zIndexCount++;
				this.nowX += this.numberWidth / 2f;
				if (this.comma && this.setNumberLength >= 4)
				{
					// A comma follows digit i when i ends the leading group or any later group of
					// three. For length 5 (5 % 3 == 2) a comma follows i = 2; at i = 5
					// viewCommaCount becomes 2, above commaCount 1, so no trailing comma is
					// placed.
					if ((this.setNumberLength % 3 == 1 && i == 1 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 2 && i == 2 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 0 && i == 3 + 3 * this.viewCommaCount))
					{
						this.viewCommaCount++;
						if (this.commaCount >= this.viewCommaCount)
						{
							this.nowX += this.commaWidth / 2f;
							this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, (float)this.zIndexCount);
							this.zIndexCount++;
							this.nowX += this.commaWidth / 2f;
						}
					}
				}
			}
			break;
		case ImageNumber2.Align.Center:
			// The span is (length - 1) digit widths plus every comma width, and starting half a
			// digit before -total/2 centres the row on x = 0.
			this.totalWidth = this.numberWidth * (float)(this.setNumberLength - 1);
			if (this.comma)
			{
				this.totalWidth += (float)this.commaCount * this.commaWidth;
			}
			this.nowX = -this.totalWidth / 2f - this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX += this.numberWidth / 2f;
				this.numberTransform[i].localPosition = new Vector3(this.nowX, 0f, (float)this.zIndexCount);
				this.zIndexCount++;
				this.nowX += this.numberWidth / 2f;
				if (this.comma && this.setNumberLength >= 4)
				{
					if ((this.setNumberLength % 3 == 1 && i == 1 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 2 && i == 2 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 0 && i == 3 + 3 * this.viewCommaCount))
					{
						this.viewCommaCount++;
						if (this.commaCount >= this.viewCommaCount)
						{
							this.nowX += this.commaWidth / 2f;
							this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, (float)this.zIndexCount);
							this.zIndexCount++;
							this.nowX += this.commaWidth / 2f;
						}
					}
				}
			}
			break;
		case ImageNumber2.Align.Right:
			// The rightmost digit's centre lands at x = 0 and the layout walks left, so z runs 0,
			// -1, -2 and so on, the opposite sign from the other two layouts.
			this.nowX = this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX -= this.numberWidth / 2f;
				this.numberTransform[this.setNumberLength - i + 1].localPosition = new Vector3(this.nowX, 0f, (float)(0 - this.zIndexCount));
				this.zIndexCount++;
				this.nowX -= this.numberWidth / 2f;
				// Here i counts digits from the right, so a comma goes after every third digit;
				// the guard below drops the one after a leading full group.
				if (this.comma && i > 1 && i % 3 == 0)
				{
					this.viewCommaCount++;
					if (this.commaCount >= this.viewCommaCount)
					{
						this.nowX -= this.commaWidth / 2f;
						this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, (float)(0 - this.zIndexCount));
						this.zIndexCount++;
						this.nowX -= this.commaWidth / 2f;
					}
				}
			}
			break;
		}
	}

	public void SetAlpha(float alpha)
	{
		// Keys run 1 to Count because clones are only ever added with consecutive keys, and the
		// colour is reset to white with the given alpha.
		for (int i = 1; i <= this.numberObject.Count; i++)
		{
			this.numberSprite[i].color = new Color(1f, 1f, 1f, alpha);
		}
		for (int i = 1; i <= this.commaObject.Count; i++)
		{
			this.commaSprite[i].color = new Color(1f, 1f, 1f, alpha);
		}
	}

	/// <summary>
	/// This has to be assigned before SetNumber runs, because every digit and comma sprite comes
	/// from its GetSprite.
	/// </summary>
	public SpriteManager spriteManager;

	private GameObject numberBase;

	private Transform numberBaseTransform;

	private Transform TF;

	private Transform parentTransform;

	private string imageNameBase;

	public ImageNumber2.Align align;

	public float numberWidth;

	public bool comma;

	public float commaWidth;

	private GameObject newObject;

	private string[] imageNumberSplited;

	private bool Initialized;

	private string setNumberString;

	private int setNumberLength;

	private int commaCount;

	/// <summary>
	/// This is the z value for the next placed sprite in the current layout.
	/// </summary>
	private int zIndexCount;

	private float nowX;

	private int viewCommaCount;

	private float totalWidth;

	private Dictionary<int, GameObject> numberObject = new Dictionary<int, GameObject>();

	private Dictionary<int, SpriteRenderer> numberSprite = new Dictionary<int, SpriteRenderer>();

	private Dictionary<int, Transform> numberTransform = new Dictionary<int, Transform>();

	private Dictionary<int, GameObject> commaObject = new Dictionary<int, GameObject>();

	private Dictionary<int, SpriteRenderer> commaSprite = new Dictionary<int, SpriteRenderer>();

	private Dictionary<int, Transform> commaTransform = new Dictionary<int, Transform>();

	public enum Align
	{
		Left,
		Center,
		Right
	}
}
