/*
 * Drives a timed special-attack presentation on this object's transform: up to six stacked cut-in
 * panels, an optional count badge, a blackout, one to three attack effects chosen by name, and
 * closing callbacks. StartSpecialAttackEffect reads the static inputs allCutIn, cutInImages and
 * effectName. It looks up per-effect timings in EffectSetting and per-slot positions and delays in
 * CutSetting, then queues its steps through AddWaitTask, with every later step offset by the delay
 * of the last cut-in slot. SetEnemyDeadAnimation and CrushingEffect queue their own sprites under
 * the same parent, independent of that sequence. The Dummy child is hidden in Awake, shown while a
 * sequence runs, and hidden again at finish or when a pause clears the tasks and invokes the
 * stored cancel callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpecialAttackManager : com.dornetro.unityLibraries.L2_MonoBehaviour {

	/// <summary>
	/// Cached in Awake from this component's transform. Every spawned effect, cut-in and counter is
	/// parented under it, and the Dummy child is found through it.
	/// </summary>
	Transform TF;

	/// <summary>
	/// Holds the cancel callback from the latest StartSpecialAttackEffect call. It starts as an
	/// empty delegate, so a pause before any start invokes a no-op rather than a null delegate.
	/// Each new call replaces it, so a pause runs only the newest sequence's callback.
	/// </summary>
	System.Action _cancelAction = delegate () {};
	
	/// <summary>
	/// Character names to cut in, in display order. Fill it before StartSpecialAttackEffect with at
	/// least one entry, because a count of zero would look up CutSetting key 0, which does not
	/// exist. Its Count is read again when the count badge task fires.
	/// </summary>
	public static List<String> allCutIn;
	/// <summary>
	/// Maps each name in allCutIn to the base sprite shown behind that cut-in. It is indexed only
	/// when each cut-in task fires, so a missing key throws then, not at scheduling time.
	/// </summary>
	public static Dictionary<String,String> cutInImages;
	/// <summary>
	/// Keys into EffectSetting. Entry 0 is the main effect; entries 1 and 2 are extra effects used
	/// when two or more cut-ins are shown. It therefore needs at least min(cut-in count, 3)
	/// entries.
	/// </summary>
	public static List<String> effectName;

	/// <summary>
	/// Per-effect timing and spawn logic, keyed by the names in effectName. fireWait is added to
	/// the last cut-in delay to give the spawn time, and impactWait is added on top of that for
	/// onEffectAction. Each effectAction plays a sound, instantiates its prefab under the given
	/// transform at scale 1, and returns the objects it made so the caller can destroy them 3 s
	/// later. These delegates sit in a static initializer, so they use the TF parameter rather than
	/// the instance field, and they queue follow-up steps through the passed L2MB.
	/// </summary>
	private static Dictionary<String,SpecialAttackEffectSettingBase> EffectSetting = new Dictionary<string, SpecialAttackEffectSettingBase>(){

		{"Water_ray",new SpecialAttackEffectSettingBase(){
			fireWait = 1.7f,impactWait = 0.2f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				// Single-object pattern used by most entries: play the sound, create one instance
				// at local (300,0,-1), and return it alone.
				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se001",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Water_ray",typeof(GameObject)) as GameObject) as GameObject;
				// The parent is assigned first so that the localScale and localPosition set next
				// are measured in TF's space.
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},
		{"Combo_strike",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se009",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Combo_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},
		{"Lighting_shock",new SpecialAttackEffectSettingBase(){
			fireWait = 1.5f,impactWait = 0.4f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se002",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Lighting_shock",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"White_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se005",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("White_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				// White_hit builds three copies of the same prefab at the same spot, 0.3 s apart,
				// each loaded directly rather than cloned from a template.
				GameObject Effect2 = null;
				GameObject Effect3 = null;

				// The array is returned before slots 1 and 2 are filled. The delayed tasks write
				// into this same array, so the caller's destroy loop 3 s later sees all three
				// objects once those tasks have run.
				GameObject[] Effects = new GameObject [] {Effect,null,null};

				// The second copy is created after 0.3 s and stored in slot 1; it starts active
				// because it is instantiated straight from the prefab.
				L2MB.AddWaitTask("White_hit2",0.3f,delegate () {},
				delegate () {
				Effect2 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("White_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effects[1] = Effect2;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(300,0,-1);

				});

				// The third copy follows after 0.6 s and goes into slot 2.
				L2MB.AddWaitTask("White_hit3",0.6f,delegate () {},
				delegate () {
				Effect3 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("White_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effects[2] = Effect3;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(300,0,-1);

				});

				return Effects;
				}
		}},

		{"Shine_shock",new SpecialAttackEffectSettingBase(){
			fireWait = 1.5f,impactWait = 0.4f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se007",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Shine_shock",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Holy_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se003",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Holy_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Holy",new SpecialAttackEffectSettingBase(){
			fireWait = 1.7f,impactWait = 0.2f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se010",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Holy",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Cold_frost",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se014",typeof(AudioClip)) as AudioClip, 1f);
				// Template pattern: one instance is made and deactivated, then cloned. Clones of
				// an inactive object start inactive, so each copy begins only when SetActive(true)
				// is called on it.
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Cold_frost",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				// The three copies are spread over (400,200), (150,50) and (400,-100) in TF's
				// local space.
				Effect.transform.localPosition = new Vector3(400,200,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(150,50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(400,-100,-1);

				// The first copy plays at once; the other two are switched on after 0.1 s and 0.2
				// s.
				Effect.SetActive(true);

				L2MB.AddWaitTask("Cold_frost_2",0.1f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Cold_frost_3",0.2f,delegate () {},
				delegate () {Effect3.SetActive(true);});

				return new GameObject [] {Effect,Effect2,Effect3};
				}
		}},

		{"Cold_blade",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se006",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Cold_blade",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(150,100,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(450,-50,-1);

				Effect.SetActive(true);
				L2MB.AddWaitTask("Cold_blade_2",0.2f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				return new GameObject [] {Effect,Effect2};
				}
		}},

		{"wind_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se008",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("wind_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Water_strike",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se013",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Water_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				// Water_strike repeats the White_hit scheme with its own prefab and sound: three
				// direct instances at 0, 0.3 and 0.6 s, sharing one array that the later tasks
				// fill.
				GameObject Effect2 = null;
				GameObject Effect3 = null;

				GameObject[] Effects = new GameObject [] {Effect,null,null};

				L2MB.AddWaitTask("Water_strike2",0.3f,delegate () {},
				delegate () {
				Effect2 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Water_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effects[1] = Effect2;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(300,0,-1);

				});

				L2MB.AddWaitTask("Water_strike3",0.6f,delegate () {},
				delegate () {
				Effect3 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Water_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effects[2] = Effect3;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(300,0,-1);

				});
				return Effects;
				}
		}},

		{"Explosion_line_2",new SpecialAttackEffectSettingBase(){
			fireWait = 1.9f,impactWait = 0f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se004",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Explosion_line_2",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(400,200,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(150,50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(400,-100,-1);

				Effect.SetActive(true);

				// Explosion_line_2 staggers its copies twice as fast as Cold_frost, at 0.05 s and
				// 0.1 s, using the same three positions.
				L2MB.AddWaitTask("Explosion_line_2_2",0.05f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Explosion_line_2_3",0.1f,delegate () {},
				delegate () {Effect3.SetActive(true);});
				return new GameObject [] {Effect,Effect2,Effect3};
				}
		}},

		{"Fire_magic(Main Camera_click play)",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se012",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Fire_magic(Main Camera_click play)",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Shine_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se005",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Shine_hit",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(300,0,-1);

				Effect.SetActive(true);

				// Both copies sit at (300,0,-1), so the second, switched on 0.3 s later, replays
				// the hit on the same spot.
				L2MB.AddWaitTask("Shine_hit_2",0.3f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				// The inactive template is returned as well, so the 3 s destroy pass removes it
				// together with the two visible copies.
				return new GameObject [] {BaseEffect,Effect,Effect2};
				}
		}},

		{"Forward_attack_01",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se006",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Forward_attack_01",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(400,100,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(250,-50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(100,-200,-1);

				Effect.SetActive(true);

				L2MB.AddWaitTask("Forward_attack_01_2",0.1f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Forward_attack_01_3",0.2f,delegate () {},
				delegate () {Effect3.SetActive(true);});

				// The template and its three staggered copies at (400,100), (250,-50) and
				// (100,-200) are all handed back, so all four are destroyed together.
				return new GameObject [] {BaseEffect,Effect,Effect2,Effect3};
				}
		}},

		{"Spell_magic",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se011",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Spell_magic",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Sword_strike",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se005",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Sword_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Yellow_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se011",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Yellow_hit",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(400,-100,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(150,50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(400,200,-1);

				Effect.SetActive(true);

				L2MB.AddWaitTask("Yellow_hit_2",0.1f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Yellow_hit_3",0.2f,delegate () {},
				delegate () {Effect3.SetActive(true);});

				return new GameObject [] {BaseEffect,Effect,Effect2,Effect3};
				}
		}},

		{"Blue_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se010",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Blue_hit",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(300,0,-1);

				Effect.SetActive(true);

				L2MB.AddWaitTask("Blue_hit_2",0.3f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				return new GameObject [] {BaseEffect,Effect,Effect2};
				}
		}},

		{"Green_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se005",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Green_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Forward_ligjting",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se007",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Forward_ligjting",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Thunder_strike",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se004",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Thunder_strike",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(400,-100,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(150,50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(400,200,-1);

				Effect.SetActive(true);

				L2MB.AddWaitTask("Thunder_strike_2",0.1f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Thunder_strike_3",0.2f,delegate () {},
				delegate () {Effect3.SetActive(true);});

				return new GameObject [] {BaseEffect,Effect,Effect2,Effect3};
				}
		}},

		{"explosion_LV1",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se004",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("explosion_LV1",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Purple_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.3f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se011",typeof(AudioClip)) as AudioClip, 1f);
				GameObject BaseEffect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Purple_hit",typeof(GameObject)) as GameObject) as GameObject;
				BaseEffect.SetActive(false);

				GameObject Effect = Instantiate(BaseEffect) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(400,-100,-1);

				GameObject Effect2 = Instantiate(BaseEffect) as GameObject;
				Effect2.transform.parent = TF;
				Effect2.transform.localScale = new Vector3(1f,1f,1f);
				Effect2.transform.localPosition = new Vector3(150,50,-1);

				GameObject Effect3 = Instantiate(BaseEffect) as GameObject;
				Effect3.transform.parent = TF;
				Effect3.transform.localScale = new Vector3(1f,1f,1f);
				Effect3.transform.localPosition = new Vector3(400,200,-1);

				Effect.SetActive(true);

				L2MB.AddWaitTask("Purple_hit_2",0.1f,delegate () {},
				delegate () {Effect2.SetActive(true);});

				L2MB.AddWaitTask("Purple_hit_3",0.2f,delegate () {},
				delegate () {Effect3.SetActive(true);});

				return new GameObject [] {BaseEffect,Effect,Effect2,Effect3};
				}
		}},

		{"Sword_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se009",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Sword_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Hot_strike",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se003",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Hot_strike",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"light_hit",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se003",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("light_hit",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Black_Hole",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se002",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Black_Hole",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"spellCircle2",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se002",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("spellCircle2",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"shockSpark",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se002",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("shockSpark",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Magic_ward",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se002",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Magic_ward",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Flame_splash",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se012",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Flame_splash",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Spell_wind",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se008",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Spell_wind",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Explosion_base",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se012",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Explosion_base",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"DaiamondEffect",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se003",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("DaiamondEffect",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"EmeraldEffect",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se008",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("EmeraldEffect",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"thander_LV2",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se012",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("thander_LV2",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				// Unlike the other single-object entries, this one is placed lower, at local y
				// -200.
				Effect.transform.localPosition = new Vector3(300,-200,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"FujinEffect",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se008",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("FujinEffect",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Amaterasu_Effect",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se012",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Amaterasu_Effect",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},

		{"Tsukuyomi_Effect",new SpecialAttackEffectSettingBase(){
			fireWait = 1.2f,impactWait = 0.6f,
			effectAction = delegate (com.dornetro.unityLibraries.L2_MonoBehaviour L2MB, Transform TF) {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se011",typeof(AudioClip)) as AudioClip, 1f);
				GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("Tsukuyomi_Effect",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localScale = new Vector3(1f,1f,1f);
				Effect.transform.localPosition = new Vector3(300,0,-1);

				return new GameObject [] {Effect};
				}
		}},
	};

	/// <summary>
	/// Cut-in layouts, keyed first by how many cut-ins are shown (1 to 6) and then by 1-based slot.
	/// Each slot gives the panel's local position under TF and its delay. In every layout the first
	/// slot has delay 0 at (0,-100,-100). The highest slot's delay is the base offset for the
	/// badge, blackout, effects and onEffectAction: 0.2 s for 3 cut-ins and 0.6 s for 6.
	/// </summary>
	private static Dictionary<int,Dictionary<int,CutInSettingBase>> CutSetting = new Dictionary<int, Dictionary<int, CutInSettingBase>>(){

		{1,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}}
		}},

		{2,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}},

				{2,new CutInSettingBase(){
					position = new Vector3(0f,150f,-90f),wait = 0.2f
				}}
		}},

		{3,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}},

				{2,new CutInSettingBase(){
					position = new Vector3(20f,50f,-90f),wait = 0.1f
				}},

				{3,new CutInSettingBase(){
					position = new Vector3(40f,200f,-30f),wait = 0.2f
				}},
		}},

		{4,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}},

				{2,new CutInSettingBase(){
					position = new Vector3(20f,50f,-90f),wait = 0.2f
				}},

				{3,new CutInSettingBase(){
					position = new Vector3(40f,200f,-80f),wait = 0.3f
				}},

				{4,new CutInSettingBase(){
					position = new Vector3(40f,350f,-70f),wait = 0.4f
				}},

				
		}},

		{5,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}},

				{2,new CutInSettingBase(){
					position = new Vector3(0f,0f,-90f),wait = 0.2f
				}},

				{3,new CutInSettingBase(){
					position = new Vector3(0f,100f,-80f),wait = 0.3f
				}},

				{4,new CutInSettingBase(){
					position = new Vector3(0f,200f,-70f),wait = 0.4f
				}},

				{5,new CutInSettingBase(){
					position = new Vector3(0f,300f,-60f),wait = 0.5f
				}},
				
		}},

		{6,new Dictionary<int, CutInSettingBase>(){

				{1,new CutInSettingBase(){
					position = new Vector3(0f,-100f,-100f),wait = 0f
				}},

				{2,new CutInSettingBase(){
					position = new Vector3(0f,0f,-90f),wait = 0.2f
				}},

				{3,new CutInSettingBase(){
					position = new Vector3(0f,100f,-80f),wait = 0.3f
				}},

				{4,new CutInSettingBase(){
					position = new Vector3(0f,200f,-70f),wait = 0.4f
				}},

				{5,new CutInSettingBase(){
					position = new Vector3(0f,300f,-60f),wait = 0.5f
				}},

				{6,new CutInSettingBase(){
					position = new Vector3(0f,400f,-50f),wait = 0.6f
				}},
				
		}},
	};

	/// <summary>
	/// Caches the transform and hides the Dummy child until a sequence starts. The object needs a
	/// direct child named Dummy, or Find returns null and SetActive throws.
	/// </summary>
	void Awake () {
		TF = transform;
		TF.Find("Dummy").gameObject.SetActive(false);
	}

	//エフェクト終了後finishAction(),キャンセル時はcancelActionが呼ばれ何もしない
	public void StartSpecialAttackEffect(Action onEffectAction,Action cancelAction,Action finishAction) {

		// Stored before anything else, so a pause during this sequence reaches this caller's
		// cancel callback. cancelAction must be non-null, because the pause handler invokes it
		// directly.
		_cancelAction = cancelAction;
		// The main effect's settings are fetched first. If effectName[0] is not an EffectSetting
		// key, KeyNotFoundException is thrown here, before Dummy is shown or any task is queued.
		SpecialAttackEffectSettingBase ses = EffectSetting[effectName[0]];

		// Dummy stays visible until finish_wait or a pause hides it.
		TF.Find("Dummy").gameObject.SetActive(true);

		//カットイン処理

		int totalCutInCount = allCutIn.Count;
		// Layouts exist only for 1 to 6 cut-ins, so longer lists use the 6-slot layout and the
		// count badge below stands for the remainder.
		if(totalCutInCount > 6 ) {
			totalCutInCount = 6;
		}

		// A 1-based slot counter shared by every iteration. Each delegate therefore captures its
		// own copy in cutInCount_copy; without it, every queued task would read the final value.
		int i = 0;

		foreach(string keyValue in allCutIn){

			i++;

			int cutInCount_copy = i;
			string Value_copy = keyValue;

			// Each cut-in gets a distinct task name from its slot number, plus that slot's delay.
			// Example with 3 names: CutIn_1, CutIn_2 and CutIn_3 at 0, 0.1 and 0.2 s, placed at
			// (0,-100), (20,50) and (40,200).
			AddWaitTask("CutIn_" + cutInCount_copy,CutSetting[totalCutInCount][cutInCount_copy].wait,delegate () {},
			delegate () {
				CutIn(Value_copy,cutInImages[Value_copy],CutSetting[totalCutInCount][cutInCount_copy].position);
			});

			// Stops after slot 6, so a list of 7 or more never asks for a slot the 6-slot layout
			// lacks.
			if(cutInCount_copy >= 6) {
				break;
			}
		}

		//六つ超えてたらそこまでをカットイン表示し、以降を「19人」に変更する
		if(allCutIn.Count >= 7) {
			// Reached only with 7 or more names, when the 6-slot layout is in use, so the badge
			// appears together with the sixth cut-in at CutSetting[6][6].wait = 0.6 s.
			AddWaitTask("SPattackBy19",CutSetting[totalCutInCount][CutSetting[totalCutInCount].Count].wait,delegate () {},
				delegate () {

					com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("bills",typeof(AudioClip)) as AudioClip, 1f);

					GameObject Effect13 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("SPattackBy19_Prefab_4",typeof(GameObject)) as GameObject) as GameObject;
					Effect13.transform.parent = TF;
					Effect13.transform.localPosition = new Vector3(-28f,63f,-150f);
					Effect13.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
					Effect13.transform.eulerAngles = new Vector3(0,0,5);

					// The ones digit of the total count goes into number3, using allCutIn.Count as
					// it stands when the task fires. Example: 23 names load SPattack_Number_3 here
					// and SPattack_Number_2 into number1.
					Effect13.transform.Find("Mover/SPattack/number3").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("SPattack_Number_"+ allCutIn.Count%10,typeof(Sprite)) as Sprite;

					if(allCutIn.Count >= 10) {
						Effect13.transform.Find("Mover/SPattack/number1").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("SPattack_Number_"+ allCutIn.Count/10,typeof(Sprite)) as Sprite;
					} else {
						// For 7 to 9 names the tens slot is cleared, so a single digit shows.
						Effect13.transform.Find("Mover/SPattack/number1").GetComponent<SpriteRenderer>().sprite = null;
					}
				});
		}


		//BlackOutのwaitタスク
		AddWaitTask("BlackOut_wait",CutSetting[totalCutInCount][CutSetting[totalCutInCount].Count].wait + 1.3f,delegate () {},
		delegate () {

			// The blackout is queued at the last slot delay plus 1.3 s (for example 0.2 + 1.3 =
			// 1.5 s with 3 cut-ins) and placed under TF at local (0,0,-1).
			GameObject Effect = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("SpecialAttackBlackOut_Prefab",typeof(GameObject)) as GameObject) as GameObject;
				Effect.transform.parent = TF;
				Effect.transform.localPosition = new Vector3(0,0,-1);
				Effect.transform.localScale = new Vector3(1,1,1);		
		});

		//カットイン後、カットインと同時に攻撃が始まる
		AddWaitTask("effect_wait",CutSetting[totalCutInCount][CutSetting[totalCutInCount].Count].wait + ses.fireWait,delegate () {},
		delegate () {
		// The main effect spawns at the last slot delay plus fireWait; with 3 cut-ins and
		// Water_ray that is 0.2 + 1.7 = 1.9 s. The returned array is captured by the nested
		// destroy task.
		GameObject[] EffectGO = ses.effectAction (this,TF);

		// Queued only once the effect exists, with a 3 s delay, so by then the captured array
		// already holds the returned objects.
		AddWaitTask("EffectDestroy",3f,delegate () {},
		delegate () {
			foreach(GameObject go in EffectGO) {
				Destroy(go);
			}
		});

		});

		// onEffectAction trails the spawn by impactWait: 0.2 + 1.7 + 0.2 = 2.1 s for Water_ray
		// with 3 cut-ins. Entries with impactWait 0 get the same delay as their spawn.
		AddWaitTask("onEffectAction_wait",CutSetting[totalCutInCount][CutSetting[totalCutInCount].Count].wait + ses.fireWait + ses.impactWait,delegate () {},
		delegate () {

		onEffectAction();

		});

		//カットイン毎にエフェクト処理が分かれていたら追加で実行
		if(totalCutInCount != 1) {

			// Extra effects number one fewer than the cut-ins shown, capped at two. Example: 2
			// cut-ins run effectName[1]; 5 cut-ins cap loopCount at 3 and run effectName[1] and
			// effectName[2].
			int loopCount = totalCutInCount;

			if(loopCount >= 4) {
				loopCount = 3;
			}

			for(int i2 = 2 ; i2 <= loopCount; i2++) {

				// Maps slots 2 and 3 to effectName indexes 1 and 2, and keeps a per-iteration copy
				// for the closures.
				int i_copy = i2 - 1;

				// Each extra effect adds its own fireWait to the same base delay, so it can spawn
				// before, with, or after the main one. Its name is looked up in EffectSetting now
				// for the delay, and again when the task fires.
				AddWaitTask("effect_wait" + i_copy,CutSetting[totalCutInCount][CutSetting[totalCutInCount].Count].wait + EffectSetting[effectName[i_copy]].fireWait,delegate () {},
				delegate () {

				GameObject[] EffectGO = EffectSetting[effectName[i_copy]].effectAction (this,TF);

				// The index in the task name keeps the extra destroy tasks distinct from each
				// other and from the main EffectDestroy.
				AddWaitTask("EffectDestroy" + i_copy,3f,delegate () {},
				delegate () {
					foreach(GameObject go in EffectGO) {
						Destroy(go);
					}
				});
				

				});
			}
		}
			

		//終わり
		AddWaitTask("finish_wait",4f,delegate () {},
		delegate () {
		// finish_wait uses a fixed 4 s, independent of the cut-in count and of fireWait. It hides
		// Dummy and then hands control back through finishAction.
		TF.Find("Dummy").gameObject.SetActive(false);
		finishAction();
		});

	}

	//敵の撃破演出
	public void SetEnemyDeadAnimation(string enemyImageName) {

		//タスクが被らないようにランダムで番号を割り振る
		AddWaitTask("enemy" + UnityEngine.Random.Range(0, 100000),UnityEngine.Random.Range(0f,0.55f),delegate () {},
		delegate () {

		// Each call fires after a random delay of 0 to 0.55 s under a random task name from 0 to
		// 99999, so enemies requested together appear staggered. It picks one of EnemyPrefab_1 to
		// EnemyPrefab_5, since the int Random.Range excludes its upper bound, and drops it at a
		// random local x of -100 to 99 and y of -20 to 99.
		GameObject EnemyDead = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("EnemyPrefab_" + UnityEngine.Random.Range(1,6),typeof(GameObject))as GameObject) as GameObject;
		EnemyDead.transform.parent = TF;
		EnemyDead.transform.localScale = new Vector3(1,1,1);
		EnemyDead.transform.localPosition = new Vector3(UnityEngine.Random.Range(-100, 100),UnityEngine.Random.Range(-20, 100),0);

		// Builds a sprite from the 512x512 area at the origin of the texture named enemyImageName
		// + "_dead", with the pivot at the bottom-left and 100 pixels per unit. Sprite.Create
		// needs the texture to be at least 512 pixels on each side.
		Sprite enemySprite = Sprite.Create(com.dornetro.unityLibraries.L2.Asset.Load(enemyImageName + "_dead",typeof(Texture2D)) as Texture2D, new Rect(0, 0, 512, 512), Vector2.zero, 100.0f);
		// Every EnemyPrefab variant must have a Mover/enemy/enemy_2 child with a SpriteRenderer,
		// or Find or GetComponent fails here.
		EnemyDead.transform.Find("Mover/enemy/enemy_2").GetComponent<SpriteRenderer>().sprite = enemySprite;

		});
	}

	/// <summary>
	/// Shows one cut-in panel at the given local position: plays a sound, instantiates the cut-in
	/// prefab under TF, puts baseImage on Mover/Base and girlImage on both girl layers. Called only
	/// from the cut-in tasks of StartSpecialAttackEffect.
	/// </summary>
	void CutIn(string girlImage,string baseImage,Vector3 position) {

		com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("SPAttack_se014",typeof(AudioClip)) as AudioClip, 1f);

		GameObject Effect13 = Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("SpecialAttackCutInPrefab",typeof(GameObject)) as GameObject) as GameObject;
		Effect13.transform.parent = TF;
		Effect13.transform.localScale = new Vector3(1,1,1);			
		// position comes from the CutSetting slot, so panels stack according to their layout.
		Effect13.transform.localPosition = position;
			
		Effect13.transform.Find("Mover/Base").GetComponent<SpriteRenderer>().sprite =
		com.dornetro.unityLibraries.L2.Asset.Load(baseImage,typeof(Sprite)) as Sprite;
			
		// The girl sprite is loaded and assigned twice, once for each of the Girl and Girl2
		// layers.
		Effect13.transform.Find("Mover/Girl").GetComponent<SpriteRenderer>().sprite =
		com.dornetro.unityLibraries.L2.Asset.Load(girlImage,typeof(Sprite)) as Sprite;
			
		Effect13.transform.Find("Mover/Girl2").GetComponent<SpriteRenderer>().sprite =
		com.dornetro.unityLibraries.L2.Asset.Load(girlImage,typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Shows a running kill counter that ticks up toward realDeadCount, then a final counter with
	/// the exact total. A count of zero returns before anything is loaded or queued.
	/// </summary>
	public void CrushingEffect(int realDeadCount) {

		if(realDeadCount == 0) {
			return;
		}

		// Crushing_Prefab2 is used for the ticking counters and Crushing_Prefab for the final
		// total. Both are loaded once here and captured by the tasks.
		GameObject _effectPrefab = Resources.Load("Common/SpecialAttack/Crushing/Crushing_Prefab2") as GameObject;
		GameObject _effectPrefab2 = Resources.Load("Common/SpecialAttack/Crushing/Crushing_Prefab") as GameObject;

		if(realDeadCount != 1) {
			
			// Ticks number one fewer than the kills, at most 9, so large counts are sampled rather
			// than shown one by one.
			int loopCount = realDeadCount - 1;
			if(loopCount > 9) {
				loopCount = 9;
			}
			
			for(int i = 1 ; i <= loopCount; i++) {
				
				// Spreads the ticks evenly up to the total, minus 0.1 so that truncation to int
				// shows the value just below each step. Example with 5 kills: loopCount 4, values
				// 1.15, 2.4, 3.65 and 4.9, shown as 1, 2, 3 and 4. With 100 kills: loopCount 9,
				// and the first value is 100/9 - 0.1 = 11.01, shown as 11.
				float i_copy = (float)realDeadCount / (float)loopCount * (float)i;
					i_copy -= 0.1f;

				// The delay is proportional to the value, 0.9 / realDeadCount * i_copy, so the
				// 5-kill ticks fire at about 0.21, 0.43, 0.66 and 0.88 s. The last tick always
				// lands just under 0.9 s, before the total at 1.4 s. The float value in the name
				// keeps each tick's task name distinct.
				AddWaitTask("CrushingEffect" + i_copy,0.9f / (float)realDeadCount * i_copy,delegate () {},
				delegate () {

					// Ticks play their sound at volume 0.8; the final total plays its own sound at
					// 1.
					com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("sword01",typeof(AudioClip)) as AudioClip, 0.8f);

					GameObject crushing = Instantiate(_effectPrefab) as GameObject;
					crushing.transform.parent = TF;
					crushing.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
					// Tick counters sit at local (-242,-490,-50) at scale 1.5; the final total is
					// offset from them at (-199,-455,-50).
					crushing.transform.localPosition = new Vector3(-242,-490,-50);

					// Digit slots: number2 holds the ones, number1 the tens, number3 the hundreds
					// and number4 the thousands. Higher slots are cleared when the value is too
					// small. Example 1234: 4, 3, 2 and 1.
					crushing.transform.Find("Mover/number1/number2").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ (int)i_copy % 10,typeof(Sprite)) as Sprite;

					if((int)i_copy >= 10) {
						crushing.transform.Find("Mover/number1").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ (int)i_copy / 10 % 10,typeof(Sprite)) as Sprite;
					} else {
						crushing.transform.Find("Mover/number1").GetComponent<SpriteRenderer>().sprite = null;
					}

					if((int)i_copy >= 100) {
						crushing.transform.Find("Mover/number1/number3").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ (int)i_copy / 100 % 10 ,typeof(Sprite)) as Sprite;
					} else {
						crushing.transform.Find("Mover/number1/number3").GetComponent<SpriteRenderer>().sprite = null;
					}

					if((int)i_copy >= 1000) {
						crushing.transform.Find("Mover/number1/number4").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ (int)i_copy / 1000 ,typeof(Sprite)) as Sprite;
					} else {
						crushing.transform.Find("Mover/number1/number4").GetComponent<SpriteRenderer>().sprite = null;
					}
				});
			}
		}

		// The total appears at 1.4 s when ticks precede it, or at 1.1 s for a single kill, which
		// has no ticks.
		float crushedWait = 1.4f;
		if(realDeadCount == 1) {
			crushedWait = 1.1f;
		}

			AddWaitTask("CrushingEffectTotal",crushedWait,delegate () {},
			delegate () {

				com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel(com.dornetro.unityLibraries.L2.Asset.Load("hit14_b_",typeof(AudioClip)) as AudioClip, 1f);

				//撃破数用
				GameObject crushed = Instantiate(_effectPrefab2) as GameObject;
				
				crushed.transform.parent = TF;
				crushed.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				crushed.transform.localPosition = new Vector3(-199,-455,-50);
				
				// Uses the same digit layout as the ticks, filled from realDeadCount itself. For
				// example, 57 sets number2 to 7 and number1 to 5, and clears number3 and number4.
				crushed.transform.Find("Mover/number1/number2").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ realDeadCount % 10 ,typeof(Sprite)) as Sprite;
				
				if(realDeadCount >= 10) {
					crushed.transform.Find("Mover/number1").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ realDeadCount / 10 % 10,typeof(Sprite)) as Sprite;
				} else {
					crushed.transform.Find("Mover/number1").GetComponent<SpriteRenderer>().sprite = null;
				}
				
				if(realDeadCount >= 100) {
					crushed.transform.Find("Mover/number1/number3").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ realDeadCount / 100 % 10,typeof(Sprite)) as Sprite;
				} else {
					crushed.transform.Find("Mover/number1/number3").GetComponent<SpriteRenderer>().sprite = null;
				}
				
				if(realDeadCount >= 1000) {
					crushed.transform.Find("Mover/number1/number4").GetComponent<SpriteRenderer>().sprite = com.dornetro.unityLibraries.L2.Asset.Load("Crushing_number"+ realDeadCount / 1000,typeof(Sprite)) as Sprite;
				} else {
					crushed.transform.Find("Mover/number1/number4").GetComponent<SpriteRenderer>().sprite = null;
				}
			});
	}

	//エフェクト実行中はポーズ画面からのキャンセルだけできます。
	void OnApplicationPause(bool isPause){
		// In RaidBoss2 mode a pause leaves the queued sequence running and calls no cancel
		// callback.
		if(SpecialAttackMeterManager.mode == "RaidBoss2") {
			return;
		}

		// Only a pause (true) acts; Unity also calls this with false on resume, which does nothing
		// here. The order is: clear tasks, hide Dummy, then run the stored cancel callback.
		if (isPause){
			TaskAllClear ();
			TF.Find("Dummy").gameObject.SetActive(false);
			_cancelAction ();
		}
	}

	/// <summary>
	/// Settings for one EffectSetting entry. effectAction receives the owning behaviour, for
	/// queuing follow-up steps, and the parent transform. It returns the objects to destroy after 3
	/// s, which may include slots filled later.
	/// </summary>
	public class SpecialAttackEffectSettingBase {
		/// <summary>
		/// Delay in seconds from the last cut-in slot's delay to the effect's spawn.
		/// </summary>
		public float fireWait;
		/// <summary>
		/// Extra delay from the spawn to onEffectAction; 0 gives both the same delay.
		/// </summary>
		public float impactWait;
		public Func<com.dornetro.unityLibraries.L2_MonoBehaviour,Transform,GameObject[]> effectAction;
	}

	/// <summary>
	/// One cut-in slot: its local position under TF and the delay before its panel appears.
	/// </summary>
	public class CutInSettingBase {
		public Vector3 position;
		public float wait;
	}
}
