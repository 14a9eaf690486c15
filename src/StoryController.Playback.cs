/*
 * Plays a scripted story scene. A caller stores a story ID and a completion callback through the
 * static SetStoryReady, and StoryStart then looks up the scene's UI parts, optionally swaps in
 * story music, and fades in the white cover before the first line. Each row of storyData is a
 * comma-separated line whose columns choose the characters on screen, their faces and
 * highlighting, a voice clip, an enemy sprite, the speaker name and the text. Clicks on the white
 * cover either finish the typing text or advance to the next row, and after the last row StoryEnd
 * fades out, restores the earlier music, runs the callback and destroys the object. Update drives
 * the shared animator every frame, along with random blinking and lip movement tied to the voice.
 */
using UnityEngine;
using Animator = com.dornetro.unityLibraries.L2.Animator;

public partial class StoryController : MonoBehaviour
{
	public class DictionaryStorySetting
	{
		public string title;
		public System.Func<bool> action;
	}

	/// <summary>
	/// Maps a story ID to the music played over it. IDs longer than 15 characters that begin with
	/// "BattleBossStage", such as "BattleBossStage3", get "BGM_Story2". Anything else, including
	/// the bare 15-character prefix, gets an empty string, which StoryStart and StoryEnd read as
	/// keeping the current music. The length check also keeps Substring from throwing on shorter
	/// IDs.
	/// </summary>
	static string GetBGMFileName (string targetStoryId)
	{
		if (targetStoryId.Length > 15 && targetStoryId.Substring (0, 15) == "BattleBossStage")
			return "BGM_Story2";
		
		return string.Empty;
	}
	
	/// <summary>
	/// Scans stage numbers from nowStage up to the total stage count inclusive and returns the
	/// first one with a "BattleBossStage" entry in storyData. For example, with nowStage 4 and
	/// entries only for stages 2 and 6, it returns 6. Returns 0 when no stage in that range has an
	/// entry, and also when nowStage exceeds the total.
	/// </summary>
	public static int GetNextStoryStage (int nowStage)
	{
		int allStageCount = StageSetting.GetTotalStageCount ();
		for (int i=nowStage; i<=allStageCount; i++) {
			if (storyData.ContainsKey ("BattleBossStage" + i))
				return i;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Stores in static fields the story to show and the callback to run at its end. StoryStart
	/// reads viewStoryId, so this must be called first. finishAction is invoked without a null
	/// check after the ending fade.
	/// </summary>
	public static void SetStoryReady (string setStoryId, System.Action setFinishAction)
	{
		isReady = true;
		viewStoryId = setStoryId;
		finishAction = setFinishAction;
	}
	
	/// <summary>
	/// Advances the shared animator with the current time each frame, which drives every fade, the
	/// typing text and the ending; the lip and blink timers count down with Time.deltaTime.
	/// </summary>
	public void Update ()
	{
		animator.Update (Time.time);
		FukatsuLipAnimation ();
		SakuraLipAnimation ();
		SonchoLipAnimation ();
		FukatsuEyeAnimation ();
		SakuraEyeAnimation ();
		SonchoEyeAnimation ();
	}
	
	public void StoryStart ()
	{
		// Clicks are ignored until ViewLine has laid out the first row.
		enableClick = false;
		
		storyId = viewStoryId;
		// Starts at -1 because ViewLine increments before reading, so its first call shows row 0.
		viewLine = -1;
		
		BGMFileName = GetBGMFileName (storyId);
		// The playing track and its volume are saved so that StoryEnd can put them back after the
		// story music.
		if (BGMFileName != string.Empty) {
			beforBGM = com.dornetro.unityLibraries.L2.Sound.GetPlayingBGM ();
			beforBGMVolume = com.dornetro.unityLibraries.L2.Sound.GetPlayingBGMVolume ();
			com.dornetro.unityLibraries.L2.Sound.PlayBGM (
				com.dornetro.unityLibraries.L2.Asset.Load (GetBGMFileName (storyId), typeof(AudioClip)) as AudioClip,
				true,
				0.6f
			);
		}
		
		TF = transform;
		TF.localScale = new Vector3 (1, 1, 1);
		
		// Every path below must exist under this object: Transform.Find returns null for a missing
		// child, and the GetComponent or gameObject access that follows then throws.
		Alpha = TF.Find ("Alpha").GetComponent<UIWidget> ();
		White = TF.Find ("White").GetComponent<UISprite> ();
		TextWindowGO = TF.Find ("Alpha/Camera27/TextWindow").gameObject;
		mainText = TF.Find ("Alpha/Camera27/TextWindow/TextWindow/Label").GetComponent<UILabel> ();
		NameBaseGO = TF.Find ("Alpha/Camera27/TextWindow/NameBase").gameObject;
		nameText = TF.Find ("Alpha/Camera27/TextWindow/NameBase/Label").GetComponent<UILabel> ();
		KyoukaGO = TF.Find ("Alpha/Kyouka").gameObject;
		KyoukaBase = TF.Find ("Alpha/Kyouka/Base").GetComponent<UISprite> ();
		KyoukaEye = TF.Find ("Alpha/Kyouka/Base/Eye").GetComponent<UISprite> ();
		KyoukaEyeblow = TF.Find ("Alpha/Kyouka/Base/Eyeblow").GetComponent<UISprite> ();
		KyoukaHoho = TF.Find ("Alpha/Kyouka/Base/Hoho").GetComponent<UISprite> ();
		KyoukaLip = TF.Find ("Alpha/Kyouka/Base/Lip").GetComponent<UISprite> ();
		KyoukaSoloGO = TF.Find ("Alpha/KyoukaSolo").gameObject;
		KyoukaSoloBase = TF.Find ("Alpha/KyoukaSolo/Base").GetComponent<UISprite> ();
		KyoukaSoloEye = TF.Find ("Alpha/KyoukaSolo/Base/Eye").GetComponent<UISprite> ();
		KyoukaSoloEyeblow = TF.Find ("Alpha/KyoukaSolo/Base/Eyeblow").GetComponent<UISprite> ();
		KyoukaSoloHoho = TF.Find ("Alpha/KyoukaSolo/Base/Hoho").GetComponent<UISprite> ();
		KyoukaSoloLip = TF.Find ("Alpha/KyoukaSolo/Base/Lip").GetComponent<UISprite> ();
		SakuraGO = TF.Find ("Alpha/Sakura").gameObject;
		SakuraBase = TF.Find ("Alpha/Sakura/Base").GetComponent<UISprite> ();
		SakuraEye = TF.Find ("Alpha/Sakura/Base/Eye").GetComponent<UISprite> ();
		SakuraEyeblow = TF.Find ("Alpha/Sakura/Base/Eyeblow").GetComponent<UISprite> ();
		SakuraHoho = TF.Find ("Alpha/Sakura/Base/Hoho").GetComponent<UISprite> ();
		SakuraLip = TF.Find ("Alpha/Sakura/Base/Lip").GetComponent<UISprite> ();
		SakuraSoloGO = TF.Find ("Alpha/SakuraSolo").gameObject;
		SakuraSoloBase = TF.Find ("Alpha/SakuraSolo/Base").GetComponent<UISprite> ();
		SakuraSoloEye = TF.Find ("Alpha/SakuraSolo/Base/Eye").GetComponent<UISprite> ();
		SakuraSoloEyeblow = TF.Find ("Alpha/SakuraSolo/Base/Eyeblow").GetComponent<UISprite> ();
		SakuraSoloHoho = TF.Find ("Alpha/SakuraSolo/Base/Hoho").GetComponent<UISprite> ();
		SakuraSoloLip = TF.Find ("Alpha/SakuraSolo/Base/Lip").GetComponent<UISprite> ();
		SonchoGO = TF.Find ("Alpha/Soncho").gameObject;
		SonchoBase1 = TF.Find ("Alpha/Soncho/Base").GetComponent<UISprite> ();
		SonchoBase = TF.Find ("Alpha/Soncho/Base/Base").GetComponent<UISprite> ();
		SonchoEye = TF.Find ("Alpha/Soncho/Base/Eye").GetComponent<UISprite> ();
		SonchoLip = TF.Find ("Alpha/Soncho/Base/Lip").GetComponent<UISprite> ();
		enemyGO = TF.Find ("Alpha/EnemySS").gameObject;
		
		// The full-screen White sprite is the click target for the whole scene.
		com.dornetro.unityLibraries.L2.ClickEvent.SetOnClickEvent (TF.Find ("White"), () => {
			Click ();
		});
		
		// Characters, text window and enemy all start hidden and the cover transparent, so that
		// ViewLine and CharacterChangeAnimation fade in only what each row uses.
		TextWindowGO.SetActive (false);
		NameBaseGO.SetActive (false);
		KyoukaGO.SetActive (false);
		KyoukaSoloGO.SetActive (false);
		SakuraGO.SetActive (false);
		SakuraSoloGO.SetActive (false);
		SonchoGO.SetActive (false);
		enemyGO.SetActive (false);
		White.alpha = 0;
		
		isReady = false;
		isEnable = true;
		ViewStep1 ();
	}
	
	void ViewStep1 ()
	{
		// Fades the White cover in through the per-step callback; on completion ViewLine shows row
		// 0.
		animator.Add ("View", 1f, 0f, 0f, 0.5f, Animator.Animation.Linear, null, null, (float r) => {
			White.alpha = r;
		}, () => {
			ViewLine ();
		});
	}
	
	/// <summary>
	/// Shows the next row of the current story, or starts the ending when the rows run out. A row
	/// is split on commas and trimmed, so it needs at least 19 fields (indices 0 to 18), and no
	/// field, the text included, may contain a comma. Column 0 holds Kyouka's face and column 1
	/// Sakura's. Only 0 set means Kyouka alone, only 1 set means Sakura alone, both set means a
	/// duet, and neither means no character. Columns 2 and 3 pick their base sprites.
	/// </summary>
	void ViewLine ()
	{
		viewLine++;
		// Past the last row, clicks stay off while the ending fade runs.
		if (storyData [storyId].Length <= viewLine) {
			enableClick = false;
			StoryEnd ();
			return;
		}
		
		TextWindowGO.SetActive (true);

		string[] storySettingLine = storyData [storyId] [viewLine].Split (new char[] {','});
		for (int i=0; i<storySettingLine.Length; i++)
			storySettingLine [i] = storySettingLine [i].Trim ();
		
		// Column 15 is the speaker name; an empty one hides the name plate.
		if (storySettingLine [15] != string.Empty) {
			nameText.text = storySettingLine [15];
			NameBaseGO.SetActive (true);
		} else {
			NameBaseGO.SetActive (false);
		}
		
		ViewMainText (storySettingLine);
		
		if (storySettingLine [0] != string.Empty 
			&& storySettingLine [1] == string.Empty) {
			// Fukatsu
			newCharacterStatus = "Fukatsu";
			
			FukatsuFace = storySettingLine [0];
			KyoukaSoloBase.spriteName = "KyoukaBase_" + storySettingLine [2];
			KyoukaSoloEye.spriteName = "Kyouka_" + FukatsuFace + "_Eye";
			KyoukaSoloEyeblow.spriteName = "Kyouka_" + FukatsuFace + "_Eyeblow";
			KyoukaSoloHoho.spriteName = "Kyouka_" + FukatsuFace + "_Hoho";
			KyoukaSoloLip.spriteName = "Kyouka_" + FukatsuFace + "_Lip";
		} else if (storySettingLine [1] != string.Empty
			&& storySettingLine [0] == string.Empty) {
			// Sakura
			newCharacterStatus = "Sakura";
			
			SakuraFace = storySettingLine [1];
			SakuraSoloBase.spriteName = "SakuraBase_" + storySettingLine [3];
			SakuraSoloEye.spriteName = "Sakura_" + SakuraFace + "_Eye";
			SakuraSoloEyeblow.spriteName = "Sakura_" + SakuraFace + "_Eyeblow";
			SakuraSoloHoho.spriteName = "Sakura_" + SakuraFace + "_Hoho";
			SakuraSoloLip.spriteName = "Sakura_" + SakuraFace + "_Lip";
		} else if (storySettingLine [1] != string.Empty
			&& storySettingLine [0] != string.Empty) {
			// Duet
			newCharacterStatus = "Duet";
			
			FukatsuFace = storySettingLine [0];
			KyoukaBase.spriteName = "KyoukaBase_" + storySettingLine [2];
			KyoukaEye.spriteName = "Kyouka_" + FukatsuFace + "_Eye";
			KyoukaEyeblow.spriteName = "Kyouka_" + FukatsuFace + "_Eyeblow";
			KyoukaHoho.spriteName = "Kyouka_" + FukatsuFace + "_Hoho";
			KyoukaLip.spriteName = "Kyouka_" + FukatsuFace + "_Lip";
			SakuraFace = storySettingLine [1];
			SakuraBase.spriteName = "SakuraBase_" + storySettingLine [3];
			SakuraEye.spriteName = "Sakura_" + SakuraFace + "_Eye";
			SakuraEyeblow.spriteName = "Sakura_" + SakuraFace + "_Eyeblow";
			SakuraHoho.spriteName = "Sakura_" + SakuraFace + "_Hoho";
			SakuraLip.spriteName = "Sakura_" + SakuraFace + "_Lip";
			
			// In a duet, columns 6 and 7 set who is lit: "1" keeps full colour, and any other
			// value greys that character to half brightness.
			KyoukaBase.color = (storySettingLine [6] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			KyoukaEye.color = (storySettingLine [6] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			KyoukaEyeblow.color = (storySettingLine [6] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			KyoukaHoho.color = (storySettingLine [6] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			KyoukaLip.color = (storySettingLine [6] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SakuraBase.color = (storySettingLine [7] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SakuraEye.color = (storySettingLine [7] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SakuraEyeblow.color = (storySettingLine [7] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SakuraHoho.color = (storySettingLine [7] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SakuraLip.color = (storySettingLine [7] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			
			// Stacking also follows column 6, but only "0" sends Kyouka behind; an empty or other
			// value puts her in front at depth 10.
			if (storySettingLine [6] == "0") { 
				KyoukaBase.depth = 5;
				SakuraBase.depth = 10;
			} else {
				KyoukaBase.depth = 10;
				SakuraBase.depth = 5;
			}
		} else {
			// None
			newCharacterStatus = "None";
		}
		// Column 8 is the third character's face. When it is set, that character is shown and the
		// pair move apart to -70 and 90 to leave room; otherwise both stay centred.
		if (storySettingLine [8] != string.Empty) {
			string fileHeader = "Soncho";
			// Story FarmLV_62 swaps in Captain sprites and enlarges and lowers the base; other
			// stories only reset the sprite name, leaving scale and position as they were.
			if (storyId == "FarmLV_62") {
				fileHeader = "Captain";
				SonchoBase1.spriteName = "CaptainBase";
				SonchoBase1.transform.localScale = new Vector3 (1.15f, 1.15f, 1f);
				SonchoBase1.transform.localPosition = new Vector3 (0, -56f, 0);
			} else {
				SonchoBase1.spriteName = "SonchoBase";
			}
			
			SonchoFace = storySettingLine [8];
			SonchoBase.spriteName = fileHeader + "_" + SonchoFace + "_Base";
			SonchoEye.spriteName = fileHeader + "_" + SonchoFace + "_Eye";
			SonchoLip.spriteName = fileHeader + "_" + SonchoFace + "_Lip";
			
			// Column 10 lights this character with "1" and raises it to depths 15 and 16, above
			// the pair's 5 and 10; otherwise it is greyed and drops to depths 2 and 3, behind
			// them.
			SonchoBase1.color = (storySettingLine [10] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SonchoBase.color = (storySettingLine [10] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SonchoEye.color = (storySettingLine [10] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			SonchoLip.color = (storySettingLine [10] == "1") ? new Color (1.0f, 1.0f, 1.0f) : new Color (0.5f, 0.5f, 0.5f);
			if (storySettingLine [10] == "1") {
				SonchoBase1.depth = 15;
				SonchoBase.depth = 16;
				SonchoEye.depth = 16;
				SonchoLip.depth = 16;
			} else {
				SonchoBase1.depth = 2;
				SonchoBase.depth = 3;
				SonchoEye.depth = 3;
				SonchoLip.depth = 3;
			}

			KyoukaBase.transform.localPosition = new Vector3 (-70f, 0f, 0f);
			SakuraBase.transform.localPosition = new Vector3 (90f, 0f, 0f);
			
			newSonchoStatus = true;
		} else {
			KyoukaBase.transform.localPosition = new Vector3 (0f, 0f, 0f);
			SakuraBase.transform.localPosition = new Vector3 (0f, 0f, 0f);
			
			newSonchoStatus = false;
		}
		
		// Must run before beforCharacterStatus is overwritten, since it compares the previous
		// layout with the new one.
		CharacterChangeAnimation ();
		
		beforCharacterStatus = newCharacterStatus;
		
		// Channel 6 carries the row's voice clip from column 14. The previous clip is stopped
		// first so that lip movement, which watches this channel, does not continue on an old
		// clip.
		com.dornetro.unityLibraries.L2.Sound.StopSE (6);
		if (storySettingLine [14] != string.Empty)
			com.dornetro.unityLibraries.L2.Sound.PlaySE (com.dornetro.unityLibraries.L2.Asset.Load (storySettingLine [14], typeof(AudioClip)) as AudioClip, 6, 1.0f);
		
		// Columns 4, 5 and 9 start lip movement for each character; a wait of 0.1 with the open
		// flag set makes the first change a close after 0.1 seconds.
		if (storySettingLine [4] == "1") {
			FukatsuLipAnimationFlag = true;
			FukatsuLipOpenFlag = true;
			FukatsuLipAnimationWait = 0.1f;
		} else {
			FukatsuLipAnimationFlag = false;
		}
		if (storySettingLine [5] == "1") {
			SakuraLipAnimationFlag = true;
			SakuraLipOpenFlag = true;
			SakuraLipAnimationWait = 0.1f;
		} else {
			SakuraLipAnimationFlag = false;
		}
		if (storySettingLine [9] == "1") {
			SonchoLipAnimationFlag = true;
			SonchoLipOpenFlag = true;
			SonchoLipAnimationWait = 0.1f;
		} else {
			SonchoLipAnimationFlag = false;
		}
		
		// Column 11 names an enemy whose "_wait_ssa" asset lends its animation to the shared enemy
		// sprite, placed at the x and y from columns 12 and 13; float.Parse throws if those are
		// empty or not numbers.
		if (storySettingLine [11] != string.Empty) {
			enemyGO.GetComponent<SsSprite> ().Animation = (com.dornetro.unityLibraries.L2.Asset.Load (storySettingLine [11] + "_wait_ssa", typeof(GameObject)) as GameObject).GetComponent<SsSprite> ().Animation;
			enemyGO.transform.localPosition = new Vector3 (float.Parse (storySettingLine [12]), float.Parse (storySettingLine [13]), 0f);
			enemyGO.SetActive (true);
		} else {
			enemyGO.SetActive (false);
		}
		
		// Clicks are allowed only once the row is fully laid out.
		enableClick = true;
	}
	
	/// <summary>
	/// Clears the label, applies alignment and font size, and starts typing from step 0. Typing
	/// still scheduled from the previous row is cancelled first so that two chains never write to
	/// the label. int.Parse on column 16 throws if it is not a number.
	/// </summary>
	void ViewMainText (string[] storySettingLine)
	{
		// React:17 Fontsize:16 Alignment:18
		animator.Cancel ("MainTextAnimation");
		mainText.text = string.Empty;
		if (storySettingLine [18] == "Center")
			mainText.pivot = UIWidget.Pivot.Center;
		else
			mainText.pivot = UIWidget.Pivot.TopLeft;
		mainText.fontSize = int.Parse (storySettingLine [16]);
		mainTextAnimatingFlag = true;
		mainTextString = storySettingLine [17];
		mainTextAnimationStep = 0;
		MainTextAnimation ();
	}
	
	/// <summary>
	/// Shows one more character each round and reschedules itself through the animator while text
	/// remains. When the newest visible character is "[", seven more are revealed at once so that
	/// an NGUI colour tag such as "[ff0000]" never shows half-typed: for "Hi[ff0000]X", step 3
	/// gives "Hi[", jumps to 10 and shows "Hi[ff0000]". Both clamps keep Substring within the
	/// string.
	/// </summary>
	void MainTextAnimation ()
	{
		mainTextAnimationStep++;
		if (mainTextAnimationStep > mainTextString.Length)
			mainTextAnimationStep = mainTextString.Length;
		
		viewText = mainTextString.Substring (0, mainTextAnimationStep);
		
		if (viewText.Length > 0 && viewText.Substring (viewText.Length - 1, 1) == "[")
			mainTextAnimationStep += 7;
		if (mainTextAnimationStep > mainTextString.Length)
			mainTextAnimationStep = mainTextString.Length;
		
		viewText = mainTextString.Substring (0, mainTextAnimationStep);
		
		mainText.text = viewText;
		
		if (mainTextAnimationStep >= mainTextString.Length) // Finish
			mainTextAnimatingFlag = false;
		else
			animator.Add ("MainTextAnimation", 0.01f, 0f, 0f, 0f, Animator.Animation.Empty, null, null, null, () => {
				MainTextAnimation ();
			});
	}
	
	/// <summary>
	/// Only moves the step to the end. The MainTextAnimation call already scheduled then clamps it,
	/// shows the whole text and clears mainTextAnimatingFlag, so the text completes on that next
	/// tick rather than here.
	/// </summary>
	void MainTextAnimationForceFinish ()
	{
		mainTextAnimationStep = mainTextString.Length;
	}
	
	/// <summary>
	/// Fades the third character in or out on its own whenever its presence changes. Then, if the
	/// main layout changed, it fades out the old layout and fades in the new one, and the old
	/// layout's completion callback deactivates its objects.
	/// </summary>
	void CharacterChangeAnimation ()
	{
		if (beforSonchoStatus == true && newSonchoStatus == false) {
			animator.Add ("beforCharacterAlpha", 0.2f, 0f, 1f, 0f, Animator.Animation.Linear, null, null, (float r) => {
				SonchoBase1.alpha = r;
			}, () => {
				SonchoGO.SetActive (false);
			});
			beforSonchoStatus = false;
		} else if (beforSonchoStatus == false && newSonchoStatus == true) {
			SonchoBase1.alpha = 0f;
			SonchoGO.SetActive (true);
			animator.Add ("newCharacterAlpha", 0.2f, 0f, 0f, 1f, Animator.Animation.Linear, null, null, (float r) => {
				SonchoBase1.alpha = r;
			}, null);
			beforSonchoStatus = true;
		}
		
		// An unchanged layout stays on screen with no fade; ViewLine has already swapped its face
		// sprites.
		if (beforCharacterStatus == newCharacterStatus)
			return;
		
		// Both named fades are forced to finish before being reused. This includes a
		// third-character fade started just above, since it shares these names.
		animator.ForceFinish ("beforCharacterAlpha");
		animator.ForceFinish ("newCharacterAlpha");
		if (beforCharacterStatus == "Fukatsu") {
			animator.Add ("beforCharacterAlpha", 0.2f, 0f, 1f, 0f, Animator.Animation.Linear, null, null, (float r) => {
				KyoukaSoloBase.alpha = r;
			}, () => {
				KyoukaSoloGO.SetActive (false);
			});
		} else if (beforCharacterStatus == "Sakura") {
			animator.Add ("beforCharacterAlpha", 0.2f, 0f, 1f, 0f, Animator.Animation.Linear, null, null, (float r) => {
				SakuraSoloBase.alpha = r;
			}, () => {
				SakuraSoloGO.SetActive (false);
			});
		} else if (beforCharacterStatus == "Duet") {
			animator.Add ("beforCharacterAlpha", 0.2f, 0f, 1f, 0f, Animator.Animation.Linear, null, null, (float r) => {
				KyoukaBase.alpha = r;
				SakuraBase.alpha = r;
			}, () => {
				KyoukaGO.SetActive (false);
				SakuraGO.SetActive (false);
			});
		}
		
		if (newCharacterStatus == "Fukatsu") {
			KyoukaSoloGO.SetActive (true);
			KyoukaSoloBase.alpha = 0f;
			animator.Add ("newCharacterAlpha", 0.2f, 0f, 0f, 1f, Animator.Animation.Linear, null, null, (float r) => {
				KyoukaSoloBase.alpha = r;
			}, null);
		} else if (newCharacterStatus == "Sakura") {
			SakuraSoloGO.SetActive (true);
			SakuraSoloBase.alpha = 0f;
			animator.Add ("newCharacterAlpha", 0.2f, 0f, 0f, 1f, Animator.Animation.Linear, null, null, (float r) => {
				SakuraSoloBase.alpha = r;
			}, null);
		} else if (newCharacterStatus == "Duet") {
			KyoukaGO.SetActive (true);
			KyoukaBase.alpha = 0f;
			SakuraGO.SetActive (true);
			SakuraBase.alpha = 0f;
			animator.Add ("newCharacterAlpha", 0.2f, 0f, 0f, 1f, Animator.Animation.Linear, null, null, (float r) => {
				KyoukaBase.alpha = r;
				SakuraBase.alpha = r;
			}, null);
		}

	}
	
	/// <summary>
	/// Blinks on a random timer: the eye stays closed for 0.05 to 0.1 seconds, then opens.
	/// Random.Range(0, 5) is 0 in one case out of five, which gives a quick 0.1-second gap for a
	/// double blink; otherwise the gap is 1.5 to 3 seconds. Only the duet eye sprite is changed.
	/// </summary>
	void FukatsuEyeAnimation ()
	{
		FukatsuEyeAnimationWait -= Time.deltaTime;
		if (FukatsuEyeAnimationWait > 0f)
			return;
		
		if (FukatsuEyeOpenFlag) {
			KyoukaEye.spriteName = "Kyouka_" + FukatsuFace + "_EyeClose";
			FukatsuEyeOpenFlag = false;
			FukatsuEyeAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			KyoukaEye.spriteName = "Kyouka_" + FukatsuFace + "_Eye";
			FukatsuEyeOpenFlag = true;
			if (Random.Range (0, 5) == 0)
				FukatsuEyeAnimationWait = 0.1f;
			else
				FukatsuEyeAnimationWait = Random.Range (1.5f, 3f);
		}
	}
	
	/// <summary>
	/// Same blink timing as FukatsuEyeAnimation, applied to Sakura's duet eye sprite.
	/// </summary>
	void SakuraEyeAnimation ()
	{
		SakuraEyeAnimationWait -= Time.deltaTime;
		if (SakuraEyeAnimationWait > 0f)
			return;
		
		if (SakuraEyeOpenFlag) {
			SakuraEye.spriteName = "Sakura_" + SakuraFace + "_EyeClose";
			SakuraEyeOpenFlag = false;
			SakuraEyeAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			SakuraEye.spriteName = "Sakura_" + SakuraFace + "_Eye";
			SakuraEyeOpenFlag = true;
			if (Random.Range (0, 5) == 0)
				SakuraEyeAnimationWait = 0.1f;
			else
				SakuraEyeAnimationWait = Random.Range (1.5f, 3f);
		}
	}
	
	/// <summary>
	/// Same blink timing, using the Captain sprites in FarmLV_62 as ViewLine does.
	/// </summary>
	void SonchoEyeAnimation ()
	{
		SonchoEyeAnimationWait -= Time.deltaTime;
		if (SonchoEyeAnimationWait > 0f)
			return;
		
		string fileHeader = "Soncho";
		if (storyId == "FarmLV_62") {
			fileHeader = "Captain";
		}
		
		if (SonchoEyeOpenFlag) {
			SonchoEye.spriteName = fileHeader + "_" + SonchoFace + "_EyeClose";
			SonchoEyeOpenFlag = false;
			SonchoEyeAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			SonchoEye.spriteName = fileHeader + "_" + SonchoFace + "_Eye";
			SonchoEyeOpenFlag = true;
			if (Random.Range (0, 5) == 0)
				SonchoEyeAnimationWait = 0.1f;
			else
				SonchoEyeAnimationWait = Random.Range (1.5f, 3f);
		}
	}
	
	/// <summary>
	/// Flaps the lip while channel 6 still plays; once it stops, the flag is cleared and the open
	/// sprite restored. Closed lasts 0.05 to 0.1 seconds and open 0.15 to 0.4 seconds.
	/// </summary>
	void FukatsuLipAnimation ()
	{
		if (FukatsuLipAnimationFlag == false)
			return;
		
		if (com.dornetro.unityLibraries.L2.Sound.IsPlayingSE (6) == false) {
			FukatsuLipAnimationFlag = false;
			KyoukaLip.spriteName = "Kyouka_" + FukatsuFace + "_Lip";
			return;
		}
			
		FukatsuLipAnimationWait -= Time.deltaTime;
		if (FukatsuLipAnimationWait > 0f)
			return;
		
		if (FukatsuLipOpenFlag) {
			KyoukaLip.spriteName = "Kyouka_" + FukatsuFace + "_LipClose";
			FukatsuLipOpenFlag = false;	
			FukatsuLipAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			KyoukaLip.spriteName = "Kyouka_" + FukatsuFace + "_Lip";
			FukatsuLipOpenFlag = true;	
			FukatsuLipAnimationWait = Random.Range (0.15f, 0.4f);
		}
	}
	
	/// <summary>
	/// Same lip cycle as FukatsuLipAnimation, for Sakura.
	/// </summary>
	void SakuraLipAnimation ()
	{
		if (SakuraLipAnimationFlag == false)
			return;
		
		if (com.dornetro.unityLibraries.L2.Sound.IsPlayingSE (6) == false) {
			SakuraLipAnimationFlag = false;
			SakuraLip.spriteName = "Sakura_" + SakuraFace + "_Lip";
			return;
		}
			
		SakuraLipAnimationWait -= Time.deltaTime;
		if (SakuraLipAnimationWait > 0f)
			return;
		
		if (SakuraLipOpenFlag) {
			SakuraLip.spriteName = "Sakura_" + SakuraFace + "_LipClose";
			SakuraLipOpenFlag = false;	
			SakuraLipAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			SakuraLip.spriteName = "Sakura_" + SakuraFace + "_Lip";
			SakuraLipOpenFlag = true;	
			SakuraLipAnimationWait = Random.Range (0.15f, 0.4f);
		}
	}
	
	/// <summary>
	/// Same lip cycle, choosing Soncho or Captain sprites by story ID.
	/// </summary>
	void SonchoLipAnimation ()
	{
		if (SonchoLipAnimationFlag == false)
			return;
		
		string fileHeader = "Soncho";
		if (storyId == "FarmLV_62") {
			fileHeader = "Captain";
		}
		
		if (com.dornetro.unityLibraries.L2.Sound.IsPlayingSE (6) == false) {
			SonchoLipAnimationFlag = false;
			SonchoLip.spriteName = fileHeader + "_" + SonchoFace + "_Lip";
			return;
		}
			
		SonchoLipAnimationWait -= Time.deltaTime;
		if (SonchoLipAnimationWait > 0f)
			return;
		
		if (SonchoLipOpenFlag) {
			SonchoLip.spriteName = fileHeader + "_" + SonchoFace + "_LipClose";
			SonchoLipOpenFlag = false;	
			SonchoLipAnimationWait = Random.Range (0.05f, 0.1f);
		} else {
			SonchoLip.spriteName = fileHeader + "_" + SonchoFace + "_Lip";
			SonchoLipOpenFlag = true;	
			SonchoLipAnimationWait = Random.Range (0.15f, 0.4f);
		}
	}
	
	/// <summary>
	/// A click during typing only completes the text; the next click advances to the following row.
	/// </summary>
	void Click ()
	{
		if (enableClick == false)
			return;
		
		if (mainTextAnimatingFlag == true) {
			MainTextAnimationForceFinish ();
			return;
		}
		
		ViewLine ();
	}
	
	/// <summary>
	/// Fades the whole scene through the End animation. It then restores the earlier music at its
	/// saved volume if story music was played, runs the caller's callback and destroys this object.
	/// </summary>
	void StoryEnd ()
	{
		animator.Add ("End", 0.5f, 0f, 1f, 0f, Animator.Animation.Linear, null, null, (float r) => {
			White.alpha = r / 2;
			Alpha.alpha = r;
		}, () => {
			
			if (BGMFileName != string.Empty) {
				float targetVolume = beforBGMVolume;
				com.dornetro.unityLibraries.L2.Sound.PlayBGM (beforBGM, true, targetVolume);
			}
			
			finishAction ();
			isEnable = false;
			
			Destroy (this.gameObject);
		});
	}
}
