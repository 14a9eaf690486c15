/*
 * Draws a whole number as a row of digit sprites cloned from a hidden "NumberBase" child, with
 * optional thousands-separator comma sprites, all placed under "NumberParent". Awake takes the
 * template's sprite name to get a shared name prefix and fills pools of clones. SetNumber grows
 * those pools when needed, sets each digit sprite's name from its character, hides clones it does
 * not need and places the rest for the chosen alignment. SetAlpha fades every pooled clone. The
 * pools are dictionaries keyed from 1 upward with no gaps, and the loops bounded by Count rely on
 * that.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageNumber2US : MonoBehaviour
{
	private GameObject numberBase;
	private Transform numberBaseTransform;
	private Transform TF;
	private Transform parentTransform;

	private string imageNameBase;

	public Align align;
	public float numberWidth;
	public bool comma;
	public float commaWidth;

	private GameObject newObject;
	private string[] imageNumberSplited;

	private Dictionary<int, GameObject> numberObject = new Dictionary<int, GameObject>();
	private Dictionary<int, UISprite> numberSprite = new Dictionary<int, UISprite>();
	private Dictionary<int, Transform> numberTransform = new Dictionary<int, Transform>();

	private Dictionary<int, GameObject> commaObject = new Dictionary<int, GameObject>();
	private Dictionary<int, UISprite> commaSprite = new Dictionary<int, UISprite>();
	private Dictionary<int, Transform> commaTransform = new Dictionary<int, Transform>();

	/// <summary>
	/// Lets SetNumber run Awake itself when it is called first; the guard stops a later Awake from
	/// building a second pool.
	/// </summary>
	private bool Initialized;

	private string setNumberString;
	private int setNumberLength;

	private int commaCount;
	private int zIndexCount;

	private float nowX;

	private int viewCommaCount;
	private float totalWidth;

	public enum Align
	{
		Left,
		Center,
		Right,
	}

	public void Awake()
	{
		if(Initialized == true) return;

		TF = transform;
		numberBaseTransform = TF.Find("NumberBase");
		numberBase = numberBaseTransform.gameObject;
		numberBase.SetActive(false);
		parentTransform = TF.Find("NumberParent");

		imageNumberSplited = numberBase.GetComponent<UISprite>().spriteName.Split('_');
		imageNameBase = imageNumberSplited[0];
		// The prefix is the template name without its last underscore segment: "Num_Gold_0" gives
		// "Num_Gold", so digit 7 uses "Num_Gold_7" and commas use "Num_Gold_Comma".
		for (int a = 1; a < imageNumberSplited.Length - 1; a++)
		{
			imageNameBase += "_" + imageNumberSplited[a];
		}

		// Five digit clones are made up front; SetNumber adds more for longer numbers.
		for (int a = 1; a <= 5; a++)
		{
			newObject = Instantiate(numberBase) as GameObject;
			numberObject[a] = newObject;
			numberSprite[a] = newObject.GetComponent<UISprite>();
			numberTransform[a] = newObject.transform;
			numberTransform[a].parent = parentTransform;
			numberTransform[a].localScale = numberBaseTransform.localScale;
			numberTransform[a].localPosition = numberBaseTransform.localPosition;
		}
		// Only one comma clone is made here; SetNumber creates any further commas.
		if(comma == true)
		{
			for (int a = 1; a <= 1; a++)
			{
				newObject = Instantiate(numberBase) as GameObject;
				commaObject[a] = newObject;
				commaSprite[a] = newObject.GetComponent<UISprite>();
				commaTransform[a] = newObject.transform;
				commaTransform[a].parent = parentTransform;
				commaTransform[a].localScale = numberBaseTransform.localScale;
				commaTransform[a].localPosition = numberBaseTransform.localPosition;
			}
		}
		Initialized = true;
	}

	public void SetNumber(long setNumber)
	{
		if(Initialized == false) Awake();
		
		// Each character of the decimal string, including a leading minus sign, picks a sprite
		// named prefix + "_" + character.
		setNumberString = string.Empty + setNumber;
		setNumberLength = setNumberString.Length;

		for (int i = 1; i <= setNumberLength; i++)
		{
			if(numberSprite.ContainsKey(i) == false)
			{
				newObject = Instantiate(numberBase) as GameObject;
				numberObject[i] = newObject;
				numberSprite[i] = newObject.GetComponent<UISprite>();
				numberTransform[i] = newObject.transform;
				numberTransform[i].parent = parentTransform;
				numberTransform[i].localScale = numberBaseTransform.localScale;
				numberTransform[i].localPosition = numberBaseTransform.localPosition;
			}
			numberSprite[i].spriteName = imageNameBase + "_" + setNumberString.Substring((i - 1), 1);

			numberObject[i].SetActive(true);
		}

		// Clones past the current length stay pooled but hidden, so the pool never shrinks.
		for (int i = setNumberLength + 1; i <= numberObject.Count; i++)
		{
			numberObject[i].SetActive(false);
		}

		if(comma == true)
		{
			viewCommaCount = 0;
			// One comma for each full group of three digits after the first: (7 - 1) / 3 = 2 for a
			// seven-digit number, and a length of 1 to 3 gives 0.
			commaCount = (setNumberLength - 1) / 3;
			for (int j = 1; j <= commaCount; j++)
			{
				if(commaSprite.ContainsKey(j) == false)
				{
					newObject = Instantiate(numberBase) as GameObject;
					commaObject[j] = newObject;
					commaSprite[j] = newObject.GetComponent<UISprite>();
					commaTransform[j] = newObject.transform;
					commaTransform[j].parent = parentTransform;
					commaTransform[j].localScale = numberBaseTransform.localScale;
					commaTransform[j].localPosition = numberBaseTransform.localPosition;
				}
				commaSprite[j].spriteName = imageNameBase + "_Comma";
				commaObject[j].SetActive(true);
			}
		}

		for (int j = commaCount + 1; j <= commaObject.Count; j++)
		{
			commaObject[j].SetActive(false);
		}

		zIndexCount = 0;
		if (align == Align.Left)
		{
			// Starts half a digit to the left, so the first digit's centre lands at 0 and later
			// digits step right by numberWidth.
			nowX = -numberWidth / 2;
			for (int i = 1; i <= setNumberLength; i++)
			{
				nowX += numberWidth / 2;
				numberTransform[i].localPosition = new Vector3(nowX, 0, zIndexCount);
				zIndexCount++;
				nowX += numberWidth / 2;
				if(comma == true && setNumberLength >= 4)
				{
					// A comma follows digit i when i equals length mod 3 (3 when that is 0) plus a
					// multiple of 3. For 1234567 (7 % 3 == 1) the commas follow digits 1 and 4; at
					// digit 7 viewCommaCount becomes 3, which exceeds commaCount 2, so no comma is
					// placed after the last digit.
					if(((setNumberLength % 3 == 1) && (i == 1 + 3 * viewCommaCount)) 
					   || ((setNumberLength % 3 == 2) && (i == 2 + 3 * viewCommaCount)) 
					   || ((setNumberLength % 3 == 0) && (i == 3 + 3 * viewCommaCount)))
					{
						viewCommaCount++;
						if (viewCommaCount <= commaCount)
						{
							nowX += commaWidth / 2;
							commaTransform[viewCommaCount].localPosition = new Vector3(nowX, 0, zIndexCount);
							zIndexCount++;
							nowX += commaWidth / 2;
						}
					}
				}
			}
		}
		else if (align == Align.Center)
		{
			// Span from the first digit centre to the last, plus comma widths. With length 4,
			// numberWidth 20 and commaWidth 10 the span is 60 + 10 = 70, so the digits land at
			// -35, -5, 15 and 35 and the comma at -20, centred on 0.
			totalWidth = (numberWidth * (setNumberLength - 1));
			if(comma == true) totalWidth += commaCount * commaWidth;
			nowX = -totalWidth / 2 - numberWidth / 2;
			for (int i = 1; i <= setNumberLength; i++)
			{
				nowX += numberWidth / 2;
				numberTransform[i].localPosition = new Vector3(nowX, 0, zIndexCount);
				zIndexCount++;
				nowX += numberWidth / 2;
				if(comma == true && setNumberLength >= 4)
				{
					if(((setNumberLength % 3 == 1) && (i == 1 + 3 * viewCommaCount)) 
					   || ((setNumberLength % 3 == 2) && (i == 2 + 3 * viewCommaCount)) 
					   || ((setNumberLength % 3 == 0) && (i == 3 + 3 * viewCommaCount)))
					{
						viewCommaCount++;
						if (viewCommaCount <= commaCount)
						{
							nowX += commaWidth / 2;
							commaTransform[viewCommaCount].localPosition = new Vector3(nowX, 0, zIndexCount);
							zIndexCount++;
							nowX += commaWidth / 2;
						}
					}
				}
			}
		}
		else if (align == Align.Right)
		{
			// Walks from the last digit leftward and puts it at 0; z is negated so depth also runs
			// the other way.
			nowX = numberWidth / 2;
			for (int i = 1; i <= setNumberLength; i++)
			{
				nowX -= numberWidth / 2;
				numberTransform[setNumberLength - i + 1].localPosition = new Vector3(nowX, 0, -zIndexCount);
				zIndexCount++;
				nowX -= numberWidth / 2;
				// i counts digits from the right, so a comma follows every third digit; for length
				// 6 the comma at i = 6 is skipped because viewCommaCount 2 exceeds commaCount 1.
				if(comma == true && i > 1 && i % 3 == 0) 
				{
					viewCommaCount++;
					if (viewCommaCount <= commaCount)
					{
						nowX -= commaWidth / 2;
						commaTransform[viewCommaCount].localPosition = new Vector3(nowX, 0, -zIndexCount);
						zIndexCount++;
						nowX -= commaWidth / 2;
					}
				}
			}
		}
	}

	public void SetAlpha(float alpha)
	{
		// Walks keys 1..Count, so hidden clones are faded too.
		for (int i = 1; i <= numberObject.Count; i++)
		{
			numberSprite[i].alpha = alpha;
		}
		for (int j = 1; j <= commaObject.Count; j++)
		{
			commaSprite[j].alpha = alpha;
		}
	}}
