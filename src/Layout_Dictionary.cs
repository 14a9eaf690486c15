/*
 * Drives an encyclopedia screen with Cat, Food, Enemy and Trophy tabs, built on the L2 layout
 * controller. Static tables map each id to a display name, image and flavour text. Initialize
 * wires tab and sub-tab buttons that set viewMode and subViewMode and then call SetImage. SetImage
 * switches panes and tab highlights and then calls SetListImage to fill the visible list. Cat
 * lists are placed by hand on a grid whose entries Loop shows or hides by scroll position, while
 * food and enemy lists go to a ScrollViewObjectController with a fill action per row. Store cats
 * are listed only when StoreCatListUp finds their unlock condition met in user data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Constant;

using com.dornetro.unityLibraries.L1;
using com.dornetro.unityLibraries.L2;
using Debug = com.dornetro.unityLibraries.L2.Debug;


/// <summary>
/// The screen's state is the pair viewMode and subViewMode. Both strings also act as child names,
/// so SetListImage builds paths such as "Scroll/Cat/WalkCat/ListBase" straight from them, and a new
/// mode needs matching objects under Scroll.
/// </summary>
public class Layout_Dictionary : L2_LayoutController {
	/// <summary>
	/// Cached in Initialize. ListPositionActive adds its local y to each entry's y to tell whether
	/// the entry is on screen.
	/// </summary>
	private Transform		scrollTF;

	/// <summary>
	/// Maps a 1-based grid position to its list entry transform. SetListImage replaces it on every
	/// rebuild, and only the Cat branch fills it, which is the data ListPositionActive walks.
	/// </summary>
	private Dictionary<int, Transform>	listTFList;

	/// <summary>
	/// Top-level tab and first path segment under Scroll. It keeps its value between activations,
	/// so coming back to the screen reopens the last tab. It starts on the cat tab.
	/// </summary>
	private string			viewMode		= "Cat";
	/// <summary>
	/// Sub-tab and second path segment, so it must always be valid for the current viewMode. Each
	/// tab handler sets both fields together for that reason.
	/// </summary>
	private string			subViewMode		= "WalkCat";
	/// <summary>
	/// Countdown in seconds before the next visibility pass in ListPositionActive. It starts at 0.2
	/// so the first check waits slightly longer than the 0.1 used after each pass.
	/// </summary>
	private float			listPositionActiveCheckWait		= 0.2f;


	/// <summary>
	/// Built by StoreCatListUp with numbers 1..n as keys and store-cat image file names as values.
	/// It is static, so it is shared by every instance of this layout and rebuilt before each
	/// store-cat listing.
	/// </summary>
	private static Dictionary<int, string>	storeCats = new Dictionary<int, string>();

	/// <summary>
	/// Text for one walking cat in the detail panel. The grid icon is not read from here but built
	/// as "CatIcon_" plus the cat id.
	/// </summary>
	public class DictionaryWalkCatSettingBase {
		public string		name;
		public string		imageFileName;
		public string		text;
	}

	/// <summary>
	/// Text for one store cat. imageFileName doubles as the key for its unlock rule in
	/// StoreCatListUp and as the texture asset name loaded with Asset.Load.
	/// </summary>
	public class DictionaryStoreCatSettingBase {
		public string		name;
		public string		imageFileName;
		public string		text;
	}

	/// <summary>
	/// Boss entry. backgroundNumber picks the row background sprite, which is "bg" followed by the
	/// number.
	/// </summary>
	public class DictionaryEnemyBossSettingBase {
		public string		name;
		public string		imageFileName;
		public string		text;
		public int			backgroundNumber;
	}

	/// <summary>
	/// Normal enemy entry, shaped the same as the boss entry. The two are kept as separate types
	/// and separate tables.
	/// </summary>
	public class DictionaryEnemyNormalSettingBase {
		public string		name;
		public string		imageFileName;
		public string		text;
		public int			backgroundNumber;
	}

	/// <summary>
	/// Walking cat table keyed by cat id. Every id that WalkCatSetting lists, and every paid cat
	/// name other than "PayCaptain", must be a key here, or the click handler's indexer throws
	/// KeyNotFoundException when that entry is tapped. "t_shirtboy" must exist because it fills the
	/// detail panel by default.
	/// </summary>
	private static Dictionary<string, DictionaryWalkCatSettingBase>	dictionaryWalkCatBaseData = new Dictionary<string, DictionaryWalkCatSettingBase>{
		{
			"t_shirtboy",
			new DictionaryWalkCatSettingBase{
				name					= "男の子",
				imageFileName			= "CatIcon_t_shirtboy",
				text					= "ラフな格好で来ていいよと言われたのでTシャツを着て来たにゃんこ。周りのネコは意外と個性的な服を着ていて肩身が狭い。"
			}
		},
		{
			"t_shirtgirl",
			new DictionaryWalkCatSettingBase{
				name					= "女の子",
				imageFileName			= "CatIcon_t_shirtgirl",
				text					= "ラフな格好でいいよと言われたのでTシャツを着て来た。「ラフな格好でいいって言ったじゃない！」と自分を誘ったネコに激怒している"
			}
		},
		{
			"arabic",
			new DictionaryWalkCatSettingBase{
				name					= "アラビア風",
				imageFileName			= "CatIcon_arabic",
				text					= "カレー屋でバイトをしているのでターバンを巻いている。カレーはライスよりもナンよりも、実はうどん派。"
			}
		},
		{
			"primitive",
			new DictionaryWalkCatSettingBase{
				name					= "原始にゃんこ",
				imageFileName			= "CatIcon_primitive",
				text					= "猫田商事の敏腕サラリーマンだったが仕事に疲れ果て狩猟生活に回帰した。狩りの勘もよく、仲間から尊敬されている。"
			}
		},
		{
			"schoolgirl",
			new DictionaryWalkCatSettingBase{
				name					= "女子高生にゃんこ",
				imageFileName			= "CatIcon_schoolgirl",
				text					= "私服を選ぶのが面倒なので制服を着ている。気合の入った私服を来ているネコより制服の方が受けることを計算している。"
			}
		},
		{
			"work",
			new DictionaryWalkCatSettingBase{
				name					= "工事にゃんこ",
				imageFileName			= "CatIcon_work",
				text					= "工事現場で日々汗を流して働いているにゃんこ。休日に妻と子供と一緒にゆっくり過ごすのを楽しみに今日も仕事を頑張っている。"
			}
		},
		{
			"BakugaiBoy",
			new DictionaryWalkCatSettingBase{
				name					= "爆買いにゃんこ男の子",
				imageFileName			= "CatIcon_BakugaiBoy",
				text					= "爆買い大好きなにゃんこ。買ってきたものを開封している様子を動画サイトに投稿するのが趣味だが、再生回数はなかなかのびない。"
			}
		},
		{
			"BakugaiGirl",
			new DictionaryWalkCatSettingBase{
				name					= "爆買いにゃんこ女の子",
				imageFileName			= "CatIcon_BakugaiGirl",
				text					= "爆買いでストレス発散をするのが生きがいのにゃんこ。ブランド物の紙袋を捨てられないタイプで、家は紙袋で溢れかえっている。"
			}
		},
		{
			"Kimono",
			new DictionaryWalkCatSettingBase{
				name					= "着物にゃんこ",
				imageFileName			= "CatIcon_Kimono",
				text					= "着物の着付けはいつもおばあちゃんにやってもらっている。「来月から着付け教室に行く！」と毎月言っている。"
			}
		},
		{
			"Sailor",
			new DictionaryWalkCatSettingBase{
				name					= "セーラー服にゃんこ",
				imageFileName			= "CatIcon_Sailor",
				text					= "私服を選ぶのが面倒なので制服を着ている。ブレザーの女子高生にゃんことはすれ違った時に会釈する程度の仲。"
			}
		},
		{
			"Captain",
			new DictionaryWalkCatSettingBase{
				name					= "隊長",
				imageFileName			= "CatIcon_Captain",
				text					= "いつも全財産を背負って歩いてるねこ。ヘルメットは命よりも大事で地震がきたらヘルメットを抱きかかえて守るらしい。"
			}
		},
		{
			"ribbonGirl",
			new DictionaryWalkCatSettingBase{
				name					= "キュートにゃんこ",
				imageFileName			= "CatIcon_ribbonGirl",
				text					= "スイーツとお手軽価格のコスメを愛する今ドキの女の子。最近「くびれができるクッション」を買ったが全く成果が出ず機嫌が悪い。"
			}
		},
		{
			"princess",
			new DictionaryWalkCatSettingBase{
				name					= "プリンセス",
				imageFileName			= "CatIcon_princess",
				text					= "甘やかされてちょっぴりわがままに育ったお姫様。スイーツ食べ歩きブログをやっているが、父の王様からしかコメントが来ない。"
			}
		},
		{
			"lady",
			new DictionaryWalkCatSettingBase{
				name					= "お嬢様にゃんこ",
				imageFileName			= "CatIcon_lady",
				text					= "裕福な家庭で愛されて育ったお嬢様。チェーンのハンバーガー屋や牛丼屋に行ったことがなく、ちょっぴり憧れを持っている。"
			}
		},
		{
			"witch",
			new DictionaryWalkCatSettingBase{
				name					= "女の子魔法使い",
				imageFileName			= "CatIcon_witch",
				text					= "地球に優しいエコロジーってなんだろう？魔法だ！！そう気づいた日から魔法の特訓を始め今では調理に使う火は全部魔法になった。"
			}
		},
		{
			"Baron",
			new DictionaryWalkCatSettingBase{
				name					= "ひげ男爵",
				imageFileName			= "CatIcon_Baron",
				text					= "付け髭を付けて、ジュースを飲むダンディー志向のネコ。太ってきたウエストは貫禄ということで自分を納得させている。"
			}
		},
		{
			"Gothic",
			new DictionaryWalkCatSettingBase{
				name					= "ゴスロリにゃんこ",
				imageFileName			= "CatIcon_Gothic",
				text					= "ヴィジュアル系バンドの追っかけをしている。普段はおとなしい性格だが、ライブに行くと首がもげそうな勢いでヘドバンをする。"
			}
		},
		{
			"Lolita",
			new DictionaryWalkCatSettingBase{
				name					= "ロリータにゃんこ",
				imageFileName			= "CatIcon_Lolita",
				text					= "ロリータファッションに命をかけているネコ。実は元スケバンで、怒るとドスの利いた声で威嚇してくる。"
			}
		},
		{
			"Maid",
			new DictionaryWalkCatSettingBase{
				name					= "メイドにゃんこ",
				imageFileName			= "CatIcon_Maid",
				text					= "メイドの格好をしているが、実はお姫様。メイドさんの格好が好きなだけで炊事洗濯などは一切できないらしい。"
			}
		},
		{
			"KaneZukin",
			new DictionaryWalkCatSettingBase{
				name					= "かねずきんちゃん",
				imageFileName			= "CatIcon_KaneZukin",
				text					= "花より団子より金♪思っていても言えないことを堂々と宣言できるにゃんこ。お金が好きにゃん♪"
			}
		},
		{
			"Otohime",
			new DictionaryWalkCatSettingBase{
				name					= "天女コスプレイヤー",
				imageFileName			= "CatIcon_Otohime",
				text					= "なぜか天女のコスプレをしているにゃんこ。元ギャル系雑誌の読者モデルだっただけあり、かなり美人。"
			}
		},
		{
			"Wedding",
			new DictionaryWalkCatSettingBase{
				name					= "お金好き夫婦",
				imageFileName			= "CatIcon_Wedding",
				text					= "愛も金も手に入れたパーフェクトにゃんこ。二人の間にあるお金が消えた時それでも愛は残るのか？それは誰にも分からないにゃ"
			}
		}
	};


	/// <summary>
	/// Store cat table. In every entry the key equals imageFileName, and that matters:
	/// StoreCatListUp stores imageFileName in storeCats, and the click handler then uses that value
	/// as a key back into this table. Each imageFileName also needs a matching rule in
	/// storeListEnableFunc.
	/// </summary>
	private static Dictionary<string, DictionaryStoreCatSettingBase>	dictionaryStoreCatBaseData = new Dictionary<string, DictionaryStoreCatSettingBase>{
		{
			"StoreIcon_MainShop_1",
			new DictionaryStoreCatSettingBase{
				name					= "まんぷく食堂のねこ",
				imageFileName			= "StoreIcon_MainShop_1",
				text					= "食いしん坊なねこたちのために日々食事を提供している。多忙のため本人はコンビニ弁当ばかり食べている。"
			}
		},
		{
			"StoreIcon_MainSakura_1",
			new DictionaryStoreCatSettingBase{
				name					= "さくら食堂ねこ",
				imageFileName			= "StoreIcon_MainSakura_1",
				text					= "さくら食堂の店長にゃんこ。いつもホンワカしているが、好きなアイドルの話になると異常に饒舌になる。"
			}
		},
		{
			"StoreIcon_MainSakura_2",
			new DictionaryStoreCatSettingBase{
				name					= "団子でぶねこ",
				imageFileName			= "StoreIcon_MainSakura_2",
				text					= "お団子を一日中食べて食堂の宣伝をしているデブねこ。ときどきお団子を喉に詰まらせてむせている。"
			}
		},
		{
			"StoreIcon_MainSatutaba_1",
			new DictionaryStoreCatSettingBase{
				name					= "札束風呂食堂のねこ",
				imageFileName			= "StoreIcon_MainSatutaba_1",
				text					= "札束食堂の店長。ピン札を常に口にくわえたちょっぴり奇妙なねこ。小銭を口に入れられると激怒する。"
			}
		},
		{
			"StoreIcon_MainSatutaba_2",
			new DictionaryStoreCatSettingBase{
				name					= "札束風呂のでぶねこ",
				imageFileName			= "StoreIcon_MainSatutaba_2",
				text					= "札束風呂に入って食堂の宣伝をしているデブねこ。体に札束の匂いがつくので帰ったらお風呂に念入りに入浴する。"
			}
		},
		{
			"StoreIcon_Hamburger_1",
			new DictionaryStoreCatSettingBase{
				name					= "ハンバーガー食堂のねこ",
				imageFileName			= "StoreIcon_Hamburger_1",
				text					= "ハンバーガーを愛するあまりお店もハンバーガー仕様に改造してしまったねこ。フライドポテトには客が引くほど塩をふるらしい。"
			}
		},
		{
			"StoreIcon_MainBonus_1",
			new DictionaryStoreCatSettingBase{
				name					= "屋根の上のねこ",
				imageFileName			= "StoreIcon_MainBonus_1",
				text					= "販売数ボーナスを皆さんにお届けするねこ。お届けだけでなく、ラッピングも彼女が心をこめてやっているらしい。"
			}
		},
		{
			"StoreIcon_Fukubukuro_1",
			new DictionaryStoreCatSettingBase{
				name					= "福子ちゃん",
				imageFileName			= "StoreIcon_Fukubukuro_1",
				text					= "アイドルを目指し日々精進しているにゃんこ。握手会ではファンの手がちぎれんばかりの握力で手を握る。"
			}
		},
		{
			"StoreIcon_Pudding_1",
			new DictionaryStoreCatSettingBase{
				name					= "プリン屋さんのねこ",
				imageFileName			= "StoreIcon_Pudding_1",
				text					= "実家は和菓子屋さんだったが、プチンとして食べるぷるぷるプリンの魅力にハマりプリン屋さんを開業した。和菓子も今でも好き。"
			}
		},
		{
			"StoreIcon_Pudding_2",
			new DictionaryStoreCatSettingBase{
				name					= "アラモード紳士",
				imageFileName			= "StoreIcon_Pudding_2",
				text					= "プリンアラモード屋の店主を務めるダンディなにゃんこ。動じない性格だが、大好きな女性声優の結婚報道には少し泣いた。"
			}
		},
		{
			"StoreIcon_Onigiri_1",
			new DictionaryStoreCatSettingBase{
				name					= "おにぎり屋さんのねこ",
				imageFileName			= "StoreIcon_Onigiri_1",
				text					= "肉球でにぎにぎしたほかほかおにぎりを提供してくれるおばちゃんネコ。お客さんとおしゃべりするのが大好き。"
			}
		},
		{
			"StoreIcon_Sweets_1",
			new DictionaryStoreCatSettingBase{
				name					= "お菓子やさんのねこ",
				imageFileName			= "StoreIcon_Sweets_1",
				text					= "お菓子好きが高じてお菓子屋さんになったネコ。売り物のお菓子をつまみ食いしたくなっちゃうけど我慢にゃ～"
			}
		},
		{
			"StoreIcon_Sweets_2",
			new DictionaryStoreCatSettingBase{
				name					= "魔法使いのねこ",
				imageFileName			= "StoreIcon_Sweets_2",
				text					= "魔法でお菓子を作り出すにゃんこ。魔法の資格は無職時代に通信教育で取得したらしい。"
			}
		},
		{
			"StoreIcon_Sweets_3",
			new DictionaryStoreCatSettingBase{
				name					= "まぜまぜねこ",
				imageFileName			= "StoreIcon_Sweets_3",
				text					= "まぜまぜ係のネコ。隣にいる魔法使いの呪文がうるさくてしょうがない。魔法でおいしくなるほどお菓子は甘くニャイ！！"
			}
		},
		{
			"StoreIcon_Bakery_1",
			new DictionaryStoreCatSettingBase{
				name					= "パン屋さんのねこ",
				imageFileName			= "StoreIcon_Bakery_1",
				text					= "シャイで優しいパン屋の店主にゃんこ。彼の焼くパンは絶品！本当はごはん派なのは内緒にゃ～"
			}
		},
		{
			"StoreIcon_Mochi_1",
			new DictionaryStoreCatSettingBase{
				name					= "お餅やさんの女将",
				imageFileName			= "StoreIcon_Mochi_1",
				text					= "つきたてのお餅をその場で焼いて提供してくれるにゃんこ。結婚10年目のご主人にゃんことはいまだにラブラブで、手を繋いで歩く仲。"
			}
		},
		{
			"StoreIcon_Mochi_2",
			new DictionaryStoreCatSettingBase{
				name					= "お餅屋さんのご主人",
				imageFileName			= "StoreIcon_Mochi_2",
				text					= "お餅屋さんの寡黙なご主人にゃんこ。暑い夏も決してクーラーをつけず、うちわで暑さをしのごうとする。"
			}
		},
		{
			"StoreIcon_Milk_1",
			new DictionaryStoreCatSettingBase{
				name					= "牛乳屋さんのねこ",
				imageFileName			= "StoreIcon_Milk_1",
				text					= "牛さんと大の仲良しの牛乳屋さんにゃんこ。休日は牛さんたちと一緒にキャンプに出かけるのが楽しみ。"
			}
		},
		{
			"StoreIcon_FryPan_1",
			new DictionaryStoreCatSettingBase{
				name					= "フライパン屋さんのねこ",
				imageFileName			= "StoreIcon_FryPan_1",
				text					= "目玉焼きが大好きなにゃんこ。争いを好まない性格で、「目玉焼きに何をかけて食べるか論争」が苦手。"
			}
		},
		{
			"StoreIcon_FryPan_2",
			new DictionaryStoreCatSettingBase{
				name					= "火加減にゃんこ",
				imageFileName			= "StoreIcon_FryPan_2",
				text					= "目玉焼きの焼き加減を調節する役目を与えられたにゃんこ。命がけで火加減を見守る。"
			}
		},
		{
			"StoreIcon_Steak_1",
			new DictionaryStoreCatSettingBase{
				name					= "ステーキ屋さんのねこ",
				imageFileName			= "StoreIcon_Steak_1",
				text					= "ステーキハウスの店長にゃんこ。西部劇が大好きで、ときどきカウボーイのコスプレをしてお店に立ちたいと思うことも。"
			}
		},
		{
			"StoreIcon_Steak_2",
			new DictionaryStoreCatSettingBase{
				name					= "見守りにゃんこ",
				imageFileName			= "StoreIcon_Steak_2",
				text					= "ステーキの焼き加減をじっと見守るにゃんこ。以前は交通量調査のアルバイトをしていたらしい。"
			}
		},
		{
			"StoreIcon_Crab_1",
			new DictionaryStoreCatSettingBase{
				name					= "カニ屋さんのねこ",
				imageFileName			= "StoreIcon_Crab_1",
				text					= "カニ屋さんの店長にゃんこ。「タラバガニはカニじゃなくてヤドカリの一種だって知ってたかにゃ？」が口癖。"
			}
		},
		{
			"StoreIcon_Chicken_1",
			new DictionaryStoreCatSettingBase{
				name					= "チキンの丸焼き屋さんのねこ",
				imageFileName			= "StoreIcon_Chicken_1",
				text					= "焼きたてチキンを売る威勢のいいあんちゃんネコ。休日は地元の小学生にサッカーを教えている。"
			}
		},
		{
			"StoreIcon_Fugu_1",
			new DictionaryStoreCatSettingBase{
				name					= "ふぐ屋さんのねこ",
				imageFileName			= "StoreIcon_Fugu_1",
				text					= "ふぐが大好きなふぐ屋の店長だが、本当はお寿司屋さんの職人になりたかったらしく寿司屋の大将にゃんこのことを尊敬している。"
			}
		},
		{
			"StoreIcon_Juice_1",
			new DictionaryStoreCatSettingBase{
				name					= "ジュース屋さんの店長ねこ",
				imageFileName			= "StoreIcon_Juice_1",
				text					= "ジュース屋の二代目店長にゃんこ。常に５分前行動を心がけ、ビジネス書を週に１０冊は読む努力家。"
			}
		},
		{
			"StoreIcon_Juice_2",
			new DictionaryStoreCatSettingBase{
				name					= "フルーツねこ",
				imageFileName			= "StoreIcon_Juice_2",
				text					= "お笑い芸人を目指しつつジュース屋でバイトしているにゃんこ。フルーツをひたすら樽に入れながらネタを考えている。"
			}
		},
		{
			"StoreIcon_Juice_3",
			new DictionaryStoreCatSettingBase{
				name					= "自転車ねこ",
				imageFileName			= "StoreIcon_Juice_3",
				text					= "自転車型の装置でフルーツを撹拌しているにゃんこ。本物の自転車には乗れないので普段は三輪車で移動している。"
			}
		},
		{
			"StoreIcon_Cake_1",
			new DictionaryStoreCatSettingBase{
				name					= "ケーキ屋さんのねこ",
				imageFileName			= "StoreIcon_Cake_1",
				text					= "彼の作る甘いお菓子と甘い言葉に女子はメロメロ。口コミで噂が広まり、最近はときどきバラエティ番組に出演するようになった。"
			}
		},
		{
			"StoreIcon_Sushi_1",
			new DictionaryStoreCatSettingBase{
				name					= "お寿司屋さんのねこ",
				imageFileName			= "StoreIcon_Sushi_1",
				text					= "寿司屋の大将にゃんこ。実は近所のスーパーで仕入れたお刺身をお寿司のネタにしているらしい。"
			}
		},
		{
			"StoreIcon_Maid_1",
			new DictionaryStoreCatSettingBase{
				name					= "メイド喫茶のねこ",
				imageFileName			= "StoreIcon_Maid_1",
				text					= "萌え萌えにゃん♪なメイドさんにゃんこ。休日は一日中すっぴんで高校時代のジャージを着てごろごろしている。"
			}
		},
		{
			"StoreIcon_Maid_2",
			new DictionaryStoreCatSettingBase{
				name					= "紳士なねこ",
				imageFileName			= "StoreIcon_Maid_2",
				text					= "メイド喫茶の常連な紳士にゃんこ。言葉遣いに厳しく、「ら抜き言葉」を使う若者をよく注意している。"
			}
		},
		{
			"StoreIcon_Cafe_1",
			new DictionaryStoreCatSettingBase{
				name					= "アリスのねこ",
				imageFileName			= "StoreIcon_Cafe_1",
				text					= "アリスコスプレで店に立つ女の子のにゃんこ。白雪姫やシンデレラのコスプレもやってみたいと密かに思っている。"
			}
		},
		{
			"StoreIcon_Sandpit_1",
			new DictionaryStoreCatSettingBase{
				name					= "砂場屋さんのねこ",
				imageFileName			= "StoreIcon_Sandpit_1",
				text					= "夢のお砂場屋さんを開業したネコ。お家にお砂場があるのは一部の上流階級のネコ達だけにゃ～"
			}
		},
		{
			"StoreIcon_Sandpit_2",
			new DictionaryStoreCatSettingBase{
				name					= "女の子のねこ",
				imageFileName			= "StoreIcon_Sandpit_2",
				text					= "お砂場ではしゃいでいる女の子のネコ。日焼けが気になるお仕事なので毎日日焼け止めクリームを大量に消費している。"
			}
		},
		{
			"StoreIcon_Sandpit_3",
			new DictionaryStoreCatSettingBase{
				name					= "お昼寝にゃんこ",
				imageFileName			= "StoreIcon_Sandpit_3",
				text					= "ただ寝るだけという夢の職業を手に入れたにゃんこ。しかし寝続けるのも辛いので、休日は数学の勉強を独学でしている"
			}
		},
		{
			"StoreIcon_PigBank_1",
			new DictionaryStoreCatSettingBase{
				name					= "銀行員のねこ",
				imageFileName			= "StoreIcon_PigBank_1",
				text					= "ラフな制服に身を包んだ銀行員のにゃんこ。大好きなお金に囲まれた職場で働けていることに日々感謝している。"
			}
		},
		{
			"StoreIcon_PigBank_2",
			new DictionaryStoreCatSettingBase{
				name					= "金貨のねこ",
				imageFileName			= "StoreIcon_PigBank_2",
				text					= "金遣いがちょっぴり荒いにゃんこ。一ヶ月のお給料を全て煮干しにつぎ込んだ経験がある。"
			}
		},
		{
			"StoreIcon_PigBank_3",
			new DictionaryStoreCatSettingBase{
				name					= "札束のねこ",
				imageFileName			= "StoreIcon_PigBank_3",
				text					= "札束を数える係のにゃんこ。数が合っているか心配になって何度も数え直して確認しちゃうタイプ。"
			}
		},
		{
			"StoreIcon_DonguriWepon_1",
			new DictionaryStoreCatSettingBase{
				name					= "武器屋のねこ",
				imageFileName			= "StoreIcon_DonguriWepon_1",
				text					= "武器屋の店主を務める勇ましいにゃんこ。いつか自分も勇者として活躍したいという思いから、毎日10kmのランニングを欠かさない。"
			}
		},
		{
			"StoreIcon_DonguriWepon_2",
			new DictionaryStoreCatSettingBase{
				name					= "どんぐりにゃんこ",
				imageFileName			= "StoreIcon_DonguriWepon_2",
				text					= "巨大パチンコのどんぐりを引っ張り続けるという過酷な仕事を務めるねこ。毎晩眠れないほどの筋肉痛に悩まされている。"
			}
		},
		{
			"StoreIcon_NewsPaperProtector_1",
			new DictionaryStoreCatSettingBase{
				name					= "兜にゃんこ",
				imageFileName			= "StoreIcon_NewsPaperProtector_1",
				text					= "新聞紙の兜の防御力は世界一と豪語するにゃんこ。「そんな装備で大丈夫か？」と言いたいために防具屋をやっているフシがある。"
			}
		},
		{
			"StoreIcon_NewsPaperProtector_2",
			new DictionaryStoreCatSettingBase{
				name					= "新聞紙にゃんこ",
				imageFileName			= "StoreIcon_NewsPaperProtector_2",
				text					= "新聞紙をひたすら折って兜を作り続けるにゃんこ。手に新聞紙の匂いがつくと仕事をしてるな～と実感するらしい。"
			}
		},
		{
			"StoreIcon_NewsPaperProtector_3",
			new DictionaryStoreCatSettingBase{
				name					= "折り紙にゃんこ",
				imageFileName			= "StoreIcon_NewsPaperProtector_3",
				text					= "折り紙で兜や帽子を作り続けるにゃんこ。仕事中に飽きて鶴を折り始めることがあるのでよく怒られている。"
			}
		},
		{
			"StoreIcon_KyoukaFruits_1",
			new DictionaryStoreCatSettingBase{
				name					= "フルーツ屋さんの京香",
				imageFileName			= "StoreIcon_KyoukaFruits_1",
				text					= "お金をひたすら拾い集めるのにも少し飽きたので自分もフルーツ屋さんをやろうと決意した京香さん。好きなフルーツはイチゴ。"
			}
		},
		{
			"StoreIcon_SakuraSweets_1",
			new DictionaryStoreCatSettingBase{
				name					= "お菓子屋さんのサクラ",
				imageFileName			= "StoreIcon_SakuraSweets_1",
				text					= "楽しそうに商売するネコ達を見て自分もお菓子屋さんを始めたサクラ。魔法に頼ると必ず失敗するので売り物のお菓子は全て手作り。"
			}
		},
		{
			"StoreIcon_StAttendant_1",
			new DictionaryStoreCatSettingBase{
				name					= "駅員にゃん平",
				imageFileName			= "StoreIcon_StAttendant_1",
				text					= "憧れの駅員になって張り切って働いているにゃんこ。前職はスーパーの品出し係として働いていた。"
			}
		},
		{
			"StoreIcon_StAttendant_2",
			new DictionaryStoreCatSettingBase{
				name					= "駅員にゃん一",
				imageFileName			= "StoreIcon_StAttendant_2",
				text					= "無職だったが、父親のコネで駅員として働くことになった。早朝からの仕事なので辛いが、お客様の笑顔のために頑張っている。"
			}
		},
		{
			"StoreIcon_Balloon_1",
			new DictionaryStoreCatSettingBase{
				name					= "飛べないにゃんこ",
				imageFileName			= "StoreIcon_Balloon_1",
				text					= "大学で古文を専攻していた文系にゃんこだが、気球を完成させるべく日々奮闘している。一日に栄養ドリンクを3本は飲む。"
			}
		},
		{
			"StoreIcon_Balloon_2",
			new DictionaryStoreCatSettingBase{
				name					= "飛びたいにゃんこ",
				imageFileName			= "StoreIcon_Balloon_2",
				text					= "空に憧れて気球制作に携わっているにゃんこ。相方が頑張りすぎて倒れないか日々心配している。"
			}
		},
		{
			"StoreIcon_LvUp_1",
			new DictionaryStoreCatSettingBase{
				name					= "シロ",
				imageFileName			= "StoreIcon_LvUp_1",
				text					= "レベルアップの喜びを体全体で表現するにゃんこ。普段はダンサーをしているので、表現力は抜群。"
			}
		},
		{
			"StoreIcon_LvUp_2",
			new DictionaryStoreCatSettingBase{
				name					= "にゃー太",
				imageFileName			= "StoreIcon_LvUp_2",
				text					= "ちょっぴりあわてんぼうなにゃんこ。家の鍵をちゃんと閉めたか気になって家へ戻ることが多い。"
			}
		},
		{
			"StoreIcon_LvUp_3",
			new DictionaryStoreCatSettingBase{
				name					= "にゃん助",
				imageFileName			= "StoreIcon_LvUp_3",
				text					= "いつもスマイルを絶やさないにゃんこ。でも冷蔵庫のプリンを食べられたときは烈火の如く怒る。"
			}
		},
		{
			"StoreIcon_LvUp_4",
			new DictionaryStoreCatSettingBase{
				name					= "にゃん太郎",
				imageFileName			= "StoreIcon_LvUp_4",
				text					= "キラキラおめめがチャームポイントのにゃんこ。実はカラコンを入れて黒目を大きく見せている。"
			}
		},
		{
			"StoreIcon_Mammoth_1",
			new DictionaryStoreCatSettingBase{
				name					= "マンモス肉屋店長ねこ",
				imageFileName			= "StoreIcon_Mammoth_1",
				text					= "マンモス肉を愛してやまないねこ。マンモス肉の味付けは塩と胡椒以外認めない！と頑なに言い続けている。"
			}
		},
		{
			"StoreIcon_Mammoth_2",
			new DictionaryStoreCatSettingBase{
				name					= "見習いねこ",
				imageFileName			= "StoreIcon_Mammoth_2",
				text					= "マンモスをしとめて来るのは店長ではなく実は彼。しかし店長のメンツを保つためそのことはひた隠しにしている健気なネコ。"
			}
		},
		{
			"StoreIcon_WatermelonCrasher_1",
			new DictionaryStoreCatSettingBase{
				name					= "ビキニにゃんこ",
				imageFileName			= "StoreIcon_WatermelonCrasher_1",
				text					= "夏に海辺でバイトするってリア充じゃん！と軽い気持ちで働き始めたが、意外と客が来るし日焼け対策も大変なので後悔している。"
			}
		},
		{
			"StoreIcon_WatermelonCrasher_2",
			new DictionaryStoreCatSettingBase{
				name					= "スイカ割りねこ",
				imageFileName			= "StoreIcon_WatermelonCrasher_2",
				text					= "淡々とスイカを割り続けるネコ。腕の筋肉痛がつらすぎて眠れない夜もあるがなんとか仕事を継続している。"
			}
		},
		{
			"StoreIcon_WatermelonCrasher_3",
			new DictionaryStoreCatSettingBase{
				name					= "スイカ魔法ねこ",
				imageFileName			= "StoreIcon_WatermelonCrasher_3",
				text					= "ひたすらスイカを出現させる係のネコ。本当はすごい魔法使いでモンスターも簡単に倒せるのだが特に戦闘に参加はしない。"
			}
		},
		{
			"StoreIcon_SunnySideUp_1",
			new DictionaryStoreCatSettingBase{
				name					= "目玉焼きねこ",
				imageFileName			= "StoreIcon_SunnySideUp_1",
				text					= "固めに焼いた目玉焼きに命をかけているネコ。しかしなぜかゆでたまごは半熟派なことを本人も疑問に思っている。"
			}
		},
		{
			"StoreIcon_SunnySideUp_2",
			new DictionaryStoreCatSettingBase{
				name					= "ケチャップねこ",
				imageFileName			= "StoreIcon_SunnySideUp_2",
				text					= "目玉焼きにケチャップで顔を描く器用なネコ。本人は目玉焼きにマヨネーズをかけて食べるのが好きらしい。"
			}
		},
		{
			"StoreIcon_SunnySideUp_3",
			new DictionaryStoreCatSettingBase{
				name					= "目玉焼き魔法ねこ",
				imageFileName			= "StoreIcon_SunnySideUp_3",
				text					= "ひたすら魔法で目玉焼きを出すネコ。たまにはオムレツや卵焼きも出してみたいなあと思いつつ仕事に取り組んでいる。"
			}
		},
		{
			"StoreIcon_NekoCan",
			new DictionaryStoreCatSettingBase{
				name					= "猫缶食堂にゃんこ",
				imageFileName			= "StoreIcon_NekoCan",
				text					= "おいしい猫缶の研究に余念がないネコ。研究のためにドッグフードも試しに食べてみるほどストイック。"
			}
		},
		{
			"StoreIcon_Adventurer_1",
			new DictionaryStoreCatSettingBase{
				name					= "気球で冒険にゃんこ",
				imageFileName			= "StoreIcon_Adventurer_1",
				text					= "気球で旅をする時以外は基本寝てばかりのネコ。だが好きな深夜アニメは必ずリアルタイムで視聴するというポリシーがある。"
			}
		},
		{
			"StoreIcon_Adventurer_2",
			new DictionaryStoreCatSettingBase{
				name					= "気球場にゃんこ",
				imageFileName			= "StoreIcon_Adventurer_2",
				text					= "気球で冒険するにゃんこをいつも応援している。たいへんな高所恐怖症なので自分は気球には絶対に乗らない。"
			}
		},
		{
			"StoreIcon_Reception",
			new DictionaryStoreCatSettingBase{
				name					= "露店受付にゃんこ",
				imageFileName			= "StoreIcon_Reception",
				text					= "露天の受付として働くにゃんこ。いざメイクを落とすと目がどこにあるのかわからないくらい目が小さいらしい。"
			}
		},
		{
			"StoreIcon_StreetStall_3",
			new DictionaryStoreCatSettingBase{
				name					= "露店にゃんこハナコ",
				imageFileName			= "StoreIcon_StreetStall_3",
				text					= "お母さんからもらったリボンがチャームポイントのネコ。週末になると必ず実家の両親に顔を見せに行く孝行娘。"
			}
		},
		{
			"StoreIcon_StreetStall_2",
			new DictionaryStoreCatSettingBase{
				name					= "露店にゃんこナミエ",
				imageFileName			= "StoreIcon_StreetStall_2",
				text					= "海賊王を目指す某漫画に影響を受けて常に麦わら帽子をかぶっているネコ。いつか海賊団の航海士になるのが夢。"
			}
		},
		{
			"StoreIcon_StreetStall_1",
			new DictionaryStoreCatSettingBase{
				name					= "露店にゃんこアオイ",
				imageFileName			= "StoreIcon_StreetStall_1",
				text					= "ロリータファッションに命をかけていて、毎月のお給料を全て服に突っ込むネコ。実は今年で３３歳になる。"
			}
		},
		{
			"StoreIcon_StreetStall_4",
			new DictionaryStoreCatSettingBase{
				name					= "露店にゃんこミドリ",
				imageFileName			= "StoreIcon_StreetStall_4",
				text					= "最近子供も大きくなってきたのでパートとして露店で働き始めた。手作りのキャラ弁の写真をSNSにアップするのが趣味。"
			}
		},
		{
			"StoreIcon_Guard_2",
			new DictionaryStoreCatSettingBase{
				name					= "警備員にゃん彦",
				imageFileName			= "StoreIcon_Guard_2",
				text					= "高校時代から付き合っていた彼女と別れてからというもの、狂ったように仕事ばかりしている。後輩に優しい。"
			}
		},
		{
			"StoreIcon_Guard_1",
			new DictionaryStoreCatSettingBase{
				name					= "警備員にゃん丸",
				imageFileName			= "StoreIcon_Guard_1",
				text					= "実はたいへんなラーメンマニアで、ラーメン好きの間では知らない人はいないと言われている。ブログは結構辛口。"
			}
		},
	};


	/// <summary>
	/// Normal enemy table keyed by enemy id. Rows are filled by indexing it with ids from
	/// StageSetting.GetDictionaryNormalEnemys, so each returned id must be a key. The row image
	/// uses the id itself as the sprite name.
	/// </summary>
	private static Dictionary<string, DictionaryEnemyNormalSettingBase>	dictionaryEnemyNormalBaseData = new Dictionary<string, DictionaryEnemyNormalSettingBase>{
		{
			"enemy_bear",
			new DictionaryEnemyNormalSettingBase{
				name					= "エネミーベア",
				imageFileName			= "enemy_bear",
				text					= "目つきが悪いことを気にしていて、毎朝鏡の前で笑顔の練習をしている。鋭い目線がセクシーだと陰で言われていることを本人は知らない。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_slime",
			new DictionaryEnemyNormalSettingBase{
				name					= "スライム",
				imageFileName			= "enemy_slime",
				text					= "ゲームのマスコット的な存在になることが夢。勇者とおぼしき冒険者を見つけるとどんな手を使ってでも仲間になろうとする。",
				backgroundNumber		= 1
			}
		},
		{
			"enemy_goblin",
			new DictionaryEnemyNormalSettingBase{
				name					= "ゴブゴブリン",
				imageFileName			= "enemy_goblin",
				text					= "平凡なゴブリンに見えるが、実はたいへんな免許マニア。三輪車からほろ馬車まで様々な乗り物の免許を持っている。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_pinkdrg",
			new DictionaryEnemyNormalSettingBase{
				name					= "ウシドーラ",
				imageFileName			= "enemy_pinkdrg",
				text					= "牛のような見た目のドラゴン。手に持っているミルクカンには牛乳ではなく練乳が入っている。女子がひくくらい甘党。",
				backgroundNumber		= 12
			}
		},
		{
			"enemy_minidragon",
			new DictionaryEnemyNormalSettingBase{
				name					= "ミニドラ",
				imageFileName			= "enemy_minidragon",
				text					= "小さな見た目がコンプレックスだったが、最近原宿に行ったら女子高生に「カワイイ～」とチヤホヤされたのでやや調子に乗っている。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_ichirin",
			new DictionaryEnemyNormalSettingBase{
				name					= "一輪車ピヨトマ",
				imageFileName			= "enemy_ichirin",
				text					= "大のトマト嫌いだが、トマト農家を営む実家を宣伝するためにいやいや帽子と一輪車をトマト仕様にしている。地元で暮らす元カノが先日結婚した。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_hermitcarrot",
			new DictionaryEnemyNormalSettingBase{
				name					= "ニンジン仙人",
				imageFileName			= "enemy_hermitcarrot",
				text					= "その風貌と雲に乗るさまから仙人扱いされているが、実は普通の老人。雲は通販で買ったもので、好きな食べ物はハンバーガーとポテチ。",
				backgroundNumber		= 13
			}
		},
		{
			"enemy_com",
			new DictionaryEnemyNormalSettingBase{
				name					= "もろこしジェントル",
				imageFileName			= "enemy_greenoniondevil",
				text					= "ロンドン生まれのとうもろこしモンスター。紳士的なナイスミドルだが、お釣りを渡すときにモタつくコンビニ店員にだけはとても厳しい。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_magmaslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "マグマーグ",
				imageFileName			= "enemy_magmaslime",
				text					= "火山地帯で暮らしているが、噴火をものすごく恐れるあまり常に泣きそうな顔をしている。シェルターを作るために500円玉貯金を始めた。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_shrimpknight",
			new DictionaryEnemyNormalSettingBase{
				name					= "シュリンプナイト",
				imageFileName			= "enemy_shrimpknight",
				text					= "勇ましく誇り高い騎士！…に見えるが、実は剣も盾も甲冑もパーティーグッズ。引越屋のバイトでもらった初任給で購入した宝物らしい。",
				backgroundNumber		= 13
			}
		},
		{
			"enemy_chick",
			new DictionaryEnemyNormalSettingBase{
				name					= "目玉焼きヒヨコ",
				imageFileName			= "enemy_chick",
				text					= "たまごパックによって-45歳の若さを保っているヒヨコ（実際はニワトリになっている筈の年齢）アンチエイジングの神としておばさまに人気。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_greenbird",
			new DictionaryEnemyNormalSettingBase{
				name					= "オウムシークヮーサー",
				imageFileName			= "enemy_greenbird",
				text					= "明るく人当たりのよいオウム系モンスターだが、なぜか常にシークヮーサーの帽子をかぶっている変わり者。埼玉県朝霞市出身。",
				backgroundNumber		= 1
			}
		},
		{
			"enemy_fireslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ファイヤースライム",
				imageFileName			= "enemy_fireslime",
				text					= "火の力を持つスライム。マッチ売りの少女に憧れてマッチの訪問販売を始めた。周囲は反対したが意外にも売れ行きは好調らしい。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_mantbear",
			new DictionaryEnemyNormalSettingBase{
				name					= "マントベア",
				imageFileName			= "enemy_mantbear",
				text					= "日がな一日ヒーローごっこに明け暮れるクマ型モンスター。志望大学に６年間落ち続けノイローゼになったのが原因。",
				backgroundNumber		= 11
			}
		},
		{
			"enemy_magicalbird",
			new DictionaryEnemyNormalSettingBase{
				name					= "ニワトリキング",
				imageFileName			= "enemy_magicalbird",
				text					= "金の王冠と金の杖を持った気高いニワトリの王。実は倹約家で、クレジットカードを持たず、飛行機で移動する際は必ずエコノミーに乗る。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_well",
			new DictionaryEnemyNormalSettingBase{
				name					= "ムーブイ",
				imageFileName			= "enemy_well",
				text					= "かわいらしい見た目だが、屈強な成人男性のように声がドス低い。その個性を活かし、最近声優学校に通い始めた。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_reddemon",
			new DictionaryEnemyNormalSettingBase{
				name					= "キュービックオニオニ",
				imageFileName			= "enemy_reddemon",
				text					= "丸顔な自分が嫌で小顔矯正マッサージに行ったらめでたくシャープな顔になったが、なぜか体まで四角くシャープになった。思考はやわらかい。",
				backgroundNumber		= 14
			}
		},
		{
			"enemy_wraith",
			new DictionaryEnemyNormalSettingBase{
				name					= "フッドグリン",
				imageFileName			= "enemy_wraith",
				text					= "緑のケープを身にまとったゴースト系モンスター。おしゃれ好きだが、安売りの時期しか服を買わないよう気をつけている倹約家。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_woodslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ウッドスライム",
				imageFileName			= "enemy_woodslime",
				text					= "可愛いと思って花かんむりをかぶってみたが彼氏ができないので今度はりんごの木を植えてみた。しかし相変わらずモテないのでノイローゼ気味。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_greenoniondevil",
			new DictionaryEnemyNormalSettingBase{
				name					= "ネギモン",
				imageFileName			= "enemy_greenoniondevil",
				text					= "「歌うために生まれてきた」と豪語する歌好きのモンスター。大のカラオケ好きだが、一昔前に一瞬流行った歌手のアルバム曲ばかり歌う。",
				backgroundNumber		= 1
			}
		},
		{
			"enemy_sheep",
			new DictionaryEnemyNormalSettingBase{
				name					= "シーピィ・シープ",
				imageFileName			= "enemy_sheep",
				text					= "自慢の柔らかな毛をすぐモフモフしにくる人間を憎んでいる。ハウスダストアレルギーなのに部屋を掃除しないので年中鼻をすすっている。",
				backgroundNumber		= 12
			}
		},
		{
			"enemy_alohaslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ココヤシスライム",
				imageFileName			= "enemy_alohaslime",
				text					= "南国の太陽のように明るく陽気な性格。ウクレレを弾きつつ自作の歌を歌うが、楽しげな曲調のわりに歌詞がものすごく暗いので不気味。",
				backgroundNumber		= 7
			}
		},
		{
			"enemy_babydoragon",
			new DictionaryEnemyNormalSettingBase{
				name					= "ベビドラ",
				imageFileName			= "enemy_babydoragon",
				text					= "最近生まれた弟にやきもちを焼き、自分も赤ちゃんドラゴンのようにタマゴの殻をかぶることにした。夜、一人でトイレに行けるのが自慢。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_oyajitea",
			new DictionaryEnemyNormalSettingBase{
				name					= "ゆのみおやじ",
				imageFileName			= "enemy_oyajitea",
				text					= "頭に茶柱が立っている、縁起のいいモンスター。緑茶に浸かっているが本人はコーヒー党。ラテアートが壊滅的に下手なことが悩み。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_minireddragon",
			new DictionaryEnemyNormalSettingBase{
				name					= "ミニレッドドラゴン",
				imageFileName			= "enemy_minireddragon",
				text					= "いつかはボスキャラになりたいという野望に燃えるドラゴン。家にはボスになった時に言いたいセリフが書き記されたノートが10冊以上ある。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_kotatsuslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "こたつスライム",
				imageFileName			= "enemy_kotatsuslime",
				text					= "一年中こたつにこもっているスライム。が、こたつの中に大量の参考書が入っていたという証言があり、実は努力家なのではと噂される。",
				backgroundNumber		= 15
			}
		},
		{
			"enemy_toybear",
			new DictionaryEnemyNormalSettingBase{
				name					= "トイベア",
				imageFileName			= "enemy_toybear",
				text					= "「慟哭」とか「髑髏」とか「薔薇」といった中二病っぽい漢字を書くのがやたら得意なモンスター。暇な時は常にかっこいい技名を考えている。",
				backgroundNumber		= 9
			}
		},
		{
			"enemy_mouse",
			new DictionaryEnemyNormalSettingBase{
				name					= "お茶会ネズミ",
				imageFileName			= "enemy_mouse",
				text					= "お茶会が大好きなネズミのモンスター。しかし本人がドブのような口臭をしているため誰も彼のお茶会には来たがらない。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_mushroom",
			new DictionaryEnemyNormalSettingBase{
				name					= "親子マッシュ",
				imageFileName			= "enemy_mushroom",
				text					= "仲がよく常に一緒に行動する親子のキノコモンスター。しかしチャンネル争いになると血で血を洗うような大喧嘩をする。",
				backgroundNumber		= 9
			}
		},
		{
			"enemy_angelslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "大天使スライムエル",
				imageFileName			= "enemy_angelslime",
				text					= "寡黙で博識な大天使だが、咳やくしゃみをするときに手で口をおさえないので部下にけむたがられている。マスクを渡しても使わずに捨てる。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_snake",
			new DictionaryEnemyNormalSettingBase{
				name					= "ラネーク",
				imageFileName			= "enemy_snake",
				text					= "鋭い毒牙を持つヘビモンスター。噛まれた人間は三日三晩寝ずにブレイクダンスを踊り続けるという恐ろしい毒に冒されてしまう。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_pirateslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "海賊スライム",
				imageFileName			= "enemy_pirateslime",
				text					= "有名大学に合格確実と言われていたが、入試直前に進路を変更し海賊になった。最初は反対していた家族も、今は心から応援している。",
				backgroundNumber		= 9
			}
		},
		{
			"enemy_alicepot",
			new DictionaryEnemyNormalSettingBase{
				name					= "ティーポットアリス",
				imageFileName			= "enemy_alicepot",
				text					= "バーゲンで他の客を蹴散らして大暴れしたため、新宿のデパートから出禁にされた伝説を持つ。コーヒー派の人間を見ると鼻で笑う。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_kappa",
			new DictionaryEnemyNormalSettingBase{
				name					= "かっぱリーマン",
				imageFileName			= "enemy_kappa",
				text					= "まだ子供のかっぱモンスターだが、証券会社で営業マンとして働く父に憧れてサラリーマンの格好をしている。父の影響で大のゴルフ好き。",
				backgroundNumber		= 11
			}
		},
		{
			"enemy_redslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ピンクスライム",
				imageFileName			= "enemy_redslime",
				text					= "恋愛体質のスライムで、少しでも優しくされると相手のいい所ばかりが見えてきて気付いたら恋をしている。週に二回美容院に行く。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_ghost",
			new DictionaryEnemyNormalSettingBase{
				name					= "ランタンゴースト",
				imageFileName			= "enemy_ghost",
				text					= "暗い所が苦手な幽霊モンスター。電気がついていないと眠れないため、いつも彼女とケンカしている。冬は夜が長いので常に情緒不安定。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_radish",
			new DictionaryEnemyNormalSettingBase{
				name					= "老けダイコン",
				imageFileName			= "enemy_radish",
				text					= "追っかけていたアイドルが最近結婚して一気に老けこんでしまったモンスター。集めたアイドルグッズの処分方法に日々悩んでいる。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_berryslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ブルべリスライム",
				imageFileName			= "enemy_berryslime",
				text					= "眼精疲労にきくブルーベリーのサプリメントを売って生計を立てるスライム。パソコン作業が多いせいか最近視力が下がってきた気がするらしい。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_gatyou",
			new DictionaryEnemyNormalSettingBase{
				name					= "ガッチョー",
				imageFileName			= "enemy_gatyou",
				text					= "真っ赤なスカーフがおしゃれな金のガチョウのモンスター。オトナの男に憧れており、次の給料でネクタイピンを買う予定。",
				backgroundNumber		= 11
			}
		},
		{
			"enemy_iceslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "アイススライム",
				imageFileName			= "enemy_iceslime",
				text					= "アイスクリームを愛しすぎてコーン形の防具を特注したスライム。チョコミントアイスを「歯磨き粉味」と評されるたびに悲しそうに笑う。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_magicalslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "魔法使いスラミィ",
				imageFileName			= "enemy_magicalslime",
				text					= "ちょっぴり怖がりな魔法使い。やや過剰防衛気味で、背後に誰かが立っただけで泣きながら火のドラゴンを召喚したり、悪魔を呼んだりする。",
				backgroundNumber		= 15
			}
		},
		{
			"enemy_plusslime1",
			new DictionaryEnemyNormalSettingBase{
				name					= "リボンクラウンスライム",
				imageFileName			= "enemy_plusslime1",
				text					= "給料三ヶ月分をつぎこみ、ネットオークションで落札した王冠を大事にしているスライム。普段は丸の内の会社で受付嬢をしている。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_plusslime2",
			new DictionaryEnemyNormalSettingBase{
				name					= "ガーリィスライム",
				imageFileName			= "enemy_plusslime2",
				text					= "赤いリボンがチャームポイントの女子力が高いスライム。ネイルアートに興味があるが、手がないことを悩んでいる。",
				backgroundNumber		= 12
			}
		},
		{
			"enemy_plusslime3",
			new DictionaryEnemyNormalSettingBase{
				name					= "プリンセススライム",
				imageFileName			= "enemy_plusslime3",
				text					= "おっとりした雰囲気の王女スライム。おしゃれが大好きで、月にファッション誌を10冊買う。いらない付録は家来にあげるらしい。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_plusslime4",
			new DictionaryEnemyNormalSettingBase{
				name					= "ダンサースライム",
				imageFileName			= "enemy_plusslime4",
				text					= "長年ダンサーとして活躍しているスライム。最近お肌のぷるぷる感が足りないのでヒアルロン酸注射をしようかと悩んでいる。",
				backgroundNumber		= 14
			}
		},
		{
			"enemy_diamondslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ルビートランプ",
				imageFileName			= "enemy_diamondslime",
				text					= "トランプが大好きなモンスター。しかし大富豪で誰も知らないローカルルールを強要しまくってくるので仲間からは煙たがられている。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_pigcook",
			new DictionaryEnemyNormalSettingBase{
				name					= "豚ぶっちゃー",
				imageFileName			= "enemy_pigcook",
				text					= "今は小さな肉屋のペットだが、いつかは市のゆるキャラとして町おこしに貢献したいらしい。語尾に「ブヒ」とつけるが市長の前では敬語。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_fanpenguin",
			new DictionaryEnemyNormalSettingBase{
				name					= "熱中症ペンギン",
				imageFileName			= "enemy_fanpenguin",
				text					= "とにかく暑がりなペンギンで、春のうららかな気候ですら過ごすのが厳しいらしい。蝉の鳴き声を聞くと過呼吸を起こす。",
				backgroundNumber		= 7
			}
		},
		{
			"enemy_trumpcup",
			new DictionaryEnemyNormalSettingBase{
				name					= "スペード兵とカップ",
				imageFileName			= "enemy_trumpcup",
				text					= "暴君ハートの女王に仕える忠実な下僕。手取り18万円でアリのように働きまくる。仕事の後に銭湯へ行くのがささやかな幸せ。",
				backgroundNumber		= 15
			}
		},
		{
			"enemy_magicalobaba",
			new DictionaryEnemyNormalSettingBase{
				name					= "お菓子の魔女",
				imageFileName			= "enemy_magicalobaba",
				text					= "ファッションデザイナーになるためパリに留学していたが、母が体調を崩したので帰国して家業を継いだ。2歳下のパティシエの男性と同棲中。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_potatorat",
			new DictionaryEnemyNormalSettingBase{
				name					= "フラポテ・ハリネズミ",
				imageFileName			= "enemy_potatorat",
				text					= "本当は普通の白ネズミモンスターだが、あるハンバーガーチェーンの宣伝のためこの姿で駆けまわっている。時給850円。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_clockrabbit",
			new DictionaryEnemyNormalSettingBase{
				name					= "食いしん坊時計と白兎",
				imageFileName			= "enemy_clockrabbit",
				text					= "時間に正確な白ウサギのよき相棒だが、スロットで負けると暴飲暴食に走る。最近は競馬にも興味を示しているが、周りが全力で止めている。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_shadowalice",
			new DictionaryEnemyNormalSettingBase{
				name					= "影アリス",
				imageFileName			= "enemy_shadowalice",
				text					= "不運にも現実世界に戻れなくなってしまったアリス。ヴィジュアル系バンドの追っかけと乙女ゲーム以外のことを考える力はもう残されていない。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_goldslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "黄金スライム",
				imageFileName			= "enemy_goldslime",
				text					= "「同情してなくてもカネをくれ」が決めゼリフ。立体駐車場のオーナーになる夢を叶えるべく、日々金運アップグッズを買いあさっている。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_chickenramen",
			new DictionaryEnemyNormalSettingBase{
				name					= "怒りの鳥ラーメン",
				imageFileName			= "enemy_chickenramen",
				text					= "自分のチャーシュー麺にチャーシューが入っていなかったことに怒るあまりモンスター化した哀しいニワトリ。本当は花屋になりたかった。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_catslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "にゃんこスライム",
				imageFileName			= "enemy_catslime",
				text					= "猫のような見た目で女子高生に人気のスライム。しかし本人はかなりの熟女マニアのため微妙な心境らしい。東京都町田市在住。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_babyslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ベビスライム",
				imageFileName			= "enemy_babyslime",
				text					= "赤ちゃんながらもバトルに参戦する好戦的なスライム。早く大きくなるのが夢で一日１０リットルの牛乳を飲むのでものすごくお腹を壊しやすい。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_dogslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ワンスライム",
				imageFileName			= "enemy_dogslime",
				text					= "犬のような見た目が愛らしいモンスター。しかし本人は猫派で、スマホには可愛い猫の画像が大量に入っている。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_bananaridar",
			new DictionaryEnemyNormalSettingBase{
				name					= "バナナライダー",
				imageFileName			= "enemy_bananaridar",
				text					= "バナナ型の乗り物に乗ったペンギンモンスター。たいへんなおばあちゃんっ子で、敬老の日には必ず温泉旅行をプレゼントする。",
				backgroundNumber		= 14
			}
		},
		{
			"enemy_hyahaslime",
			new DictionaryEnemyNormalSettingBase{
				name					= "ヒャッハースライム",
				imageFileName			= "enemy_hyahaslime",
				text					= "見た目とは裏腹に温かい家庭で生まれ育った。人前でいいことをするのが苦手だが、お年寄りに席を譲るときは頑張って声をかける。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_oneeyepineapple",
			new DictionaryEnemyNormalSettingBase{
				name					= "単眼パイナポー",
				imageFileName			= "enemy_oneeyepineapple",
				text					= "大きな一つ目が特徴のモンスター。たいへんな近眼で、コンタクトレンズを入れないとバトルはおろか日常生活を送るのにも支障が出るらしい。",
				backgroundNumber		= 6
			}
		},
	};



	/// <summary>
	/// Boss table. It follows the same rules as the normal enemy table, but uses the ids returned
	/// by StageSetting.GetDictionaryBossEnemys.
	/// </summary>
	private static Dictionary<string, DictionaryEnemyBossSettingBase> dictionaryEnemyBossBaseData = new Dictionary<string, DictionaryEnemyBossSettingBase> {
		{
			"enemy_frog",
			new DictionaryEnemyBossSettingBase {
				name					= "キング・フロッグ",
				imageFileName			= "enemy_frog",
				text					= "わがままボディーを誇りに思っているカエル族の王。最近健康診断で心配な数値が見られたため家来たちがダイエットメニューを考案中。",
				backgroundNumber		= 1
			}
		},
		{
			"enemy_griffin",
			new DictionaryEnemyBossSettingBase {
				name					= "グリフォン",
				imageFileName			= "enemy_griffin",
				text					= "小学校から高校まで男子校で育ったため、女子との接し方がわからないのが悩み。合コンでは常に挙動不審になるので最近お声がかからない。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_dragonaxe",
			new DictionaryEnemyBossSettingBase {
				name					= "アックスドラゴン",
				imageFileName			= "enemy_dragonaxe",
				text					= "巨大な斧を振りかざして戦う凶暴なドラゴン。母子家庭で育ったため、両親を大切にしない者には厳しくあたる。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_wolf",
			new DictionaryEnemyBossSettingBase {
				name					= "バッドウルフ",
				imageFileName			= "enemy_wolf",
				text					= "自称「覇王」のイヌ…ではなく狼型モンスター。将来は素敵な奥さんと猫のいる家で幸せに暮らすのが夢。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_bluedragon",
			new DictionaryEnemyBossSettingBase {
				name					= "スリーピン・ブルードラゴン",
				imageFileName			= "enemy_bluedragon",
				text					= "毎日１６時間睡眠を欠かさないのでお肌がつやつやのドラゴン。夏は夜が短いため常にちょっと機嫌が悪いので注意が必要。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_minotaur",
			new DictionaryEnemyBossSettingBase {
				name					= "ミノタウ王",
				imageFileName			= "enemy_minotaur",
				text					= "こう見えてスイーツに目がなく、女友達とよく表参道のカフェでカップケーキを食べている。恋愛面ではいつも「いい人」止まりらしい。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_earthdragon",
			new DictionaryEnemyBossSettingBase {
				name					= "アースドラゴン",
				imageFileName			= "enemy_earthdragon",
				text					= "自分は神をも超えた存在と豪語するドラゴン。趣味は神社巡りで、SNSによく神社の写真をアップしている。一緒に行ってくれる人募集中。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_reddragon",
			new DictionaryEnemyBossSettingBase {
				name					= "ファイヤー・フレイムドラゴン",
				imageFileName			= "enemy_reddragon",
				text					= "自分の圧倒的な火力を披露した動画を動画投稿サイトにアップしていて、一部の界隈ではかなり有名。好きなことで生きているドラゴン。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_icedragon",
			new DictionaryEnemyBossSettingBase {
				name					= "アイスアースドラゴン",
				imageFileName			= "enemy_icedragon",
				text					= "「世界の半分をやろう」という甘い言葉で冒険者を誘惑してくるドラゴン。儲かりそうな副業の話をやたら持ちかけてくることもある。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_phoenix",
			new DictionaryEnemyBossSettingBase {
				name					= "ダイヤ・フェニックス",
				imageFileName			= "enemy_phoenix",
				text					= "ダイヤモンドも溶かすほど熱い炎を吐く。しかし平熱は35.6℃となぜか低めで、体温が36℃後半になると微熱っぽくなる。",
				backgroundNumber		= 7
			}
		},
		{
			"enemy_orc",
			new DictionaryEnemyBossSettingBase {
				name					= "ログオーク",
				imageFileName			= "enemy_orc",
				text					= "最近高額なジムに通いだした。厳しい食事制限でストレスが溜まっており、時々趣味で育てている花をちぎりそうになるくらい爆発寸前。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_clockgolem",
			new DictionaryEnemyBossSettingBase {
				name					= "アイアンゴーレム",
				imageFileName			= "enemy_clockgolem",
				text					= "暇を持て余しすぎて世界征服を目論むようになった。趣味は梱包材のプチプチを潰すこととまとめサイトめぐり。",
				backgroundNumber		= 5
			}
		},
		{
			"enemya_witch_of_the_mirror",
			new DictionaryEnemyBossSettingBase {
				name					= "怒れる鏡の魔女",
				imageFileName			= "enemya_witch_of_the_mirror",
				text					= "自撮りをSNSにアップするのが趣味だったが、誰も「いいね！」してくれない怒りでボス化した。最近は空の画像をアップしている。",
				backgroundNumber		= 5
			}
		},
		{
			"enemy_bladedragon",
			new DictionaryEnemyBossSettingBase {
				name					= "ブレードドラゴン",
				imageFileName			= "enemy_bladedragon",
				text					= "一日１０回の祈りを欠かさない神の使い。祈り以外にも神の書類整理や飛行機のチケットの手配もこなす忠実な下僕。",
				backgroundNumber		= 9
			}
		},
		{
			"enemy_turtle",
			new DictionaryEnemyBossSettingBase {
				name					= "カメマル",
				imageFileName			= "enemy_turtle",
				text					= "名はカメマル。学生時代のニックネームは「かめまっちゃん」。ボスとして威厳のある態度を心がけているが、子供と犬の前では優しい。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_thunderdragon",
			new DictionaryEnemyBossSettingBase {
				name					= "サンダードラゴン",
				imageFileName			= "enemy_thunderdragon",
				text					= "雷の力を持つドラゴン。趣味は楽しみながら電力消費を抑えることで、夜にアロマキャンドルをつけて読書をするのが日課。",
				backgroundNumber		= 11
			}
		},
		{
			"enemy_garnddragon",
			new DictionaryEnemyBossSettingBase {
				name					= "ソロウドラゴン",
				imageFileName			= "enemy_garnddragon",
				text					= "人が苦しむ姿を見ることが生きがいのモンスター。足の小指をぶつけて悶絶している人間の姿が特にお気に入り。",
				backgroundNumber		= 1
			}
		},
		{
			"enemy_skeleton",
			new DictionaryEnemyBossSettingBase {
				name					= "スケルトンナイト",
				imageFileName			= "enemy_skeleton",
				text					= "彼女いない歴＝年齢のボス。毎年同窓会に呼ばれる程度には人望があるが、周りが皆結婚して子供もいるのが気まずくて行きづらいらしい。",
				backgroundNumber		= 12
			}
		},
		{
			"enemy_marlin",
			new DictionaryEnemyBossSettingBase {
				name					= "マリンエンペラー",
				imageFileName			= "enemy_marlin",
				text					= "夜型なので世界を闇に包もうと目論んでいる。朝がたいへん弱く遅刻の常習犯だが、遊園地へ行く日だけは異常に早起きになる。",
				backgroundNumber		= 13
			}
		},
		{
			"enemy_schiesser",
			new DictionaryEnemyBossSettingBase {
				name					= "ファイヤーシーサー",
				imageFileName			= "enemy_schiesser",
				text					= "追われるより追う恋を好むボス。相手からグイグイ来られると疲れてしまうらしい。彼女とは現在遠距離恋愛中。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_triceratops",
			new DictionaryEnemyBossSettingBase {
				name					= "グルメ・トリケラ王",
				imageFileName			= "enemy_triceratops",
				text					= "かなりの食通で知られる恐竜型ボスモンスター。一緒に食事をすると聞いてもいないうんちくを垂れるので周りから煙たがられている。",
				backgroundNumber		= 6
			}
		},
		{
			"enemy_tyrannosaurus",
			new DictionaryEnemyBossSettingBase {
				name					= "オランジュ・ティラノ王",
				imageFileName			= "enemy_tyrannosaurus",
				text					= "オレンジジュースが出る水道を世界中に引きたいと企んでいる。たまに「やっぱりコーラの方がいいかな…」と悩んで一睡もできない日がある。",
				backgroundNumber		= 12
			}
		},
		{
			"enemy_greendragon",
			new DictionaryEnemyBossSettingBase {
				name					= "グリーディドラゴン",
				imageFileName			= "enemy_greendragon",
				text					= "たぷんとしたお腹がチャームポイントのボスドラゴン。某男性誌でラーメンコラムを連載していて、一部でカリスマ扱いされている。",
				backgroundNumber		= 14
			}
		},
		{
			"enemy_dragonryu",
			new DictionaryEnemyBossSettingBase {
				name					= "緑龍",
				imageFileName			= "enemy_dragonryu",
				text					= "ゲームのラスボスになるべく修行中の緑の龍。チュートリアルの時は無言でいるなど、空気を読む能力に長けている。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_refdragon2",
			new DictionaryEnemyBossSettingBase {
				name					= "レッドドラゴン",
				imageFileName			= "enemy_refdragon2",
				text					= "炎の力を持つボスドラゴン。たいへんな辛党で、お母さんに怒られるぐらいの量の七味唐辛子をうどんに入れる。",
				backgroundNumber		= 4
			}
		},
		{
			"enemy_hammerdragon",
			new DictionaryEnemyBossSettingBase {
				name					= "ハンマードラゴン",
				imageFileName			= "enemy_hammerdragon",
				text					= "ボスモンスターとして生計を立てる一方、私生活では哲学書を愛読。近所の大学に潜り込み、講義を受けている時間が一番幸せらしい。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_death",
			new DictionaryEnemyBossSettingBase {
				name					= "全能なる死神",
				imageFileName			= "enemy_death",
				text					= "生きとし生けるもの全ての寿命がわかる死神。映画やアニメの登場人物がどのタイミングで死ぬのかもわかってしまうことが悩み。",
				backgroundNumber		= 2
			}
		},
		{
			"enemy_behemoth",
			new DictionaryEnemyBossSettingBase {
				name					= "ワールドヘイトドラゴン",
				imageFileName			= "enemy_behemoth",
				text					= "世界を憎んでいて、消し去ろうとしている。ただ、好きなアイドルの握手会に行けた時は「こんな世界も悪くないかもな…」と思うことも。",
				backgroundNumber		= 14
			}
		},
		{
			"enemy_flyingdragon",
			new DictionaryEnemyBossSettingBase {
				name					= "フライングドラゴン",
				imageFileName			= "enemy_flyingdragon",
				text					= "羽をはばたかせるたびに人の希望や幸福な記憶や奪うモンスター。自分のささやかな幸福は、お風呂あがりにアイスを食べること。",
				backgroundNumber		= 15
			}
		},
		{
			"enemy_greendragon2",
			new DictionaryEnemyBossSettingBase {
				name					= "グルーミードラゴン",
				imageFileName			= "enemy_greendragon2",
				text					= "会話が弾まないタイプのモンスターなので詳細不明。結婚相談所の前で入ろうか悩んでいたという目撃証言がある。",
				backgroundNumber		= 10
			}
		},
		{
			"enemy_yellowdragon",
			new DictionaryEnemyBossSettingBase {
				name					= "シール・イエロードラゴン",
				imageFileName			= "enemy_yellowdragon",
				text					= "相手の能力を封印する魔法に長けた恐ろしいボス。料理も大の得意で、基本的に外食はせず自炊を楽しんでいる。",
				backgroundNumber		= 8
			}
		},
		{
			"enemy_dragonryu2",
			new DictionaryEnemyBossSettingBase {
				name					= "ダークドラゴン",
				imageFileName			= "enemy_dragonryu2",
				text					= "厳しい修行と週七回の日焼けサロン通いでダークドラゴンへと進化した巨大龍。好きな女の子のタイプは色白で黒髪で清楚っぽい子。",
				backgroundNumber		= 3
			}
		},
		{
			"enemy_dragonryu3",
			new DictionaryEnemyBossSettingBase {
				name					= "ゴールドドラゴン",
				imageFileName			= "enemy_dragonryu3",
				text					= "体中に金箔を塗りたくり遂にゴールドドラゴンへと進化した巨大龍。見た目が金色になったせいか、最近金運がやたらいいらしい。",
				backgroundNumber		= 3
			}
		}
	};



	/// <summary>
	/// Runs once to cache scrollTF and register click handlers. Each handler plays the tap sound
	/// first and then acts. Handlers only change the mode fields and call SetImage, so all
	/// redrawing goes through that single path.
	/// </summary>
	public override void Initialize() {
		scrollTF		= FindTransform("Scroll");
		// The back button leaves for the menu layout. The mode fields are left as they are, so
		// OnActiveLayout later rebuilds the same view.
		ClickEvent.SetOnClickEvent(Find("Scroll/ButtonBack"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			Control.ChangeLayout("Layout_Menu");
		});
		// Handlers sit on the "_g" tab objects. SetImage hides the "_g" object of the current tab,
		// so only the other tabs can be clicked. Each tab also resets the sub-tab to its first
		// choice.
		ClickEvent.SetOnClickEvent(Find("Scroll/Tab/Tab_Cat_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			viewMode = "Cat";
			subViewMode = "WalkCat";
			SetImage();
		});
		// The Food tab has one sub-view whose name equals the tab's, which gives the list path
		// "Scroll/Food/Food".
		ClickEvent.SetOnClickEvent(Find("Scroll/Tab/Tab_Food_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			viewMode = "Food";
			subViewMode = "Food";
			SetImage();
		});
		// The Enemy tab opens on normal enemies. The boss list is reached through the sub-tab
		// button.
		ClickEvent.SetOnClickEvent(Find("Scroll/Tab/Tab_Enemy_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			viewMode = "Enemy";
			subViewMode = "Normal";
			SetImage();
		});
		// The Trophy tab opens on the "Obtain" sub-tab.
		ClickEvent.SetOnClickEvent(Find("Scroll/Tab/Tab_Trophy_g"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			viewMode = "Trophy";
			subViewMode = "Obtain";
			SetImage();
		});

		// Sub-tab handlers sit on the plain button objects, while SetImage hides the plain button
		// of the current choice and shows its "_g" version. Clicking the selected sub-tab
		// therefore has no target.
		ClickEvent.SetOnClickEvent(Find("Scroll/Cat/Cat_ButtonWalkCat"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "WalkCat";
			SetImage();
		});
		// Switching to store cats makes SetListImage call StoreCatListUp, so unlock rules are
		// checked again on every switch.
		ClickEvent.SetOnClickEvent(Find("Scroll/Cat/Cat_ButtonStoreCat"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "StoreCat";
			SetImage();
		});

		// Only subViewMode changes here, because viewMode is already "Enemy" whenever this button
		// can be seen.
		ClickEvent.SetOnClickEvent(Find("Scroll/Enemy/Enemy_ButtonBoss"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "Boss";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Enemy/Enemy_ButtonEnemy"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "Normal";
			SetImage();
		});

		// Only the trophy sub-tab buttons are switched in SetImage.
		ClickEvent.SetOnClickEvent(Find("Scroll/Trophy/Trophy_ButtonObtain"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "Obtain";
			SetImage();
		});
		ClickEvent.SetOnClickEvent(Find("Scroll/Trophy/Trophy_ButtonRare"), () => {
			Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
			subViewMode = "Rare";
			SetImage();
		});

		// Writes the farm level and its experience into user data, then asks the global controller
		// to refresh its level display.
		ClickEvent.SetOnClickEvent(Find("Scroll/Level42"), () => {
			//debugコマンド
			Debug.Log ("うーん");
			// Level 42 is one step below the level-43 gate in StoreCatListUp, so the stall and
			// adventurer store cats stay locked after this handler.
			UserData.Farm_SetFarmLevel (42);
			UserData.Farm_SetFarmLevelExp (399999);
			GlobalLayoutController.UpdateFarmLevelData(false);
		});
	}

	/// <summary>
	/// Called each time this layout becomes active. It shows the header, hides the bottom buttons,
	/// and rebuilds the whole view from the saved modes.
	/// </summary>
	public override void OnActiveLayout() {
		GlobalLayoutController.SetHeaderActive(true);
		GlobalLayoutController.SetBottomButtonActive(false);
		SetImage();
	}

	/// <summary>
	/// Time-based culling only runs for the cat and trophy views, because food and enemy lists are
	/// managed by ScrollViewObjectController.
	/// </summary>
	public override void Loop() {
		if(viewMode != "Enemy" && viewMode != "Boss" && viewMode != "Food")
			ListPositionActive();
	}

	/// <summary>
	/// Puts panes, tab highlights and sub-tab highlights in line with the two mode fields, then
	/// calls SetListImage. Each branch sets every object it touches explicitly, so the result does
	/// not depend on the previous mode.
	/// </summary>
	private void SetImage() {
		if(viewMode == "Cat") {
			// Of the four content panes only the current one is shown. The Detail panel is shown
			// only on the cat tab.
			Show("Scroll/Cat");
			Hide("Scroll/Food");
			Hide("Scroll/Enemy");
			Hide("Scroll/Trophy");
			Show("Detail");

			// The plain tab object marks the current tab and the "_g" object is the clickable one,
			// so the current tab shows plain and the others show "_g".
			Show("Scroll/Tab/Tab_Cat");
			Hide("Scroll/Tab/Tab_Cat_g");
			Hide("Scroll/Tab/Tab_Food");
			Show("Scroll/Tab/Tab_Food_g");
			Hide("Scroll/Tab/Tab_Enemy");
			Show("Scroll/Tab/Tab_Enemy_g");

			// WalkCat: the WalkCat list and its detail block are shown, and the StoreCat ones are
			// hidden.
			if (subViewMode == "WalkCat") {
				Show("Scroll/Cat/WalkCat");
				Hide("Scroll/Cat/StoreCat");
				Show("Scroll/Cat/Cat_ButtonWalkCat_g");
				Hide("Scroll/Cat/Cat_ButtonWalkCat");
				Hide("Scroll/Cat/Cat_ButtonStoreCat_g");
				Show("Scroll/Cat/Cat_ButtonStoreCat");
				Show("Detail/Cat_DetailWalkCat");
				Hide("Detail/Cat_DetailStoreCat");
				// Walking cat sprites are drawn at 1.2 times scale in the detail image. The
				// StoreCat branch puts it back to 1, so each switch sets the scale on purpose.
				Find ("Detail/Image").transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			} else if (subViewMode == "StoreCat") {
				Hide("Scroll/Cat/WalkCat");
				Show("Scroll/Cat/StoreCat");
				Hide("Scroll/Cat/Cat_ButtonWalkCat_g");
				Show("Scroll/Cat/Cat_ButtonWalkCat");
				Show("Scroll/Cat/Cat_ButtonStoreCat_g");
				Hide("Scroll/Cat/Cat_ButtonStoreCat");
				Hide("Detail/Cat_DetailWalkCat");
				Show("Detail/Cat_DetailStoreCat");
				Find ("Detail/Image").transform.localScale = new Vector3 (1f, 1f, 1f);
			}
		} else if(viewMode == "Food") {
			Hide("Scroll/Cat");
			Show("Scroll/Food");
			Hide("Scroll/Enemy");
			Hide("Scroll/Trophy");
			// The Detail panel is only used by the cat lists, so every other tab hides it.
			Hide("Detail");

			Hide("Scroll/Tab/Tab_Cat");
			Show("Scroll/Tab/Tab_Cat_g");
			Show("Scroll/Tab/Tab_Food");
			Hide("Scroll/Tab/Tab_Food_g");
			Hide("Scroll/Tab/Tab_Enemy");
			Show("Scroll/Tab/Tab_Enemy_g");
		} else if(viewMode == "Enemy") {
			Hide("Scroll/Cat");
			Hide("Scroll/Food");
			Show("Scroll/Enemy");
			Hide("Scroll/Trophy");
			Hide("Detail");

			Hide("Scroll/Tab/Tab_Cat");
			Show("Scroll/Tab/Tab_Cat_g");
			Hide("Scroll/Tab/Tab_Food");
			Show("Scroll/Tab/Tab_Food_g");
			Show("Scroll/Tab/Tab_Enemy");
			Hide("Scroll/Tab/Tab_Enemy_g");

			// The Boss and Normal lists share the enemy pane, and only the selected one is shown.
			if(subViewMode == "Boss") {
				Show("Scroll/Enemy/Boss");
				Hide("Scroll/Enemy/Normal");
				Show("Scroll/Enemy/Enemy_ButtonBoss_g");
				Hide("Scroll/Enemy/Enemy_ButtonBoss");
				Hide("Scroll/Enemy/Enemy_ButtonEnemy_g");
				Show("Scroll/Enemy/Enemy_ButtonEnemy");
			} else if(subViewMode == "Normal") {
				Hide("Scroll/Enemy/Boss");
				Show("Scroll/Enemy/Normal");
				Hide("Scroll/Enemy/Enemy_ButtonBoss_g");
				Show("Scroll/Enemy/Enemy_ButtonBoss");
				Show("Scroll/Enemy/Enemy_ButtonEnemy_g");
				Hide("Scroll/Enemy/Enemy_ButtonEnemy");
			}
		} else if(viewMode == "Trophy") {
			Hide("Scroll/Cat");
			Hide("Scroll/Food");
			Hide("Scroll/Enemy");
			Show("Scroll/Trophy");
			Hide("Detail");

			Hide("Scroll/Tab/Tab_Cat");
			Show("Scroll/Tab/Tab_Cat_g");
			Hide("Scroll/Tab/Tab_Food");
			Show("Scroll/Tab/Tab_Food_g");
			Hide("Scroll/Tab/Tab_Enemy");
			Show("Scroll/Tab/Tab_Enemy_g");

			// Only the two trophy buttons change here. The trophy content follows from the mode
			// path used in SetListImage.
			if(subViewMode == "Obtain") {
				Show("Scroll/Trophy/Trophy_ButtonObtain_g");
				Hide("Scroll/Trophy/Trophy_ButtonObtain");
				Hide("Scroll/Trophy/Trophy_ButtonRare_g");
				Show("Scroll/Trophy/Trophy_ButtonRare");
			} else if(subViewMode == "Rare") {
				Hide("Scroll/Trophy/Trophy_ButtonObtain_g");
				Show("Scroll/Trophy/Trophy_ButtonObtain");
				Show("Scroll/Trophy/Trophy_ButtonRare_g");
				Hide("Scroll/Trophy/Trophy_ButtonRare");
			}
		}

		// Runs after the visibility changes, so the list objects it finds are the ones now shown.
		SetListImage();
	}

	/// <summary>
	/// Rebuilds the list for the current modes. Cat lists are laid out on a grid here. Food and
	/// enemy lists are turned into numbered fill actions for a ScrollViewObjectController. The
	/// template "ListBase" and the container "ListParent" are found under
	/// "Scroll/{viewMode}/{subViewMode}".
	/// </summary>
	private void SetListImage() {
		// A fresh map for each rebuild, so ListPositionActive never sees entries from an earlier
		// list.
		listTFList		= new Dictionary<int, Transform>();

		//テンプレートを非表示にする
		GameObject listBaseObject		= Find("Scroll/" + viewMode + "/" + subViewMode + "/ListBase");
		// The template stays hidden, and clones made from it with Instantiate start inactive until
		// they are filled and activated.
		listBaseObject.SetActive (false);

		//親の取得
		Transform listParentTF			= FindTransform("Scroll/" + viewMode + "/" + subViewMode + "/ListParent");
		// Every existing entry is turned off first. When the new list is shorter than the last
		// one, the extra "List_N" children stay hidden instead of showing stale data.
		Control.SetChildrenActive(listParentTF.gameObject, false);

		// Grid origin taken from the template's local position. Each cat entry is placed relative
		// to it.
		float baseXStart				= listBaseObject.transform.localPosition.x;
		float baseY						= listBaseObject.transform.localPosition.y;
		int		xCount					= 0;
		float listWidth					= 0f;
		float listHeight				= 0f;
		int		counter					= 0;

		if(viewMode == "Cat") {
			baseXStart					= listBaseObject.transform.localPosition.x;
			baseY						= listBaseObject.transform.localPosition.y;
			// Four columns of 170 units, giving a width of 680, with rows 175 units apart.
			xCount						= 4;
			listWidth					= xCount*170;
			listHeight					= 175;
			counter						= 0;

			if(subViewMode == "WalkCat") {
				Show("Detail/Image");
				Hide("Detail/Image2");
				// Asks WalkCatSetting to rebuild its list before reading walkCats, so the grid
				// reflects current data.
				WalkCatSetting.WalkCatListUp ();
				WalkCatSetting.RealWalkCatData[] walkCatDates = WalkCatSetting.walkCats;

				string[] enablePayCatName	= WalkCatSetting.GetEnablePayCatList();

				// The detail panel opens on "t_shirtboy" until an entry is tapped.
				Find ("Detail/Name").GetComponent<UILabel> ().text			= dictionaryWalkCatBaseData ["t_shirtboy"].name;
				Find ("Detail/Description").GetComponent<UILabel> ().text	= dictionaryWalkCatBaseData ["t_shirtboy"].text;
				Find ("Detail/Image").GetComponent<UISprite> ().spriteName	= dictionaryWalkCatBaseData ["t_shirtboy"].imageFileName;

				// counter is the 1-based grid position, shared with the paid-cat loop below so
				// paid cats continue the same grid.
				foreach(WalkCatSetting.RealWalkCatData walkCatData in walkCatDates) {
					counter++;
					Transform listObject;
					// Entries are reused by the name "List_" plus the position. A clone is made
					// only when the grid needs more entries than exist, so objects pile up over
					// rebuilds no further than the longest list shown.
					if(listParentTF.Find ("List_" + counter)) {
						listObject		= listParentTF.Find ("List_" + counter);
					} else {
						listObject		= ((GameObject)GameObject.Instantiate (listBaseObject)).transform;
						listObject.name	= "List_" + counter;
						// Setting parent keeps the world transform, so scale is reset to 1 and the
						// local position is set afterwards.
						listObject.parent = listParentTF;
						listObject.localScale = new Vector3 (1f, 1f, 1f);
					}
					// Recorded by position so ListPositionActive can cull it.
					listTFList[counter]		= listObject;
					// The column offset is baseXStart - 170*2 + 170*col + 340, which is baseXStart
					// + 170*col. For counter 6 the column is 5 % 4 = 1, giving baseXStart + 170.
					float listX				= baseXStart - listWidth/xCount*(xCount/2) + listWidth/xCount*((counter-1)%xCount) + 340;
					// Integer division gives the row. For counter 6 the row is 5 / 4 = 1, so y =
					// baseY - 175. Rows grow downward.
					float listY				= baseY - ((counter-1)/xCount)*listHeight;
					listObject.localPosition = new Vector3(listX, listY, 0);
					// The grid icon name is built from the id, not read from the table.
					listObject.Find ("Image").GetComponent<UISprite> ().spriteName = "CatIcon_" + walkCatData.id;
					listObject.gameObject.SetActive(true);

					// A per-iteration local so each click handler keeps its own id instead of
					// whatever the loop holds last.
					string settingKey_copy = walkCatData.id;
					ClickEvent.SetOnClickEvent(listObject.Find ("ClickTarget"), () => {
						Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
						Find ("Detail/Name").GetComponent<UILabel> ().text			= dictionaryWalkCatBaseData [settingKey_copy].name;
						Find ("Detail/Description").GetComponent<UILabel> ().text	= dictionaryWalkCatBaseData [settingKey_copy].text;
						Find ("Detail/Image").GetComponent<UISprite> ().spriteName	= dictionaryWalkCatBaseData [settingKey_copy].imageFileName;
					});
				}

				// Paid cats follow the regular cats. An empty array adds nothing.
				if(enablePayCatName.Length != 0) {
					foreach(string enablePayCatName_str in enablePayCatName) {
						// "PayCaptain" is never listed here, and counter is not advanced for it,
						// so no gap is left in the grid.
						if(enablePayCatName_str == "PayCaptain")
							continue;
						counter++;
						Transform listObject;
						if(listParentTF.Find ("List_" + counter)) {
							listObject		= listParentTF.Find ("List_" + counter);
						} else {
							listObject		= ((GameObject)GameObject.Instantiate (listBaseObject)).transform;
							listObject.name	= "List_" + counter;
							listObject.parent = listParentTF;
							listObject.localScale = new Vector3 (1f, 1f, 1f);
						}
						listTFList[counter]		= listObject;
						float listX				= baseXStart - listWidth/xCount*(xCount/2) + listWidth/xCount*((counter-1)%xCount) + 340;
						float listY				= baseY - ((counter-1)/xCount)*listHeight;
						listObject.localPosition = new Vector3(listX, listY, 0);
						// The paid cat's name stands in for the id, both for the icon and for the
						// lookup in the walking cat table.
						listObject.Find ("Image").GetComponent<UISprite> ().spriteName = "CatIcon_" + enablePayCatName_str;
						listObject.gameObject.SetActive(true);

						string settingKey_copy = enablePayCatName_str;
						ClickEvent.SetOnClickEvent(listObject.Find ("ClickTarget"), () => {
							Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
							Find ("Detail/Name").GetComponent<UILabel> ().text			= dictionaryWalkCatBaseData [settingKey_copy].name;
							Find ("Detail/Description").GetComponent<UILabel> ().text	= dictionaryWalkCatBaseData [settingKey_copy].text;
							Find ("Detail/Image").GetComponent<UISprite> ().spriteName	= dictionaryWalkCatBaseData [settingKey_copy].imageFileName;
						});
					}
				}
			}
			else if(subViewMode == "StoreCat") {
				// Store cats use textures, so the sprite image is hidden and the texture image
				// Image2 is shown instead.
				Hide("Detail/Image");
				Show("Detail/Image2");
				// Must run before storeCats is read, because it rebuilds that static map from
				// current unlocks.
				StoreCatListUp ();
				var listedList				= storeCats;

				Find ("Detail/Name").GetComponent<UILabel> ().text			= dictionaryStoreCatBaseData ["StoreIcon_MainShop_1"].name;
				Find ("Detail/Description").GetComponent<UILabel> ().text	= dictionaryStoreCatBaseData ["StoreIcon_MainShop_1"].text;
				// The default detail is the main shop cat, loaded as a Texture2D by its file name.
				Find ("Detail/Image2").GetComponent<UITexture> ().mainTexture	= Asset.Load (dictionaryStoreCatBaseData ["StoreIcon_MainShop_1"].imageFileName, typeof(Texture2D)) as Texture2D;

				// Walks storeCats in its own enumeration order. The grid position comes from
				// counter, not from the map key.
				foreach(KeyValuePair<int, string> StoreCat in listedList) {
					counter++;
					Transform listObject;
					if(listParentTF.Find ("List_" + counter)) {
						listObject		= listParentTF.Find ("List_" + counter);
					} else {
						listObject		= ((GameObject)GameObject.Instantiate (listBaseObject)).transform;
						listObject.name	= "List_" + counter;
						listObject.parent = listParentTF;
						listObject.localScale = new Vector3 (1f, 1f, 1f);
					}
					listTFList[counter]		= listObject;
					float listX				= baseXStart - listWidth/xCount*(xCount/2) + listWidth/xCount*((counter-1)%xCount) + 340;
					float listY				= baseY - ((counter-1)/xCount)*listHeight;
					listObject.localPosition = new Vector3(listX, listY, 0);
					// The value is an image file name, loaded as the entry's texture.
					listObject.Find ("Image").GetComponent<UITexture> ().mainTexture = Asset.Load(StoreCat.Value, typeof(Texture2D)) as Texture2D;
					listObject.gameObject.SetActive(true);

					// The file name is also the table key, which holds because every store entry's
					// key equals its imageFileName.
					string settingKey_copy = StoreCat.Value;
					ClickEvent.SetOnClickEvent(listObject.Find ("ClickTarget"), () => {
						Sound.PlaySEAutoChannel(Asset.Load("SE_ButtonTap", typeof(AudioClip)) as AudioClip);
						Find ("Detail/Name").GetComponent<UILabel> ().text			= dictionaryStoreCatBaseData [settingKey_copy].name;
						Find ("Detail/Description").GetComponent<UILabel> ().text	= dictionaryStoreCatBaseData [settingKey_copy].text;
						Find ("Detail/Image2").GetComponent<UITexture> ().mainTexture	= Asset.Load (dictionaryStoreCatBaseData [settingKey_copy].imageFileName, typeof(Texture2D)) as Texture2D;
					});
				}
			}

		} else if(viewMode == "Food") {
			// Maps a 1-based row number to an action that fills a row object. The scroll
			// controller asks for rows by number, so only rows it draws are filled.
			var afterSortDictionary_Food		= new Dictionary<int, Action<Transform>>();

			baseXStart							= listBaseObject.transform.localPosition.x;
			baseY								= listBaseObject.transform.localPosition.y;
			// Three columns of 360 units. listWidth is 1080, the same value given to the scroll
			// controller below.
			xCount								= 3;
			listWidth							= xCount*360;
			listHeight							= 190;

			int		maxFoodKind					= ItemSetting.MaxItemCount;
			// Counts down from the highest item number, so item MaxItemCount, if shown, becomes
			// row 1.
			for(int i = maxFoodKind; i > 0; i--) {
				// Items never sold and not held are skipped without taking a row number, so rows
				// stay numbered 1..n with no gaps.
				if(UserData.GetFoodTotalSellCount (i) == 0 && UserData.GetFoodItemCount (i) == 0)
					continue;
				ItemSetting.ItemSettingBase itemData		= ItemSetting.GetRealItemData(i);

				counter++;
				var itemData_copy					= itemData;
				// The item is captured in a per-iteration copy. Every value, including the sale
				// bonus, is read when the row is drawn, not when the list is built.
				afterSortDictionary_Food[counter] = (listObject) => {
					listObject.Find ("Image").GetComponent<UnityEngine.SpriteRenderer>().sprite = FallItemController.spriteCache [itemData_copy.imageFileName];
					listObject.Find ("FoodName").GetComponent<UILabel>().text = itemData_copy.name;
					// With a "farmSaleUp" bonus the price grows by bonus percent and is truncated.
					// Example: magnification 150 with bonus 20 gives 150 + 150*0.2 = 180, shown as
					// "180G".
					if(UserData.GetBonusValue("farmSaleUp") == 0)
						listObject.Find ("Price").GetComponent<UILabel>().text = string.Empty + (int)itemData_copy.priceMagnification + "G";
					else
						listObject.Find ("Price").GetComponent<UILabel>().text = string.Empty + (int)((float)itemData_copy.priceMagnification + (float)itemData_copy.priceMagnification*(UserData.GetBonusValue("farmSaleUp")/100f)) + "G";
				};
			}

			// The controller reuses the same ListBase and ListParent paths that SetListImage
			// already hid above.
			var scrollComponent							= Find("Scroll/Food/Food").GetComponent<ScrollViewObjectController>();
			scrollComponent.scrollTF					= FindTransform("Scroll");
			scrollComponent.listBaseGO					= Find("Scroll/Food/Food/ListBase");
			scrollComponent.listParentTF				= FindTransform("Scroll/Food/Food/ListParent");
			// Culling is turned off in the controller's own setting.
			scrollComponent.outOfCameraObjectMode		= ScrollViewObjectController.OutOfCameraObjectMode.Off;


			// listCount equals the number of fill actions, which are keyed 1..n. A row number
			// outside that range would throw in the dictionary indexer.
			scrollComponent.listCount					= afterSortDictionary_Food.Count;
			scrollComponent.listHeight					= 190;
			scrollComponent.listXCount					= 3;
			scrollComponent.listTotalWidth				= 1080;
			// Forwards each row request to the action stored for that number.
			scrollComponent.setOneListAction			= (listNumber, listObject) => {
				afterSortDictionary_Food[listNumber](listObject);
			};
			// Called after every field is assigned, since the controller reads them when it
			// starts.
			scrollComponent.SetStart();
		} else if(viewMode == "Enemy") {
			// Enemy rows are 200 units tall. Column layout is left to the scroll controller's own
			// settings.
			baseY								= listBaseObject.transform.localPosition.y;
			listHeight							= 200;

			if(subViewMode == "Normal") {
				var afterSortDictionary_Normal		= new Dictionary<int, Action<Transform>>();
				// The order and set of ids come from StageSetting, and this table only supplies
				// the text.
				string[] dictionaryEnemys			= StageSetting.GetDictionaryNormalEnemys();
				foreach(string dictionaryEnemy in dictionaryEnemys) {
					counter++;
					string dictionaryEnemy_copy					= dictionaryEnemy;

					// Lookups are lazy, so an id missing from dictionaryEnemyNormalBaseData throws
					// only when its row is drawn.
					afterSortDictionary_Normal[counter] = (listObject) => {
						listObject.Find ("Image").GetComponent<UISprite>().spriteName = dictionaryEnemy_copy;
						// Background sprite name. For example, backgroundNumber 12 gives "bg12".
						listObject.Find ("Background").GetComponent<UISprite>().spriteName = "bg" + dictionaryEnemyNormalBaseData[dictionaryEnemy_copy].backgroundNumber;
						listObject.Find ("Name").GetComponent<UILabel>().text = dictionaryEnemyNormalBaseData[dictionaryEnemy_copy].name;
						listObject.Find ("Text").GetComponent<UILabel>().text = dictionaryEnemyNormalBaseData[dictionaryEnemy_copy].text;
					};
				}

				var scrollComponent							= Find("Scroll/Enemy/Normal").GetComponent<ScrollViewObjectController>();
				scrollComponent.scrollTF					= FindTransform("Scroll");
				scrollComponent.listBaseGO					= Find("Scroll/Enemy/Normal/ListBase");
				scrollComponent.listParentTF				= FindTransform("Scroll/Enemy/Normal/ListParent");
				scrollComponent.outOfCameraObjectMode		= ScrollViewObjectController.OutOfCameraObjectMode.Off;
				
				
				// Row count and height given to the controller. Rows are numbered from 1, as with
				// food.
				scrollComponent.listCount					= afterSortDictionary_Normal.Count;
				scrollComponent.listHeight					= 200;
				scrollComponent.setOneListAction			= (listNumber, listObject) => {
					afterSortDictionary_Normal[listNumber](listObject);
				};
				scrollComponent.SetStart();
			} else if(subViewMode == "Boss") {
				var afterSortDictionary_Boss		= new Dictionary<int, Action<Transform>>();
				// Same steps as the normal list, but with boss ids and
				// dictionaryEnemyBossBaseData.
				string[] dictionaryEnemys			= StageSetting.GetDictionaryBossEnemys();
				foreach(string dictionaryEnemy in dictionaryEnemys) {
					counter++;
					string dictionaryEnemy_copy					= dictionaryEnemy;
					afterSortDictionary_Boss[counter] = (listObject) => {
						listObject.Find ("Image").GetComponent<UISprite>().spriteName = dictionaryEnemy_copy;
						listObject.Find ("Background").GetComponent<UISprite>().spriteName = "bg" + dictionaryEnemyBossBaseData[dictionaryEnemy_copy].backgroundNumber;
						listObject.Find ("Name").GetComponent<UILabel>().text = dictionaryEnemyBossBaseData[dictionaryEnemy_copy].name;
						listObject.Find ("Text").GetComponent<UILabel>().text = dictionaryEnemyBossBaseData[dictionaryEnemy_copy].text;
					};
				}

				var scrollComponent							= Find("Scroll/Enemy/Boss").GetComponent<ScrollViewObjectController>();
				scrollComponent.scrollTF					= FindTransform("Scroll");
				scrollComponent.listBaseGO					= Find("Scroll/Enemy/Boss/ListBase");
				scrollComponent.listParentTF				= FindTransform("Scroll/Enemy/Boss/ListParent");
				scrollComponent.outOfCameraObjectMode		= ScrollViewObjectController.OutOfCameraObjectMode.Off;
				
				
				scrollComponent.listCount					= afterSortDictionary_Boss.Count;
				scrollComponent.listHeight					= 200;
				scrollComponent.setOneListAction			= (listNumber, listObject) => {
					afterSortDictionary_Boss[listNumber](listObject);
				};
				scrollComponent.SetStart();
			}

		}
	}

	/// <summary>
	/// Throttled culling for the cat grid. About every 0.1 s of frame time, an entry is shown only
	/// while its y plus scroll y lies strictly between -800 and 800.
	/// </summary>
	private void ListPositionActive() {
		// Time.deltaTime is taken off here, so this expects to be called once per frame.
		listPositionActiveCheckWait		-= Time.deltaTime;
		if(listPositionActiveCheckWait > 0)
			return;
		// The interval is reset to 0.1 s, not added to, so time overshoot beyond one frame is
		// dropped.
		listPositionActiveCheckWait		= 0.1f;

		int		listCount				= 0;
		foreach(KeyValuePair<int, Transform> list in listTFList) {
			listCount++;
			if(listCount == listTFList.Count)
				break;
			// Example: an entry at y -1000 with the scroll at 500 gives -500, inside the band, so
			// it is shown. At scroll 100 it gives -900, so it is hidden.
			if(list.Value.localPosition.y + scrollTF.localPosition.y < 800 && list.Value.localPosition.y + scrollTF.localPosition.y > -800) {
				list.Value.gameObject.SetActive(true);
			} else {
				list.Value.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds storeCats from scratch. Store cats are tested in the enumeration order of
	/// dictionaryStoreCatBaseData, and the ones whose rule returns true are numbered 1, 2, 3… in
	/// that order.
	/// </summary>
	private void StoreCatListUp() {
		// A new map replaces the old one, so cats whose condition no longer holds drop out.
		storeCats					= new Dictionary<int, string>();
		int			catCount				= 0;
		// One unlock rule per store-cat image file name, read from user and bonus state. It is
		// rebuilt on each call, so the checks always reflect current data.
		Dictionary<string, Func<bool>> storeListEnableFunc			= new Dictionary<string, Func<bool>>() {
			{"StoreIcon_MainShop_1", () => {
				// The main shop cat is unlocked by having viewed the main tutorial's start.
				if(!UserData.IsTutorialViewed("Tutorial_MainTutorial_Start"))
					return false;
				return true;
			}},
			{"StoreIcon_MainSakura_1", () => {
				// These cats are tied to a main shop design being unlocked, and the pair shares
				// one check.
				if(!UserData.IsEnbaleMainShopDesign("Sakura"))
					return false;
				return true;
			}},
			{"StoreIcon_MainSakura_2", () => {
				if(!UserData.IsEnbaleMainShopDesign("Sakura"))
					return false;
				return true;
			}},
			{"StoreIcon_MainSatutaba_1", () => {
				if(!UserData.IsEnbaleMainShopDesign("BillBath"))
					return false;
				return true;
			}},
			{"StoreIcon_MainSatutaba_2", () => {
				if(!UserData.IsEnbaleMainShopDesign("BillBath"))
					return false;
				return true;
			}},
			{"StoreIcon_Hamburger_1", () => {
				if(!UserData.IsEnbaleMainShopDesign("Hamburger"))
					return false;
				return true;
			}},
			{"StoreIcon_MainBonus_1", () => {
				// Unlocked once ItemBonus reports the bonus at (3, 1) as obtained.
				if(!ItemBonus.IsBonusGot(3, 1))
					return false;
				return true;
			}},
			{"StoreIcon_Fukubukuro_1", () => {
				// A start time of 0 means the campaign has not started, which keeps this cat
				// locked.
				if(UserData.GetStartDashCampaignStartTime() == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Pudding_1", () => {
				// Shop-bound cats appear once the shop's level is above 0.
				if(UserData.Farm_GetShopLevel("Pudding") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Pudding_2", () => {
				// The second pudding cat needs level 2 or more. At level 1 only the first one is
				// listed.
				if(UserData.Farm_GetShopLevel("Pudding") <= 1)
					return false;
				return true;
			}},
			{"StoreIcon_Onigiri_1", () => {
				if(UserData.Farm_GetShopLevel("Onigiri") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sweets_1", () => {
				if(UserData.Farm_GetShopLevel("Sweets") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sweets_2", () => {
				if(UserData.Farm_GetShopLevel("Sweets") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sweets_3", () => {
				if(UserData.Farm_GetShopLevel("Sweets") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Bakery_1", () => {
				if(UserData.Farm_GetShopLevel("Bakery") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Mochi_1", () => {
				if(UserData.Farm_GetShopLevel("Mochi") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Mochi_2", () => {
				if(UserData.Farm_GetShopLevel("Mochi") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Milk_1", () => {
				if(UserData.Farm_GetShopLevel("Milk") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_FryPan_1", () => {
				if(UserData.Farm_GetShopLevel("FryPan") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_FryPan_2", () => {
				if(UserData.Farm_GetShopLevel("FryPan") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Steak_1", () => {
				if(UserData.Farm_GetShopLevel("Steak") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Steak_2", () => {
				if(UserData.Farm_GetShopLevel("Steak") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Crab_1", () => {
				if(UserData.Farm_GetShopLevel("Crab") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Chicken_1", () => {
				if(UserData.Farm_GetShopLevel("Chicken") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Fugu_1", () => {
				if(UserData.Farm_GetShopLevel("Fugu") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Juice_1", () => {
				if(UserData.Farm_GetShopLevel("Juice") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Juice_2", () => {
				if(UserData.Farm_GetShopLevel("Juice") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Juice_3", () => {
				if(UserData.Farm_GetShopLevel("Juice") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Cake_1", () => {
				if(UserData.Farm_GetShopLevel("Cake") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sushi_1", () => {
				if(UserData.Farm_GetShopLevel("Sushi") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Maid_1", () => {
				if(UserData.Farm_GetShopLevel("Maid") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Maid_2", () => {
				if(UserData.Farm_GetShopLevel("Maid") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Cafe_1", () => {
				if(UserData.Farm_GetShopLevel("Cafe") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sandpit_1", () => {
				if(UserData.Farm_GetShopLevel("Sandpit") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sandpit_2", () => {
				if(UserData.Farm_GetShopLevel("Sandpit") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Sandpit_3", () => {
				if(UserData.Farm_GetShopLevel("Sandpit") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_PigBank_1", () => {
				if(UserData.Farm_GetShopLevel("PigBank") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_PigBank_2", () => {
				if(UserData.Farm_GetShopLevel("PigBank") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_PigBank_3", () => {
				if(UserData.Farm_GetShopLevel("PigBank") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_DonguriWepon_1", () => {
				if(UserData.Farm_GetShopLevel("DonguriWepon") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_DonguriWepon_2", () => {
				if(UserData.Farm_GetShopLevel("DonguriWepon") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_NewsPaperProtector_1", () => {
				if(UserData.Farm_GetShopLevel("NewsPaperProtector") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_NewsPaperProtector_2", () => {
				if(UserData.Farm_GetShopLevel("NewsPaperProtector") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_NewsPaperProtector_3", () => {
				if(UserData.Farm_GetShopLevel("NewsPaperProtector") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_KyoukaFruits_1", () => {
				if(UserData.Farm_GetShopLevel("KyoukaFruit") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_SakuraSweets_1", () => {
				if(UserData.Farm_GetShopLevel("SakuraSweets") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_StAttendant_1", () => {
				// Both attendant cats depend on the station level instead of a shop level.
				if(UserData.Farm_GetStationLevel() == 0)
					return false;
				return true;
			}},
			{"StoreIcon_StAttendant_2", () => {
				if(UserData.Farm_GetStationLevel() == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Balloon_1", () => {
				if(!UserData.IsTutorialViewed("Tutorial_MainTutorial_Start"))
					return false;
				return true;
			}},
			{"StoreIcon_Balloon_2", () => {
				if(!UserData.IsTutorialViewed("Tutorial_MainTutorial_Start"))
					return false;
				return true;
			}},
			{"StoreIcon_LvUp_1", () => {
				// Farm level 2 or higher unlocks all four level-up cats together.
				if(UserData.Farm_GetFarmLevel() < 2)
					return false;
				return true;
			}},
			{"StoreIcon_LvUp_2", () => {
				if(UserData.Farm_GetFarmLevel() < 2)
					return false;
				return true;
			}},
			{"StoreIcon_LvUp_3", () => {
				if(UserData.Farm_GetFarmLevel() < 2)
					return false;
				return true;
			}},
			{"StoreIcon_LvUp_4", () => {
				if(UserData.Farm_GetFarmLevel() < 2)
					return false;
				return true;
			}},
			{"StoreIcon_Mammoth_1", () => {
				if(UserData.Farm_GetShopLevel("Mammoth") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_Mammoth_2", () => {
				if(UserData.Farm_GetShopLevel("Mammoth") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_WatermelonCrasher_1", () => {
				if(UserData.Farm_GetShopLevel("WatermelonCrasher") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_WatermelonCrasher_2", () => {
				if(UserData.Farm_GetShopLevel("WatermelonCrasher") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_WatermelonCrasher_3", () => {
				if(UserData.Farm_GetShopLevel("WatermelonCrasher") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_SunnySideUp_1", () => {
				if(UserData.Farm_GetShopLevel("SunnySideUp") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_SunnySideUp_2", () => {
				if(UserData.Farm_GetShopLevel("SunnySideUp") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_SunnySideUp_3", () => {
				if(UserData.Farm_GetShopLevel("SunnySideUp") == 0)
					return false;
				return true;
			}},
			{"StoreIcon_NekoCan", () => {
				if(!UserData.IsEnbaleMainShopDesign("NekoKan"))
					return false;
				return true;
			}},
			{"StoreIcon_Adventurer_1", () => {
				// Farm level 43 or higher unlocks these stall and adventurer cats. At 42 they stay
				// hidden.
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_Adventurer_2", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_Reception", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_StreetStall_1", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_StreetStall_2", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_StreetStall_3", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_StreetStall_4", () => {
				if(UserData.Farm_GetFarmLevel() < 43)
					return false;
				return true;
			}},
			{"StoreIcon_Guard_1", () => {
				// The guard cats need farm level 45, so level 43 or 44 shows the stall cats
				// without these.
				if(UserData.Farm_GetFarmLevel() < 45)
					return false;
				return true;
			}},
			{"StoreIcon_Guard_2", () => {
				if(UserData.Farm_GetFarmLevel() < 45)
					return false;
				return true;
			}}
		};
		
		// Every table entry's imageFileName must have a rule in storeListEnableFunc, or the
		// indexer throws KeyNotFoundException and no list is built.
		foreach(KeyValuePair<string, DictionaryStoreCatSettingBase> dictionaryStoreCatBase in dictionaryStoreCatBaseData) {
			// A false rule skips the entry without using a number, so the numbers in storeCats
			// stay continuous.
			if (!storeListEnableFunc [dictionaryStoreCatBase.Value.imageFileName] ())
					continue;
			if(storeListEnableFunc[dictionaryStoreCatBase.Value.imageFileName]()) {
				catCount++;
				// Numbered from 1 in table order. For example, if only the main shop and balloon
				// cats are unlocked, storeCats becomes {1: main shop, 2: first balloon, 3: second
				// balloon}.
				storeCats.Add(catCount, dictionaryStoreCatBase.Value.imageFileName);
			}
		}
	}
}
