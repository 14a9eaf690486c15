/*
 * Plays a looping idle animation for one character on this object's SpriteRenderer. Initialize
 * loads every sprite of the character's texture, caches the ones whose names match each entry of
 * the static frame-count table, and then calls SetAnimation. SetAnimation queues timed frame swaps
 * on the L2 animator, and Update drives that animator with Time.time each frame. Initialize must
 * run before any frame can appear, because the renderer, the character data and the cache are all
 * set there.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class AddCharacterGirlController : L2_MonoBehaviour
{
  public Dictionary<string,Sprite> spriteCache = (Dictionary<string,Sprite>) null;
  private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
  private SpriteRenderer SR = (SpriteRenderer) null;
  private GirlSetting.RealGirlData realGirlData = (GirlSetting.RealGirlData) null;
  /// <summary>
  /// Frame counts for each animation key, shared by every instance. The "attack02_f6" count is
  /// replaced per character in Initialize.
  /// </summary>
  private static Dictionary<string,int> animationFrameCountStatic;
  public AddCharacterGirlController()
    : base()
  {
  }
  static AddCharacterGirlController()
  {
    Dictionary<string,int> frameCounts = new Dictionary<string,int>();
    frameCounts.Add("wait", 32);
    frameCounts.Add("attack01", 8);
    frameCounts.Add("attack02_f6", 5);
    frameCounts.Add("attack03", 8);
    AddCharacterGirlController.animationFrameCountStatic = frameCounts;
    return;
  }
  public void Update()
  {
    this.animator.Update(Time.time);
    return;
  }
  public void Initialize(GirlSetting.RealGirlData setRealGirlData)
  {
    this.animator.AllClear();
    this.SR = this.GetComponent<SpriteRenderer>();
    this.realGirlData = setRealGirlData;
    this.spriteCache = new Dictionary<string,Sprite>();
    int num = 0;
    Sprite[] sprites = Asset.LoadAllSprite(this.realGirlData.imageTextureName);
    // Each key is expanded into names such as "<imageFileName>_wait0007", with the frame number
    // padded to four digits. Each name is matched against the loaded sprites, and a name with no
    // match is stored as null.
    using (Dictionary<string,int>.Enumerator enumerator = AddCharacterGirlController.animationFrameCountStatic.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        KeyValuePair<string,int> current = enumerator.Current;
        if (current.Key != "attack02_f6")
        {
          num = current.Value;
        }
        else
        {
          // For "attack02_f6", the character's own attackAnimationFrameCount is used, and 5 is
          // used when that count is 0.
          num = ((this.realGirlData.attackAnimationFrameCount != 0) ? this.realGirlData.attackAnimationFrameCount : 5);
        }
        // The bound is inclusive, so a count of 32 caches 33 names, wait0000 through wait0032.
        for (int i = 0; i <= num; i++)
        {
          this.spriteCache[this.realGirlData.imageFileName + "_" + current.Key + string.Format("{0:D4}", i)] = System.Array.Find<Sprite>(sprites, (System.Predicate<Sprite>) ((Sprite sprite) => 
          {
            return ((Object) sprite).name.Equals(this.realGirlData.imageFileName + "_" + current.Key + string.Format("{0:D4}", i));
          }));
        }
      }
    }
    this.SetAnimation();
    return;
  }
  private void SetAnimation()
  {
    // Frame 0 is shown at once. The loop below then queues only the even frames 2 through 30,
    // which is 15 steps, each added with 0.066 as its first timing value.
    this.SR.sprite = this.spriteCache[this.realGirlData.imageFileName + "_wait" + string.Format("{0:D4}", 0)];
    for (int i = 2; i <= 30; i += 2)
    {
      // A per-iteration copy, so each queued closure shows its own frame rather than the loop
      // variable's final value.
      int i_copy = i;
      this.animator.Add("Animation", 0.066f, 0.0f, 0.0f, 0.0f, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, (System.Action) (() => 
      {
        this.SR.sprite = this.spriteCache[this.realGirlData.imageFileName + "_wait" + string.Format("{0:D4}", i_copy)];
        return;
      }
      ));
    }
    // The last step calls SetAnimation again, which resets to frame 0 and queues the next cycle.
    // This makes the idle loop endless.
    this.animator.Add("Animation", 0.066f, 0.0f, 0.0f, 0.0f, com.dornetro.unityLibraries.L2.Animator.Animation.Empty, null, null, null, (System.Action) (() => 
    {
      this.SetAnimation();
      return;
    }
    ));
    return;
  }
}
