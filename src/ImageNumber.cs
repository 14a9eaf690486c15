/*
 * Draws a whole number as a row of digit sprites, with optional thousands commas, using clones of
 * a hidden template child laid out left, center or right aligned. Initialize must run once first:
 * it derives a name stem from the template's sprite, finds the ten digit sprites and the comma
 * sprite in the passed array, and pre-builds digit and comma clones under the parent transform.
 * SetNumber then assigns sprites, grows the clone pools on demand, hides unused clones and
 * positions the rest. SetAlpha tints every pooled clone, and the pools never shrink.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;

public class ImageNumber : MonoBehaviour
{
	public void Initialize(Sprite[] sprites)
	{
		// A non-null digit sprite table marks the component as set up, so repeat calls return at
		// once and add no more clones.
		if (this.numberSpriteImage != null)
		{
			return;
		}
		this.TF = base.transform;
		this.numberBaseTransform = this.TF.Find("NumberBase");
		this.numberBase = this.numberBaseTransform.gameObject;
		// The template is hidden so only its clones show; the clones copy that inactive state,
		// which is why SetNumber activates each clone it uses.
		this.numberBase.SetActive(false);
		this.parentTransform = this.TF.Find("NumberParent");
		// The stem is the sprite name minus its last underscore segment: a template sprite named
		// num_big_3 gives num_big, and digits are then looked up as num_big_0 to num_big_9.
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
		this.numberSpriteImage = new Sprite[10];
		int j;
		for (j = 0; j <= 9; j++)
		{
			// Array.Find runs the predicate immediately, so the shared j is read at its current
			// value; a digit with no matching sprite leaves a null entry.
			this.numberSpriteImage[j] = Array.Find<Sprite>(sprites, (Sprite sprite) => sprite.name.Equals(this.imageNameBase + "_" + j));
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
			// The comma sprite is looked up as the stem plus _Comma.
			this.commaSpriteImage = Array.Find<Sprite>(sprites, (Sprite sprite) => sprite.name.Equals(this.imageNameBase + "_Comma"));
		}
	}

	public void SetNumber(long setNumber)
	{
		// Without Initialize the sprite table is null, so this logs an error and leaves the
		// display as it was.
		if (this.numberSpriteImage == null)
		{
			Debug.LogError("オブジェクト" + base.gameObject.name + "のImageNumbetが初期化されていません");
			return;
		}
		// Key i of every pool corresponds to the i-th character from the left of the number's
		// decimal string.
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
			// Each character is parsed to an int to index the ten-entry sprite table, so every
			// character must be a digit 0 to 9.
			this.numberSprite[i].sprite = this.numberSpriteImage[int.Parse(this.setNumberString.Substring(i - 1, 1))];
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
			// There is one comma for each full group of three after the first digit: length 7
			// gives (7 - 1) / 3 = 2, and length 3 gives 0.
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
				this.commaSprite[i].sprite = this.commaSpriteImage;
				this.commaObject[i].SetActive(true);
			}
		}
		for (int i = this.commaCount + 1; i <= this.commaObject.Count; i++)
		{
			this.commaObject[i].SetActive(false);
		}
		switch (this.align)
		{
		case ImageNumber.Align.Left:
			// Left alignment puts the first digit's centre at x = 0 and steps right by
			// numberWidth, adding commaWidth wherever a comma sits.
			this.nowX = -this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX += this.numberWidth / 2f;
				this.numberTransform[i].localPosition = new Vector3(this.nowX, 0f, 0f);
				this.nowX += this.numberWidth / 2f;
				if (this.comma && this.setNumberLength >= 4)
				{
					// A comma follows digit i when i ends the leading group (length % 3 digits, or
					// 3 when that is 0) or any later group of three. For length 7, commas follow i
					// = 1 and i = 4; at i = 7 viewCommaCount reaches 3, above commaCount 2, so the
					// guard places no trailing comma.
					if ((this.setNumberLength % 3 == 1 && i == 1 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 2 && i == 2 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 0 && i == 3 + 3 * this.viewCommaCount))
					{
						this.viewCommaCount++;
						if (this.commaCount >= this.viewCommaCount)
						{
							this.nowX += this.commaWidth / 2f;
							this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, 0f);
							this.nowX += this.commaWidth / 2f;
						}
					}
				}
			}
			break;
		case ImageNumber.Align.Center:
			// The span from the first to the last digit centre is (length - 1) digit widths plus
			// every comma width. Starting half a digit before -total/2 puts the first centre at
			// -total/2 and the last at +total/2: numberWidth 10 with three digits and no commas
			// gives -10, 0, 10.
			this.totalWidth = this.numberWidth * (float)(this.setNumberLength - 1);
			if (this.comma)
			{
				this.totalWidth += (float)this.commaCount * this.commaWidth;
			}
			this.nowX = -this.totalWidth / 2f - this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX += this.numberWidth / 2f;
				this.numberTransform[i].localPosition = new Vector3(this.nowX, 0f, 0f);
				this.nowX += this.numberWidth / 2f;
				if (this.comma && this.setNumberLength >= 4)
				{
					if ((this.setNumberLength % 3 == 1 && i == 1 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 2 && i == 2 + 3 * this.viewCommaCount) || (this.setNumberLength % 3 == 0 && i == 3 + 3 * this.viewCommaCount))
					{
						this.viewCommaCount++;
						if (this.commaCount >= this.viewCommaCount)
						{
							this.nowX += this.commaWidth / 2f;
							this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, 0f);
							this.nowX += this.commaWidth / 2f;
						}
					}
				}
			}
			break;
		case ImageNumber.Align.Right:
			// Right alignment places the last digit's centre at x = 0 and walks left. Because i
			// counts digits from the right here, a comma goes after every third digit, and for
			// length 3 the comma at i = 3 is skipped because commaCount is 0.
			this.nowX = this.numberWidth / 2f;
			for (int i = 1; i <= this.setNumberLength; i++)
			{
				this.nowX -= this.numberWidth / 2f;
				this.numberTransform[this.setNumberLength - i + 1].localPosition = new Vector3(this.nowX, 0f, 0f);
				this.nowX -= this.numberWidth / 2f;
				if (this.comma && i > 1 && i % 3 == 0)
				{
					this.viewCommaCount++;
					if (this.commaCount >= this.viewCommaCount)
					{
						this.nowX -= this.commaWidth / 2f;
						this.commaTransform[this.viewCommaCount].localPosition = new Vector3(this.nowX, 0f, 0f);
						this.nowX -= this.commaWidth / 2f;
					}
				}
			}
			break;
		}
	}

	public void SetAlpha(float alpha)
	{
		// Looping 1 to Count matches the keys, because clones are only ever added with consecutive
		// keys starting at 1. The colour is reset to white with the given alpha.
		for (int i = 1; i <= this.numberObject.Count; i++)
		{
			this.numberSprite[i].color = new Color(1f, 1f, 1f, alpha);
		}
		for (int i = 1; i <= this.commaObject.Count; i++)
		{
			this.commaSprite[i].color = new Color(1f, 1f, 1f, alpha);
		}
	}

	private GameObject numberBase;

	private Transform numberBaseTransform;

	private Transform TF;

	private Transform parentTransform;

	private Sprite[] numberSpriteImage;

	private string imageNameBase;

	public ImageNumber.Align align;

	/// <summary>
	/// Distance between neighbouring digit centres, in the parent's local units.
	/// </summary>
	public float numberWidth;

	public bool comma;

	/// <summary>
	/// Extra horizontal space that a comma adds between two digits.
	/// </summary>
	public float commaWidth;

	private Sprite commaSpriteImage;

	private GameObject newObject;

	private string[] imageNumberSplited;

	private string setNumberString;

	private int setNumberLength;

	private int commaCount;

	private float nowX;

	/// <summary>
	/// Counts the commas met so far in one layout pass; it selects which comma clone to place next.
	/// </summary>
	private int viewCommaCount;

	private float totalWidth;

	/// <summary>
	/// The three digit dictionaries share keys, holding the object, renderer and transform of the
	/// same clone.
	/// </summary>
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
