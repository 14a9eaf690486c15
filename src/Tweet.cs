/*
 * Holds a fixed table of tweet presets, each pairing an icon name with a message text. Callers
 * look an entry up by its integer key and get the icon and text together.
 */
using System.Collections.Generic;

/// <summary>
/// Has no instance members; it only hosts the shared table and its entry type.
/// </summary>
public class Tweet
{
    /// <summary>
    /// Keys run 1 to 15 with no gaps, and each icon's entries sit in one consecutive run; an absent
    /// key throws KeyNotFoundException through the indexer. The field is public and not readonly,
    /// so any code can replace the table.
    /// </summary>
    public static Dictionary<int, TweetSettingBase> tweetSetting =
    new Dictionary<int, TweetSettingBase>(){
		{ 1,new TweetSettingBase{ tweetIcon = "Taicho" ,text = "札束が落ちてる最高の村にゃ！\nみんなに教えるといいことあるにゃ～"}},
        { 2,new TweetSettingBase{ tweetIcon = "Taicho" ,text = "お金になんて全然興味ないにゃ。ほんとにゃ。"}},
        { 3,new TweetSettingBase{ tweetIcon = "Taicho" ,text = "にゃ～にゃにゃにゃ～にゃ♪\nお・か・ね！にゃーにゃにゃ～♪"}},
        { 4,new TweetSettingBase{ tweetIcon = "Taicho" ,text = "全財産を持ち歩いていれば、盗まれる心配はないにゃ！！"}},

        { 5,new TweetSettingBase{ tweetIcon = "Soncho" ,text = "ここだけの話･･･\n世の中かねじゃ～！うぇ～い！！！"}},
        { 6,new TweetSettingBase{ tweetIcon = "Soncho" ,text = "ここだけの話･･･\nお金の収穫が楽しすぎて眠れないのじゃ"}},
        { 7,new TweetSettingBase{ tweetIcon = "Soncho" ,text = "ここだけの話･･･\nドラゴンたちとは実はメル友じゃ。"}},

        { 8,new TweetSettingBase{ tweetIcon = "Sakura" ,text = "「世の中金じゃない」を有言実行する人がちゃんといるんですね♪"}},
        { 9,new TweetSettingBase{ tweetIcon = "Sakura" ,text = "女の子はお金で女子力と戦闘力があがるのです～"}},
        { 10,new TweetSettingBase{ tweetIcon = "Sakura" ,text = "最近どきどきしたのは階段をかけあがった時くらい。そんな私がときめく程の札束がここにはあります～。"}},
        { 11,new TweetSettingBase{ tweetIcon = "Sakura" ,text = "私がアイスのフタを舐めなくなった理由は、札束がポイ捨てされる牧場を見つけたからですー"}},
        { 12,new TweetSettingBase{ tweetIcon = "Sakura" ,text = "歩いてる猫さんたちからもゴールドが獲れるので毎日連打しまくりです～"}},

        { 13,new TweetSettingBase{ tweetIcon = "Kyouka" ,text = "札束の収穫がついに解禁しました～"}},
        { 14,new TweetSettingBase{ tweetIcon = "Kyouka" ,text = "ただ歩いてるだけの猫さんたちからもゴールドを奪う楽しいゲームです^^♪"}},
        { 15,new TweetSettingBase{ tweetIcon = "Kyouka" ,text = "全国の物件を買い占めてゴールドを稼ぎまくりましょう♪"}}

     
    };
     
    //ツイート設定
    public class TweetSettingBase{
        //ツイートアイコン
        public string tweetIcon;
        //ツイートテキスト
        public string text;
    }
}
