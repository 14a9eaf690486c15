public partial class StoryController : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Static, so one set of story tables is shared by every StoryController instance and outlives
	/// any single instance; each string key maps to an array of strings.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string,string[]> storyData;
	public static System.Collections.Generic.Dictionary<string,string> storyTitle;
	/// <summary>
	/// Keyed by string like storyTitle, but each value is a StoryController.DictionaryStorySetting
	/// rather than a plain string.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string,StoryController.DictionaryStorySetting> eventStoryTitle;
	/// <summary>
	/// These static flags start as false until assigned, and all instances share them.
	/// </summary>
	public static bool isReady;
	private static string viewStoryId;
	/// <summary>
	/// Private and static, so only one pending callback exists across all instances; it is null
	/// until assigned.
	/// </summary>
	private static System.Action finishAction;
	public static bool isEnable;
	private UnityEngine.Transform TF;
	private UIWidget Alpha;
	/// <summary>
	/// Each instance creates its own animator when it is constructed, so this field is not null
	/// before first use.
	/// </summary>
	private com.dornetro.unityLibraries.L2.Animator animator = new com.dornetro.unityLibraries.L2.Animator();
	/// <summary>
	/// Starts as the literal "None" rather than null, so comparing it with a string works before
	/// any assignment.
	/// </summary>
	private string beforCharacterStatus = "None";
	private UISprite White;
	private UnityEngine.GameObject TextWindowGO;
	private UILabel mainText;
	private UnityEngine.GameObject NameBaseGO;
	private UILabel nameText;
	private UnityEngine.GameObject KyoukaGO;
	private UISprite KyoukaBase;
	private UISprite KyoukaEye;
	private UISprite KyoukaEyeblow;
	private UISprite KyoukaHoho;
	private UISprite KyoukaLip;
	private UnityEngine.GameObject KyoukaSoloGO;
	private UISprite KyoukaSoloBase;
	private UISprite KyoukaSoloEye;
	private UISprite KyoukaSoloEyeblow;
	private UISprite KyoukaSoloHoho;
	private UISprite KyoukaSoloLip;
	private UnityEngine.GameObject SakuraGO;
	private UISprite SakuraBase;
	private UISprite SakuraEye;
	private UISprite SakuraEyeblow;
	private UISprite SakuraHoho;
	private UISprite SakuraLip;
	private UnityEngine.GameObject SakuraSoloGO;
	private UISprite SakuraSoloBase;
	private UISprite SakuraSoloEye;
	private UISprite SakuraSoloEyeblow;
	private UISprite SakuraSoloHoho;
	private UISprite SakuraSoloLip;
	private UnityEngine.GameObject SonchoGO;
	/// <summary>
	/// SonchoBase1 and SonchoBase are separate sprites, and the Soncho set has no Eyeblow or Hoho
	/// sprite, unlike the Kyouka and Sakura sets.
	/// </summary>
	private UISprite SonchoBase1;
	private UISprite SonchoBase;
	private UISprite SonchoEye;
	private UISprite SonchoLip;
	private UnityEngine.GameObject enemyGO;
	private bool enableClick;
	private string storyId;
	private int viewLine;
	private UnityEngine.AudioClip beforBGM;
	private float beforBGMVolume;
	/// <summary>
	/// Public and static, so any code can read or set it, unlike the per-instance beforBGM and
	/// beforBGMVolume.
	/// </summary>
	public static string BGMFileName;
	private string FukatsuFace;
	private string SakuraFace;
	private string SonchoFace;
	private bool beforSonchoStatus;
	private bool newSonchoStatus;
	private string newCharacterStatus;
	/// <summary>
	/// The animation flags, counters and timers below start as false or 0, and the strings as null,
	/// until assigned.
	/// </summary>
	private bool mainTextAnimatingFlag;
	private int mainTextAnimationStep;
	private string mainTextString;
	private string viewText;
	private bool FukatsuEyeOpenFlag;
	private float FukatsuEyeAnimationWait;
	private bool SakuraEyeOpenFlag;
	private float SakuraEyeAnimationWait;
	private bool SonchoEyeOpenFlag;
	private float SonchoEyeAnimationWait;
	private bool FukatsuLipAnimationFlag;
	private bool FukatsuLipOpenFlag;
	private float FukatsuLipAnimationWait;
	private bool SakuraLipAnimationFlag;
	private bool SakuraLipOpenFlag;
	private float SakuraLipAnimationWait;
	private bool SonchoLipAnimationFlag;
	private bool SonchoLipOpenFlag;
	private float SonchoLipAnimationWait;
}
