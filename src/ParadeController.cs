/*
 * Runs a one-time victory parade on the farm layout. StartParade spawns clickable characters, two
 * treasure chests, a captain figure and ranking boards as children of a single "Mover" transform,
 * fades a black overlay in and out, and then sets inited so Update can slide the Mover diagonally
 * each frame. Clicking a spawned object runs a stored action that adds gold (and medals, for
 * chests) through UserData and starts coin and medal fly animations through Layout_Farm's task
 * scheduler. Static state (self, moverTF, layout_Farm, the ranking data, winTeam and
 * spriteManager2) is shared between the instance, the static lambdas and the static helpers, so
 * the static inputs must be filled in before StartParade runs. When the Mover passes its end
 * point, or when ForceFinish is called mid-parade, EndParade removes the Mover's children,
 * restores the farm music and calls the finish callback.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using Animator = UnityEngine.Animator;
using L2 = com.dornetro.unityLibraries.L2;

/// <summary>
/// Expects child objects named Mover and Objects under its own transform. StartParade, the delayed
/// wait callback and EndParade all look them up by name.
/// </summary>
public class ParadeController : L2_MonoBehaviour
{
    /// <summary>
    /// Maps each character name to its local position under the Mover. The key is also the prefab
    /// file name under Scenes/FarmScene/Parade/Prefab/ and the lookup key into catActionSetting, so
    /// a new entry needs both a matching prefab and a matching action. The balloon entries use z
    /// from -1100 to -1500, while the ground characters stay at z 0.
    /// </summary>
    private static readonly Dictionary<string, Vector3> catSetting = new Dictionary<string, Vector3>()
    {
        {"MagicalCat_blue", new Vector3(-90, 13, 0)},
        {"MagicalCat_pink", new Vector3(174,47,0)},
        {"MagicalCat_yellow", new Vector3(-121,200,0)},
        {"March_drum", new Vector3(749,-300,0)},
        {"March_horn", new Vector3(740,-300,0)},
        {"March_leader", new Vector3(779,-325,0)},
        {"March_sachs", new Vector3(756,-315,0)},
        {"March_trumpet", new Vector3(779,-331,0)},
        {"Samba_blue", new Vector3(-716,480,0)},
        {"Samba_purple", new Vector3(-755,477,0)},
        {"Samba_red", new Vector3(-620,407,0)},
        {"BalloonCat_blue", new Vector3(-2339,1762,-1100)},
        {"BalloonCat_blue_2", new Vector3(-2616,1557,-1200)},
        {"BalloonCat_pink", new Vector3(-2380,1758,-1100)},
        {"BalloonCat_pink_2", new Vector3(-2640,1589,-1200)},
        {"BalloonCat_yellow", new Vector3(-2531,1896,-1100)},
        {"BalloonCat_yellow_2", new Vector3(-2651,1576,-1200)},
        {"BalloonCat_blue_3", new Vector3(289,384,-1500)},                
        {"BalloonCat_pink_3", new Vector3(97,405,-1500)},                
        {"BalloonCat_yellow_3", new Vector3(-181,490,-1500)},                
    };

    /// <summary>
    /// Gold granted per click for each character. The matching catActionSetting lambda reads this
    /// value both for the UserData increment and for the amount passed to the fly-coin call, so one
    /// edit here changes both. Every entry is currently 30.
    /// </summary>
    private static readonly Dictionary<string, long> catGetGold = new Dictionary<string, long>()
    {
        {"MagicalCat_blue", 30},
        {"MagicalCat_pink", 30},
        {"MagicalCat_yellow", 30},
        {"March_drum", 30},
        {"March_horn", 30},
        {"March_leader", 30},
        {"March_sachs", 30},
        {"March_trumpet", 30},
        {"Samba_blue", 30},
        {"Samba_purple", 30},
        {"Samba_red", 30},
        {"BalloonCat_blue", 30},
        {"BalloonCat_blue_2", 30},
        {"BalloonCat_pink", 30},
        {"BalloonCat_pink_2", 30},
        {"BalloonCat_yellow", 30},
        {"BalloonCat_yellow_2", 30},
        {"BalloonCat_blue_3", 30},
        {"BalloonCat_pink_3", 30},
        {"BalloonCat_yellow_3", 30},
    };

    /// <summary>
    /// Click handlers for the characters, assigned in StartParade. Each lambda adds its catGetGold
    /// amount to the user's gold, logs it under the character's own key, and launches flying coins
    /// with group id 10. The coins start at a screen point computed at click time as the Mover's
    /// current local position plus a fixed offset. Because moverTF is read when the click happens,
    /// the coins follow wherever the parade has scrolled. The offsets are separate literals and are
    /// not derived from catSetting.
    /// </summary>
    private static readonly Dictionary<string, System.Action> catActionSetting = new Dictionary<string, System.Action>()
    {
        {"MagicalCat_blue", () =>
            { UserData.UpGoldCount (catGetGold["MagicalCat_blue"]);
              UserData.UpGoldLogCount ("MagicalCat_blue", catGetGold["MagicalCat_blue"]);
                // MagicalCat_blue sits at (-90, 13) in catSetting, but its coins start at Mover +
                // (-36, +31). With the Mover at its start position (-4400, 2490), that is
                // FarmManager.GetScreenPosition(-4436, 2521).
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["MagicalCat_blue"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 36, moverTF.localPosition.y + 31), false, "coin");
            }
        },
        {"MagicalCat_pink", () =>
            { UserData.UpGoldCount (catGetGold["MagicalCat_pink"]);
              UserData.UpGoldLogCount ("MagicalCat_pink", catGetGold["MagicalCat_pink"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["MagicalCat_pink"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 250, moverTF.localPosition.y - 47), false, "coin");
            }
        },
        {"MagicalCat_yellow", () =>
            { UserData.UpGoldCount (catGetGold["MagicalCat_yellow"]);
              UserData.UpGoldLogCount ("MagicalCat_yellow", catGetGold["MagicalCat_yellow"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["MagicalCat_yellow"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 200, moverTF.localPosition.y + 180), false, "coin");
            }
        },
        {"March_drum", () =>
            { UserData.UpGoldCount (catGetGold["March_drum"]);
              UserData.UpGoldLogCount ("March_drum", catGetGold["March_drum"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["March_drum"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 500, moverTF.localPosition.y - 220), false, "coin");
            }
        },
        {"March_horn", () =>
            { UserData.UpGoldCount (catGetGold["March_horn"]);
              UserData.UpGoldLogCount ("March_horn", catGetGold["March_horn"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["March_horn"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 640, moverTF.localPosition.y - 300), false, "coin");
            }
        },
        {"March_leader", () =>
            { UserData.UpGoldCount (catGetGold["March_leader"]);
              UserData.UpGoldLogCount ("March_leader", catGetGold["March_leader"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["March_leader"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 1050, moverTF.localPosition.y - 500), false, "coin");
            }
        },
        {"March_sachs", () =>
            { UserData.UpGoldCount (catGetGold["March_sachs"]);
              UserData.UpGoldLogCount ("March_sachs", catGetGold["March_sachs"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["March_sachs"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 756, moverTF.localPosition.y - 330), false, "coin");
            }
        },
        {"March_trumpet", () =>
            { UserData.UpGoldCount (catGetGold["March_trumpet"]);
              UserData.UpGoldLogCount ("March_trumpet", catGetGold["March_trumpet"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["March_trumpet"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 850, moverTF.localPosition.y - 400), false, "coin");
            }
        },
        {"Samba_blue", () =>
            { UserData.UpGoldCount (catGetGold["Samba_blue"]);
              UserData.UpGoldLogCount ("Samba_blue", catGetGold["Samba_blue"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["Samba_blue"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 790, moverTF.localPosition.y + 363), false, "coin");
            }
        },
        {"Samba_purple", () =>
            { UserData.UpGoldCount (catGetGold["Samba_purple"]);
              UserData.UpGoldLogCount ("Samba_purple", catGetGold["Samba_purple"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["Samba_purple"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 886, moverTF.localPosition.y + 503), false, "coin");
            }
        },
        {"Samba_red", () =>
            { UserData.UpGoldCount (catGetGold["Samba_red"]);
              UserData.UpGoldLogCount ("Samba_red", catGetGold["Samba_red"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["Samba_red"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 461, moverTF.localPosition.y + 300), false, "coin");
            }
        },
        {"BalloonCat_blue", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_blue"]);
              UserData.UpGoldLogCount ("BalloonCat_blue", catGetGold["BalloonCat_blue"]);
                // Balloon offsets have large negative x because the first two balloon groups sit
                // near x -2300 to -2700 relative to the Mover. With the Mover at (0, 0), this coin
                // start would be (-2180, 1554).
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_blue"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2180, moverTF.localPosition.y + 1554), false, "coin");
            }
        },
        {"BalloonCat_blue_2", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_blue_2"]);
              UserData.UpGoldLogCount ("BalloonCat_blue_2", catGetGold["BalloonCat_blue_2"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_blue_2"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2400, moverTF.localPosition.y + 1329), false, "coin");
            }
        },
        {"BalloonCat_pink", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_pink"]);
              UserData.UpGoldLogCount ("BalloonCat_pink", catGetGold["BalloonCat_pink"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_pink"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2400, moverTF.localPosition.y + 1710), false, "coin");
            }
        },
        {"BalloonCat_pink_2", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_pink_2"]);
              UserData.UpGoldLogCount ("BalloonCat_pink_2", catGetGold["BalloonCat_pink_2"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_pink_2"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2614, moverTF.localPosition.y + 1554), false, "coin");
            }
        },
        {"BalloonCat_yellow", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_yellow"]);
              UserData.UpGoldLogCount ("BalloonCat_yellow", catGetGold["BalloonCat_yellow"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_yellow"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2759, moverTF.localPosition.y + 1850), false, "coin");
            }
        },
        {"BalloonCat_yellow_2", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_yellow_2"]);
              UserData.UpGoldLogCount ("BalloonCat_yellow_2", catGetGold["BalloonCat_yellow_2"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_yellow_2"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 2884, moverTF.localPosition.y + 1550), false, "coin");
            }
        },
        {"BalloonCat_blue_3", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_blue_3"]);
              UserData.UpGoldLogCount ("BalloonCat_blue_3", catGetGold["BalloonCat_blue_3"]);
                // The third balloon group sits near the Mover origin, so its offsets are small,
                // unlike those of the first two groups.
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_blue_3"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 450, moverTF.localPosition.y + 180), false, "coin");
            }
        },
        {"BalloonCat_pink_3", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_pink_3"]);
              UserData.UpGoldLogCount ("BalloonCat_pink_3", catGetGold["BalloonCat_pink_3"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_pink_3"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x + 100, moverTF.localPosition.y + 410), false, "coin");
            }
        },
        {"BalloonCat_yellow_3", () =>
            { UserData.UpGoldCount (catGetGold["BalloonCat_yellow_3"]);
              UserData.UpGoldLogCount ("BalloonCat_yellow_3", catGetGold["BalloonCat_yellow_3"]);
                Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (10, catGetGold["BalloonCat_yellow_3"],
                                                                            FarmManager.GetScreenPosition (moverTF.localPosition.x - 350, moverTF.localPosition.y + 450), false, "coin");
            }
        },
    };

    /// <summary>
    /// Local positions of the two chest instances. Both chests use the same Treasure prefab, and
    /// the key selects the gold and medal amounts from the two tables below, so all three
    /// dictionaries must share the same keys.
    /// </summary>
    private static readonly Dictionary<string, Vector3> treasureSetting = new Dictionary<string, Vector3>()
    {
        {"Treasure_front", new Vector3(-1270,764,0)},   //前の宝箱
        {"Treasure_back", new Vector3(-3213,1735,0)},   //奥の宝箱
    };

    /// <summary>
    /// Gold per chest, paid after the 0.8 s wait in the chest click handler. Both chests log this
    /// under one shared label, ParadeTresure.
    /// </summary>
    private static readonly Dictionary<string, long> tresureBoxGetGold = new Dictionary<string, long>()
    {
        {"Treasure_front", 3000000},
        {"Treasure_back", 3000000},
    };

    /// <summary>
    /// Medals added to UserData when a chest opens. The 30 flying medal effects spawned in
    /// SetTreasureBox come from a separate loop bound, so changing this value does not change how
    /// many medals are shown.
    /// </summary>
    private static readonly Dictionary<string, int> treasureMedalCount = new Dictionary<string, int>()
    {
        {"Treasure_front", 30},
        {"Treasure_back", 30},
    };

    /// <summary>
    /// Maps a rank number to a dictionary of team id to display text. StartParade builds a board
    /// only for the cell whose team key equals winTeam, so each rank yields at most one board.
    /// </summary>
    public static Dictionary<int, Dictionary<int, string>> rankingInfo = new Dictionary<int, Dictionary<int, string>>();
    /// <summary>
    /// Maps a rank number to a user id. It is looked up for every board that is built, so each rank
    /// holding a winTeam cell in rankingInfo needs an entry here, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, int> rankingUserId = new Dictionary<int, int>();

    /// <summary>
    /// Set to 40 in SetBigCaptain and read by the captain's click handler when the click happens.
    /// </summary>
    private long bigCaptainGetGold;

    /// <summary>
    /// Multiplier on the Mover's per-frame movement in Update: a value of 2 halves the parade's
    /// length, and 0 stops it.
    /// </summary>
    public static float paradeSpeed = 1;

    /// <summary>
    /// Set by StartParade so that the static ForceFinish can reach the running instance.
    /// </summary>
    public static ParadeController self = null;
    /// <summary>
    /// Static because the static catActionSetting lambdas read it to place coin effects. Every
    /// spawned parade object is parented to it.
    /// </summary>
    static Transform moverTF = null;
    Dictionary<string, GameObject> cats = null;
    Dictionary<string, GameObject> treasureBoxs = null;
    Dictionary<int, GameObject> boards = null;
    GameObject fireWorksGO;
    /// <summary>
    /// Gates both Update and ForceFinish. It is true from the end of StartParade until EndParade
    /// clears it.
    /// </summary>
    public bool inited = false;
    /// <summary>
    /// Static because MedalGet and MedalGet2 are static and schedule their tasks and parent their
    /// objects through it.
    /// </summary>
    static Layout_Farm layout_Farm = null;
    SpriteRenderer blackAplha;
    /// <summary>
    /// Callback passed to StartParade and invoked as the last step of EndParade.
    /// </summary>
    System.Action finishAction = null;
    /// <summary>
    /// Must be set before StartParade, because the board rank sprites and the captain's team sprite
    /// are looked up through it.
    /// </summary>
    public static SpriteManager spriteManager2 = null; //パレード用スプライトマネージャ
    SpriteRenderer winTeamSprite;
    /// <summary>
    /// Overwritten for each board built, so after StartParade it holds the last board's rank
    /// sprite.
    /// </summary>
    SpriteRenderer boardRankSprite;
    /// <summary>
    /// Used for the victory banner when winTeam is 0. Any other winTeam value uses winEast.
    /// </summary>
    public Sprite winWest;
    public Sprite winEast;

    /// <summary>
    /// Passed to UserData.SetParadeWatchFlag when the parade starts.
    /// </summary>
    public static int bossId = 0;

    public static bool isParadeEnable = false;
    public static int selfTeam = 0;
    /// <summary>
    /// Selects which rankingInfo cells become boards, the WinTeam_ sprite on the captain, and the
    /// west/east banner.
    /// </summary>
    public static int winTeam = 0;

    /// <summary>
    /// Builds the whole parade, then enables movement. The order matters: the Mover must be found
    /// and reset before anything is spawned, because every object is parented to it, and inited is
    /// set last so Update never moves a half-built scene. Requires layout_Farm children
    /// ParadeObject/BlackAlpha and ParadeObject/Dummy, plus spriteManager2 and the ranking data, to
    /// be ready.
    /// </summary>
    public void StartParade (Layout_Farm layout, System.Action setFinishAction)
    {
        self = this;

        // Recorded before any scene work, so the flag is set even if a later lookup throws.
        UserData.SetParadeWatchFlag(bossId, true);

        layout_Farm = layout;

        blackAplha = layout_Farm.Find ("ParadeObject/BlackAlpha").GetComponent<SpriteRenderer>();
        finishAction = setFinishAction;

        //移動軸の結果を獲得。ここから下は移動軸の子として配置していく
        moverTF = this.transform.Find ("Mover");
        // Starting point of the diagonal scroll. Update moves the Mover right and down until x
        // passes 6750, keeping z at -500 the whole time.
        moverTF.localPosition = new Vector3(-4400,2490,-500);

        //キャラのスポーンと設定
        cats = new Dictionary<string, GameObject>();
        // Each key is both a prefab name and a catActionSetting key. A key missing from
        // catActionSetting throws during the build.
        foreach (var cat in catSetting) {
            cats[cat.Key] = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/"+cat.Key)) as GameObject;
            cats[cat.Key].transform.parent = moverTF;
            // Characters are scaled to 100, while chests, the captain and the boards use a scale
            // of 1.
            cats[cat.Key].transform.localScale = new Vector3 (100, 100, 100);
            cats[cat.Key].transform.localPosition = cat.Value;
            // Assigns the shared static lambda. Unlike the chest handler, this lambda does not
            // turn off any collider.
            cats[cat.Key].GetComponent<ClickTargetController>().onClickAction = catActionSetting[cat.Key];
        }

        SetTreasureBox();
        SetBigCaptain();

        //順位看板のスポーン
        boards = new Dictionary<int, GameObject>();
        // The outer key is the rank and the inner key is the team.
        foreach (var row in rankingInfo)
        {
            foreach (var cell in row.Value)
            {
                // Only the winning team's entry produces a board.
                if (cell.Key != winTeam)
                {
                    continue;
                }
                boards[row.Key] = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/Board")) as GameObject;
                boards[row.Key].transform.parent = moverTF;
                boards[row.Key].transform.localScale = new Vector3 (1, 1, 1);

                // Ranks other than 1, 2 and 3 get no explicit position here.
                if (row.Key == 1)
                {
                    boards[row.Key].transform.localPosition = new Vector3(290,135,-10);
                }
                else if (row.Key == 2)
                {
                    boards[row.Key].transform.localPosition = new Vector3(-15,189,-10);
                }
                else if (row.Key == 3)
                {
                    boards[row.Key].transform.localPosition = new Vector3(-176,370,-10);
                }
                // The same text goes into four labels, which the code below places at y offsets
                // from -10 to -13.
                boards[row.Key].transform.Find("Label").GetComponent<UILabel>().text = cell.Value;
                boards[row.Key].transform.Find("Label1").GetComponent<UILabel>().text = cell.Value;
                boards[row.Key].transform.Find("Label2").GetComponent<UILabel>().text = cell.Value;
                boards[row.Key].transform.Find("Label3").GetComponent<UILabel>().text = cell.Value;

                boardRankSprite = (boards[row.Key].transform.Find("RankSymbol").GetComponent<SpriteRenderer>());
                // The sprite name is Board_ plus the rank, for example Board_2.
                boardRankSprite.sprite = spriteManager2.GetSprite("Board_" + row.Key);

                //タイトルによって表示させる長さを可変する。
                float[] fixPosCrown = {0.0f, -36f, -36f, -4f,-54f,-79f,-87f,-87f,-91f,-91f,-91f,-91f};
                // Both tables are indexed by title length: fixPosCrown gives the crown's x and
                // fixPosTitleX gives the labels' x.
                float[] fixPosTitleX = {0.0f, 21f, 21f, 24f, 28f, 16f, 21f, 21f, 23f, 23f, 23f,23f, 23f};
                // Caps the index at 11 (fixPosCrown has 12 entries). A 5-character title gives
                // index 5, so crown x -79 and label x 16. A 20-character title is capped to 11,
                // giving crown x -91 and label x 23. An empty title gives index 0, so both x
                // values are 0.
                int titleStringNum = System.Math.Min(cell.Value.Length, fixPosCrown.Length - 1);

                // A status of 0 means no crown is shown. The user id is converted to a string for
                // the lookup, and the else branch fetches the status again to build the sprite
                // name.
                if (RaidBoss2.GetChampionCrownStatus(""+rankingUserId[row.Key]) == 0)
                {
                    boards[row.Key].transform.Find("Crown").gameObject.SetActive(false);

                    // Without a crown, the labels are centred at x 0.
                    boards[row.Key].transform.Find("Label").localPosition = new Vector3(0, -10,0);
                    boards[row.Key].transform.Find("Label1").localPosition = new Vector3(0, -12,0);
                    boards[row.Key].transform.Find("Label2").localPosition = new Vector3(0, -11,0);
                    boards[row.Key].transform.Find("Label3").localPosition = new Vector3(0, -13,0);
                }
                else
                {
                    // The crown sprite name is Crown_ plus the status value, so status 2 gives
                    // Crown_2.
                    boards[row.Key].transform.Find("Crown").GetComponent<UISprite>().spriteName = "Crown_" + RaidBoss2.GetChampionCrownStatus(""+rankingUserId[row.Key]);
                    boards[row.Key].transform.Find("Crown").gameObject.SetActive(true);

                    // With a crown, the labels shift right by fixPosTitleX and the crown moves
                    // left by fixPosCrown, both chosen by title length.
                    boards[row.Key].transform.Find("Label").localPosition = new Vector3(fixPosTitleX[titleStringNum], -10,0);
                    boards[row.Key].transform.Find("Label1").localPosition = new Vector3(fixPosTitleX[titleStringNum], -12,0);
                    boards[row.Key].transform.Find("Label2").localPosition = new Vector3(fixPosTitleX[titleStringNum], -11,0);
                    boards[row.Key].transform.Find("Label3").localPosition = new Vector3(fixPosTitleX[titleStringNum], -13,0);
                    boards[row.Key].transform.Find("Crown").localPosition = new Vector3(fixPosCrown[titleStringNum], -4.9f,0);
                }
            }
        }

        //フェードの準備
        blackAplha.color = new Color (0,0,0,0);
        // The overlay starts fully transparent so the fade-in below begins from clear.
        blackAplha.gameObject.SetActive(true);

        //パレード中はダミー操作禁止
        layout_Farm.Show ("ParadeObject/Dummy");

        // Fades the overlay up to alpha 0.3; the update callback writes the animated value
        // straight into the alpha. The final callback starts the rest of the sequence: a 1-second
        // wait before the Objects child is shown, and the victory prefab spawned under
        // ParadeObject.
        AddAnimationTask ("blackAplha", 1, 0, 0, 0, 0.3f,
                            Easing.Linear,
                            () => {//アニメーション開始前
                            },
                            () => {//アニメーション終了後
                            },
                            (float r) => {//アニメーション更新時
                                blackAplha.color = new Color(0,0,0,r);},
                            () => {
                                AddWaitTask ("ObjectsWait", 1,
                                               () => {//待機開始前             
                                               },() => {//待機終了後  
                                                // Objects is hidden again in EndParade.
                                                transform.Find("Objects").gameObject.SetActive(true);
                                            });

                                // Kept in fireWorksGO because it is parented to ParadeObject,
                                // outside the Mover, so the Mover cleanup in EndParade would not
                                // remove it.
                                fireWorksGO = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/StartParade_Victory_Prefab")) as GameObject;
                                fireWorksGO.transform.parent = layout_Farm.FindTransform("ParadeObject");
                                fireWorksGO.transform.localScale = new Vector3 (1, 1, 1);
                                fireWorksGO.transform.localPosition = new Vector3 (0, 0, 0);

                                // winTeam 0 shows winWest; any other value shows winEast.
                                if (winTeam == 0)
                                {
                                    fireWorksGO.transform.Find("Mover/team_victry/1").GetComponent<SpriteRenderer>().sprite = winWest;
                                }
                                else
                                {
                                    fireWorksGO.transform.Find("Mover/team_victry/1").GetComponent<SpriteRenderer>().sprite = winEast;
                                }        
                            }
                            );

        // This second task on the overlay takes alpha from 0.3 back to 0. Its final callback hides
        // the overlay and the Dummy blocker, which was shown to block player operations during the
        // parade.
        AddAnimationTask ("blackAplha", 0.5f, 3.5f, 0, 0.3f, 0,
            Easing.Linear,
            () => {//アニメーション開始前
            },
            () => {//アニメーション終了後
            },
            (float r) => {//アニメーション更新時
                blackAplha.color = new Color(0,0,0,r);},
            () => {
                blackAplha.gameObject.SetActive(false);
                layout_Farm.Hide ("ParadeObject/Dummy");
            }
            );

        // Enables Update's scrolling and lets ForceFinish act.
        inited = true;
    }



    /// <summary>
    /// Spawns one chest per treasureSetting entry under the Mover. Clicking a chest turns off its
    /// BoxCollider and plays the open animation. After 0.8 s it launches 100 coins, adds the gold,
    /// logs it and adds medals, while 30 staggered MedalGet2 calls fly medals from the click point.
    /// </summary>
    private void SetTreasureBox()
    {
        //宝箱キャラのスポーンと設定
        treasureBoxs = new Dictionary<string, GameObject>();
        foreach (var treasureBox in treasureSetting) {
            treasureBoxs[treasureBox.Key] = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/Treasure")) as GameObject;
            treasureBoxs[treasureBox.Key].transform.parent = moverTF;
            treasureBoxs[treasureBox.Key].transform.localScale = new Vector3 (1, 1, 1);
            treasureBoxs[treasureBox.Key].transform.localPosition = treasureBox.Value;
            // The handler reads its own chest's key through this local, and all three treasure
            // tables are indexed with it.
            string key_copy = treasureBox.Key;
            treasureBoxs[treasureBox.Key].GetComponent<ClickTargetController>().onClickAction = () =>
            {
                // Turned off at the start of the handler, before any reward is scheduled.
                treasureBoxs[key_copy].GetComponent<BoxCollider>().enabled = false;
                treasureBoxs[key_copy].transform.Find("Mover_UPDown/Dashi_TreasureChest_open/Mover").GetComponent<Animator>().Play("Dashi_TreasureChest");
                // Captured at click time. The medal bursts below start from this point even though
                // they fire up to 2.3 s later.
                var mousePosition = L2.Input.GetMousePosition();
                AddWaitTask("treasureBoxCoinWait", 0.8f,
                               () => {//待機開始前                
                               },
                               () => {//待機終了後
                                   // Coins start 110 units above the chest, computed from the
                                   // Mover's position when the wait ends, so the start point
                                   // follows the scroll. For Treasure_front with the Mover at
                                   // (-4400, 2490), that is (-5670, 3364).
                                   Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (100, tresureBoxGetGold[key_copy],
                                                                                               FarmManager.GetScreenPosition (moverTF.localPosition.x +
                                                                                                                              treasureBoxs[key_copy].transform.localPosition.x,
                                                                                                                              moverTF.localPosition.y +
                                                                                                                              treasureBoxs[key_copy].transform.localPosition.y + 110),
                                                                                               false, "coin");
                                   UserData.UpGoldCount (tresureBoxGetGold[key_copy]);
                                   UserData.UpGoldLogCount ("ParadeTresure", tresureBoxGetGold[key_copy]);
                                   UserData.UpMedalCount(treasureMedalCount[key_copy]);
                               });
                // j runs from 1 to 30, giving waits from 0.85 s up to 2.3 s in 0.05 s steps, so
                // the medals follow the coins one after another.
                for (int j = 1; j <= 30; j++)
                {
                    // Copied on each iteration so each task name and delay uses its own value of
                    // j.
                    int sett = j;
                    AddWaitTask("treasureBoxMedalWait" + sett, (0.8f + sett * 0.05f),
                                   () => {//待機開始前                
                                   },
                                   () => {//待機終了後  
                                       // The start point is the click position plus (20, 50), with
                                       // jitter of -50 to 49 in x and -20 to 19 in y, because
                                       // integer Random.Range excludes its upper bound.
                                       MedalGet2(new Vector3(mousePosition.x + 20 + UnityEngine.Random.Range(-50,50),mousePosition.y + 50 + UnityEngine.Random.Range(-20,20), 0));
                                   }
                                   );
                }

            };
        }
    }

    /// <summary>
    /// Spawns the captain figure at (-1901, 1154) under the Mover, shows the winning team's sprite
    /// on it, and gives it a click handler that pays bigCaptainGetGold as coins launched 200 units
    /// below its position.
    /// </summary>
    private void SetBigCaptain()
    {
        bigCaptainGetGold = 40;

        //帰宅オジ生成処理
        var BigCaptain = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/BigCaptain")) as GameObject;
        BigCaptain.transform.parent = moverTF;
        BigCaptain.transform.localScale = new Vector3 (1, 1, 1);
        BigCaptain.transform.localPosition = new Vector3(-1901, 1154,0);
        // The collider is sized here to 450 by 550, replacing whatever size the prefab holds.
        BigCaptain.GetComponent<BoxCollider>().size = new Vector3(450,550,0);

        winTeamSprite = (BigCaptain.transform.Find("Mover_UPDown/WinTeam").GetComponent<SpriteRenderer>());
        // The sprite name is WinTeam_ plus winTeam, for example WinTeam_1.
        winTeamSprite.sprite = spriteManager2.GetSprite("WinTeam_" + winTeam);

        BigCaptain.GetComponent<ClickTargetController>().onClickAction = () =>
        {
            // Uses group id 40 and 40 gold. The start point is the Mover position plus the
            // captain's local position, minus 200 in y, read at click time.
            Layout_Farm.flyingCoinController.SetNewCoinsWithCoinGroupId (40, bigCaptainGetGold, 
                                                                        FarmManager.GetScreenPosition (moverTF.localPosition.x +
                                                                                                       BigCaptain.transform.localPosition.x,
                                                                                                       moverTF.localPosition.y +
                                                                                                       BigCaptain.transform.localPosition.y  - 200),
                                                                        false, "coin");
            // Unlike the chest handler, nothing here disables the captain's collider.
            UserData.UpGoldCount (bigCaptainGetGold);
            UserData.UpGoldLogCount ("BigCaptain", bigCaptainGetGold);
        };
    }


    /// <summary>
    /// Running counter shared by all MedalGet calls. It makes each call's task names unique and
    /// gives each medal its own z.
    /// </summary>
    static int medalCount = 0;

    /// <summary>
    /// Spawns a medal near the mouse and waits 0.7 s. It then moves the medal to (135, 307) and
    /// shrinks it to scale 0.3 with a QuinticIn ease, and destroys it 0.1 s later. At 1.1 s, a
    /// separate CollectHeaderMedal2 effect appears at the ParadeObject origin for 2 s.
    /// </summary>
    static void MedalGet(int getCount = 1)
    {
        medalCount++; //グループ化カウント
        Vector3 mousePosition = L2.Input.GetMousePosition();

        // 回収メダルのスポーン処理
        Vector3 medalObjPosition = new Vector3(mousePosition.x + UnityEngine.Random.Range(- 20, 20),mousePosition.y + UnityEngine.Random.Range(- 20, 20),(0 - medalCount));
        // The start point is the mouse position with jitter of -20 to 19 in x and y. The z value
        // is minus the counter, so the third medal sits at z -3.
        GameObject medalObg = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/CollectHeaderMedal1")) as GameObject;
        medalObg.transform.parent = layout_Farm.FindTransform("ParadeObject");
        medalObg.transform.localScale = new Vector3 (1, 1, 1);
        medalObg.transform.localPosition = medalObjPosition;

        // Copied so the nested lambdas use this call's number even after later calls increment the
        // counter.
        int medalCount_copy = medalCount;
        layout_Farm.AddWaitTask("medalAnimation" + medalCount_copy, 0.7f,
                                     () => {//待機開始前                
                                     },
                                     () => {//待機終了後  
                                         // z here holds the start x, not a depth; it is the
                                         // from-value for the x animation to 135.
                                         float z = medalObjPosition.x;
                                         layout_Farm.AddAnimationTask ("medalAnimationX" + medalCount_copy, 0.5f, 0, 0, z, 135, Easing.QuinticIn,
                                                             () => {//アニメーション開始前
                                                             },
                                                             () => {//アニメーション終了後
                                                             },
                                                             (float r) => {//アニメーション更新時
                                                                 // x and y are animated by two separate tasks, each
                                                                 // writing one component, and both reset z to 0.
                                                                 medalObg.transform.localPosition = new Vector3(r,medalObg.transform.localPosition.y,0);},
                                                             () => {
                                                             }
                                                             );
                                         float w = medalObjPosition.y;
                                          layout_Farm.AddAnimationTask ("medalAnimationY" + medalCount_copy, 0.5f, 0, 0, w, 307, Easing.QuinticIn,
                                                             () => {//アニメーション開始前
                                                             },
                                                             () => {//アニメーション終了後
                                                             },
                                                             (float r) => {//アニメーション更新時
                                                                 medalObg.transform.localPosition = new Vector3(medalObg.transform.localPosition.x,r,0);},
                                                             () => {
                                                             }
                                                             );
                                          // Scale goes from 1 to 0.3, and the final callback
                                          // schedules the destroy 0.1 s later.
                                          layout_Farm.AddAnimationTask ("medalAnimationSize" + medalCount_copy, 0.5f, 0, 0, 1, 0.3f, Easing.QuinticIn,
                                                             () => {//アニメーション開始前
                                                             },
                                                             () => {//アニメーション終了後
                                                             },
                                                             (float r) => {//アニメーション更新時
                                                                 medalObg.transform.localScale = new Vector3(r,r,r);},
                                                             () => {
                                                                 layout_Farm.AddWaitTask("medalAnimationDestroyWait" + medalCount_copy, 0.1f,
                                                                                             () => {//待機開始前                
                                                                                             },
                                                                                             () => {//待機終了後  
                                                                                                 Destroy(medalObg);
                                                                                             });
                                                             }
                                                             );
                                     });

        // Scheduled directly from the call rather than chained to the flight tasks.
        layout_Farm.AddWaitTask("medalGetAnimation" + medalCount_copy, 1.1f,
                                     () => {//待機開始前
                                     },
                                     () => {//待機終了後  
                                         GameObject medalGetAnimation = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/CollectHeaderMedal2")) as GameObject;
                                         medalGetAnimation.transform.parent = layout_Farm.FindTransform("ParadeObject");
                                         medalGetAnimation.transform.localScale = new Vector3 (1, 1, 1);
                                         medalGetAnimation.transform.localPosition = new Vector3 (0, 0, 0);

                                         layout_Farm.AddWaitTask("medalGetAnimationDestroyWait" + medalCount_copy, 2.0f,
                                                                      () => {//待機開始前                
                                                                      },
                                                                      () => {//待機終了後  
                                                                          Destroy(medalGetAnimation);
                                                                      });
                                     });
    }



    /// <summary>
    /// Counter for MedalGet2, kept separate from medalCount.
    /// </summary>
    static int medalCount2 = 0;
    /// <summary>
    /// Flies one medal in three straight legs: from the start to a random nearby point, then to a
    /// second point further out and 50 higher, then to the fixed target (138, 325), with a trail
    /// stretching behind it on the last leg. For example, start (100, 200) with offset (10, -20)
    /// gives a first point of (110, 180) and a second point of (120, 230) before heading to (138,
    /// 325).
    /// </summary>
    public static void MedalGet2(Vector3 setStartPosition)
    {
        medalCount2++; //グループ化カウント

        Vector3 startPosition = setStartPosition;
        Vector3 lastPosition = new Vector3(138,325,0);
        // Uses integer Random.Range, so each offset is between -50 and 49.
        Vector3 rand = new Vector3(UnityEngine.Random.Range(-50, 50),UnityEngine.Random.Range(-50, 50),0);
        Vector3 firstPosition = new Vector3(startPosition.x + rand.x,startPosition.y + rand.y,0);
        // x doubles the offset while y adds 50 on top of a single offset, so the second point is
        // always exactly 50 above the first.
        Vector3 secondPosition = new Vector3(startPosition.x + rand.x * 2,startPosition.y + rand.y + 50,0);

        GameObject medalOjb = GameObject.Instantiate(com.dornetro.unityLibraries.L2.Asset.Load("FlyingMedal", typeof(GameObject)) as GameObject) as GameObject;
        Transform flyingMedalTF = medalOjb.transform.Find("FlyingMedal");
        medalOjb.transform.parent = layout_Farm.FindTransform("ParadeObject");
        medalOjb.transform.localScale = new Vector3(1,1,1);
        medalOjb.transform.localPosition = new Vector3(0,0,0);

        // The trail under FlyingMedal stays hidden until the second leg ends.
        flyingMedalTF.Find("effect2").gameObject.SetActive(false);

        // The root-level effect1 and effect2 are placed at the start point, then hidden further
        // down.
        medalOjb.transform.Find("effect1").localPosition = startPosition;
        medalOjb.transform.Find("effect2").localPosition = startPosition;

        float t1 = 0.05f;
        float t2 = 0.05f;
        float t3 = 0.1f;
        float tg = 0;

        // All three leg durations are doubled, giving 0.1 s, 0.1 s and 0.2 s.
        tg = 2;
        t1 *= tg;
        t2 *= tg;
        t3 *= tg;

        // All three legs share the task name MedalGet2Animation plus the counter. Each update
        // callback interpolates linearly as r goes from 0 to 1.
        layout_Farm.AddAnimationTask("MedalGet2Animation" + medalCount2, t1, 0, 0, 0, 1, Easing.Linear, 
                                            null,
                                            null,
                                            (float r)=>{//アニメーション更新時
                                                flyingMedalTF.localPosition = new Vector3(startPosition.x + (firstPosition.x - startPosition.x) * r,startPosition.y + (firstPosition.y - startPosition.y) * r,0);
                                            },
                                            null
                                    );

        layout_Farm.AddAnimationTask("MedalGet2Animation" + medalCount2, t2, 0, 0, 0, 1, Easing.Linear, 
                                            null,
                                            null,
                                            (float r)=>{//アニメーション更新時
                                                flyingMedalTF.localPosition = new Vector3(firstPosition.x + (secondPosition.x - firstPosition.x) * r,firstPosition.y + (secondPosition.y - firstPosition.y) * r,0);
                                            },
                                            ()=>{
                                                // Rotates the trail to point along the last leg.
                                                // With second point (120, 230) and last point (138,
                                                // 325), atan2(-95, -18) is about -100.7 degrees, so
                                                // the z rotation is about -190.7 degrees.
                                                float layX = secondPosition.x - lastPosition.x;
                                                float layY = secondPosition.y - lastPosition.y;
                                                float angleInRadians = Mathf.Atan2(layY, layX);
                                                flyingMedalTF.Find("effect2").eulerAngles = new Vector3(0, 0, angleInRadians * Mathf.Rad2Deg - 90);
                                                // Scaled to zero so the trail does not flash at full
                                                // size before the last leg's update sets its scale.
                                                flyingMedalTF.Find("effect2").localScale = new Vector3(0,0,0);
                                                flyingMedalTF.Find("effect2").gameObject.SetActive(true);

                                            }
                                    );

        layout_Farm.AddAnimationTask("MedalGet2Animation" + medalCount2, t3, 0, 0, 0, 1, Easing.Linear, 
                                            null,
                                            null,
                                            (float r)=>{//アニメーション更新時
                                                // The trail's y scale grows from 0 to 150 as the
                                                // medal covers the last leg.
                                                flyingMedalTF.Find("effect2").localScale = new Vector3(100,r * 150, 100);
                                                flyingMedalTF.localPosition = new Vector3(secondPosition.x + (lastPosition.x - secondPosition.x) * r,secondPosition.y + (lastPosition.y - secondPosition.y) * r,0);
                                            },
                                            ()=>{
                                                // Only the FlyingMedal child is hidden when the
                                                // medal reaches the target.
                                                flyingMedalTF.gameObject.SetActive(false);
                                            }
                                    );

         medalOjb.transform.Find("effect1").gameObject.SetActive(false);
         medalOjb.transform.Find("effect2").gameObject.SetActive(false);

         // Copied for the same reason as in MedalGet.
         int medalCount2_copy = medalCount2;
         // Waits t3 (0.2 s), then shows CollectHeaderMedal2 at the ParadeObject origin and
         // destroys it 2 s later.
         layout_Farm.AddWaitTask("medalGet2Animation" + medalCount2_copy, t3,
                                                () => {//待機開始前
                                                },
                                                () => {//待機終了後  
                                                    GameObject medalGetAnimation = Instantiate (Resources.Load ("Scenes/FarmScene/Parade/Prefab/CollectHeaderMedal2")) as GameObject;
                                                    medalGetAnimation.transform.parent = layout_Farm.FindTransform("ParadeObject");
                                                    medalGetAnimation.transform.localScale = new Vector3 (1, 1, 1);
                                                    medalGetAnimation.transform.localPosition = new Vector3 (0, 0, 0);

                                                    layout_Farm.AddWaitTask("medalGetAnimationDestroyWait" + medalCount2_copy, 2.0f,
                                                                                 () => {//待機開始前                
                                                                                 },
                                                                                 () => {//待機終了後  
                                                                                    Destroy(medalGetAnimation);
                                                                                 });
                                                });
    }


    /// <summary>
    /// Does nothing until StartParade sets inited.
    /// </summary>
    void Update ()
    {
        if (inited == false)
        {
            return;
        }

        // Moves the Mover 50 units right and 24.875 units down per second at paradeSpeed 1, a
        // slope of 0.4975. Going from x -4400 to past 6750 covers 11150 units, which takes about
        // 223 s at speed 1 and ends near y -3057.
        moverTF.localPosition = new Vector3(moverTF.localPosition.x + 50 * Time.deltaTime * paradeSpeed,moverTF.localPosition.y - 24.875f * Time.deltaTime * paradeSpeed,-500);
        // EndParade clears inited, so this fires only once per parade.
        if (moverTF.localPosition.x > 6750)
        {
            EndParade();
        }

    }

    /// <summary>
    /// Called both by Update's end check and by ForceFinish.
    /// </summary>
    private void EndParade ()
    {
        // Cleared first so that Update stops moving the Mover and ForceFinish returns early from
        // now on.
        inited = false;

        transform.Find("Objects").gameObject.SetActive(false);

        //MOVER内のゴミを全て削除
        Transform moverTF2 = this.transform.Find("Mover");
        // The child count is read once. Unity's Destroy takes effect after the current frame's
        // update, so GetChild(i) still finds every child during the loop.
        int children = moverTF2.childCount;
        for (int i = 0; i < children; i++)
        {
            Destroy(moverTF2.GetChild(i).gameObject);
        }

        // The victory prefab lives outside the Mover, so it needs its own Destroy call.
        Destroy (fireWorksGO);

        // Returns to the farm background music.
        Sound.PlayBGM_Farm ();

        // Runs last, after cleanup, so the caller sees an already cleared scene.
        finishAction();
    }

    /// <summary>
    /// Ends the parade early from outside. It returns without effect if no parade was started or
    /// the parade has already ended, so repeated calls do nothing after the first.
    /// </summary>
    public static void ForceFinish()
    {
        if (self == null)
        {
            return;
        }

        if (self.inited == false)
        {
            return;
        }

        self.EndParade();
    }
}
