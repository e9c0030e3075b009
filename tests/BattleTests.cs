/*
 * Plays the battle screen and the screens reached from it (arena, mines, mail with team invites,
 * settings) through clicks, typed text and engine time, then checks the news log, labels, bar
 * scales and pop-ups. Each test registers a fresh role. The helpers strip colour codes from the
 * news, turn panel prefixes into active checks and read a bar's fill from localScale.x. Timed
 * steps wait with Until or advance time with EngineHost.RunFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// Same collection as the bag tests, so the two classes never run at the same time.
/// </summary>
[Collection("Game")]
public class BattleTests
{
    /// <summary>
    /// Panel path prefixes, each ending in '/' so a child name can follow: B battle, P arena, K
    /// mine list, KB mine battle, M mail.
    /// </summary>
    const string B = "UI Root/Panel_ui_2_Battle(Clone)/";
    const string P = "UI Root/Panel_ui_11_PVP(Clone)/";
    const string K = "UI Root/Panel_ui_13_kuangDig(Clone)/";
    const string KB = "UI Root/Panel_ui_14_kuangBattle(Clone)/";
    const string M = "UI Root/Panel_ui_15_mail(Clone)/";

    /// <summary>The news lines without their NGUI colour codes.</summary>
    static string News() => Regex.Replace(Label("UI Root/Buluo_News_Label"), @"\[[0-9a-f]{6}\]", "");

    /// <summary>
    /// The prefixes end in '/', which is trimmed so Active gets the panel's own path.
    /// </summary>
    static bool On(string screen) => Active(screen.TrimEnd('/'));

    /// <summary>
    /// Bars fill by scaling x, so 0.35 means 35% full.
    /// </summary>
    static float Scale(string path) => GameScene.At(path).transform.localScale.x;

    static string RowLabel(string list, int i, string label)
        => Text(Rows(list)[i], label);

    /// <summary>Clicks the button child of the i-th row of a list.</summary>
    static void ClickRow(string list, int i, string button)
        => ClickIn(Rows(list)[i], button);

    static void Skip()
    {
        // Clicks skip only while the button shows, so it can be called on every poll.
        if (Active(B + "btn_skip")) GameScene.Click(B + "btn_skip");
    }

    [Fact]
    public void AutomaticFightPlaysTheRoundsAndRefreshesTheRole()
    {
        string me = Register();
        Until(() => Label(B + "enemy_nameLabel") == "灰狼");
        Assert.Equal("新手村", Label(B + "mapName"));
        Assert.Contains(me + "找到灰狼了，准备战斗", News());
        Until(() => News().Contains("[1]" + me + "使用了") && Scale(B + "enemy_health_bar") < 1);
        Until(() => News().Contains("战斗结束：战斗胜利"));
        Assert.Contains("[1]灰狼使用了", News());
        Assert.Contains("获取经验：35点", News());
        // The 35 experience from the win shows as the bar at 0.35, and the coin label ends at
        // 1018.
        Until(() => Label(B + "label_coinNum") == "1018" && Scale(B + "Obj_expBar") == 0.35f);
        Assert.Contains("等级1", Label(B + "label_level"));

        // Fights go on every 3 s; skipped, until one drops gear or an item (each win: about one in two).
        Until(() => { Skip(); return PopUp("获取装备：") || PopUp("获取道具："); }, 45);
    }

    [Fact]
    public void ChosenMapAndMonsterAreFoughtAndAFightCanBeSkipped()
    {
        string me = Register();
        GameScene.Click(B + "btn_choose");
        string maps = "UI Root/Panel_ui_2_Battle_chooseMap(Clone)/Scroll View";
        Until(() => Active(maps));
        EngineHost.RunFrame();   // the rows start
        Assert.Equal(new[] { "新手村", "青石林", "黑风寨" }, Enumerable.Range(0, 3).Select(i => RowLabel(maps, i, "name")));
        ClickRow(maps, 1, "btn_choose");
        // Choosing row 1 moves the chosen mark from row 0 to it.
        Assert.Equal("选", RowLabel(maps, 1, "label_btn"));
        Assert.Equal("", RowLabel(maps, 0, "label_btn"));
        GameScene.Click("UI Root/Panel_ui_2_Battle_chooseMap(Clone)/btn_update");

        string monsters = "UI Root/Panel_ui_2_Battle_chooseMapMonster(Clone)/Scroll View";
        Until(() => Active(monsters));
        EngineHost.RunFrame();
        Assert.Equal("毒蛇", RowLabel(monsters, 1, "name"));
        ClickRow(monsters, 1, "btn_bg");
        // While choosing, the automatic search waits.
        EngineHost.RunFor(3.5);
        // 3.5 s is longer than the 3 s between searches, so a search would have shown in the news
        // had it not waited.
        Assert.DoesNotContain("努力寻找", News());
        GameScene.Click("UI Root/Panel_ui_2_Battle_chooseMapMonster(Clone)/btn_update");

        Until(() => Label(B + "enemy_nameLabel") == "毒蛇");
        Assert.Contains(me + "找到毒蛇了，准备战斗", News());
        Assert.False(Active(monsters));
        Assert.Equal("青石林", Label(B + "mapName"));
        GameScene.Click(B + "btn_skip");
        // A skip puts both the skip line and the result in the news.
        Until(() => News().Contains("跳过战斗") && News().Contains("战斗结束："), 3);
        // The next automatic search is for the chosen monster.
        Until(() => News().Contains(me + "在青石林努力寻找毒蛇中..."), 6);
    }

    [Fact]
    public void SettingsSwitchesAreSavedAcrossARestartAndRuleTheFights()
    {
        // Check marks of the four switches, in the same order as the buttons clicked below.
        string[] checks = { "obj_setting/obj_setting_1_autoBattle_check", "obj_setting/obj_setting_2_playMusic_check", "obj_setting/obj_setting_3_playSound_check", "obj_setting/obj_setting_4_yijianfenjie_check" };
        Register();
        try
        {
            GameScene.Click(B + "btn_setting");
            Assert.True(Active(B + "obj_setting"));
            // Defaults are auto battle off, music on, sound on and auto dismantle off; one click
            // on each button flips all four.
            Assert.Equal(new[] { false, true, true, false }, checks.Select(c => Active(B + c)));
            foreach (string b in new[] { "obj_setting/btn_setting_1_autoBattle", "obj_setting/btn_setting_2_playMusic", "obj_setting/btn_setting_3_playSound", "obj_setting/btn_setting_4_yijianfenjie" })
                GameScene.Click(B + b);
            Assert.Equal(new[] { true, false, false, true }, checks.Select(c => Active(B + c)));
            Assert.True(GameScene.At("UI Root/GameMusicManager").GetComponent<AudioSource>().mute);
            GameScene.Click(B + "obj_setting/btn_setting_close_1");
            Assert.False(Active(B + "obj_setting"));

            Register();   // the game starts again
            Assert.True(GameScene.At("UI Root/GameMusicManager").GetComponent<AudioSource>().mute);
            GameScene.Click(B + "btn_setting");
            Assert.Equal(new[] { true, false, false, true }, checks.Select(c => Active(B + c)));
            // Each of the four getters gives 1 after the flip, whether the switch was turned on
            // (auto battle, dismantle) or off (music, sound).
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { GameDataManager.GetAutoBattle(), GameDataManager.GetMusicStatus(), GameDataManager.GetSoundStatus(), GameDataManager.GetAutoYijianfenjie() });
            GameScene.Click(B + "obj_setting/btn_setting_close_2");
            Assert.False(Active(B + "obj_setting"));

            // Auto battle jumps each fight to its result; auto dismantle breaks up the gear a win drops.
            Until(() => News().Contains("跳过战斗") && News().Contains("战斗结束："));
            // With auto battle on, no round lines appear, only the skip and the result.
            Assert.DoesNotContain("使用了", News());
            Until(() => PopUp("一键分解了"), 60);
        }
        finally
        {
            // Setting all four back to 0 restores the defaults for later tests even when an assert
            // fails, since the settings outlive the restart above.
            GameDataManager.SetAutoBattle(0);
            GameDataManager.SetMusicStatus(0);
            GameDataManager.SetSoundStatus(0);
            GameDataManager.SetAutoYijianfenjie(0);
        }
    }

    [Fact]
    public void QQButtonCallsAndroidToJoinTheGroup()
    {
        Register();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to see the logged Android call; finally restores the old
        // writer even if the click throws.
        Console.SetOut(log);
        try { GameScene.Click(B + "btn_qq"); }
        finally { Console.SetOut(console); }
        Assert.Contains("AndroidJavaClass.CallStatic joinQQGroup (com.taldatec.mytiaozhuan.appMainActivity)", log.ToString());
        Assert.Contains("进入官方QQ群号：100000001 获取攻略和进群礼包", News());
    }

    [Fact]
    public void ArenaFightsOtherPlayersInALoopUntilLeft()
    {
        string me = Register();
        GameScene.Click(B + "btn_pvp");
        // Closing the entry panel once checks the cancel path before entering for real.
        GameScene.Click(B + "obj_pvp_enter/btn_pvp_close");
        Assert.False(Active(B + "obj_pvp_enter"));
        GameScene.Click(B + "btn_pvp");
        GameScene.Click(B + "obj_pvp_enter/btn_pvp_enter");
        Until(() => On(P) && !On(B));
        Assert.Equal("竞技场", Label(P + "mapName"));

        Until(() => News().Contains(me + "遇到了玩家"), 10);
        // The foe depends on the reply, so it is only checked to have a name that is not the
        // role's own.
        string foe = Label(P + "enemy_nameLabel");
        Assert.NotEqual("", foe);
        Assert.NotEqual(me, foe);
        Assert.Contains("遇到了玩家" + foe + "，狭路相逢，开始战斗", News());
        GameScene.Click(P + "btn_skip");
        Until(() => News().Contains("新一轮的竞技场战斗，将在3秒钟后重新开始"), 5);
        Assert.Contains("战斗结束：", News());

        // A second encounter shows that the arena starts a new round by itself; quitting then
        // returns to battle.
        Until(() => Regex.Matches(News(), "遇到了玩家").Count == 2, 10);
        GameScene.Click(P + "btn_quit");
        Until(() => On(B) && !On(P));
    }

    [Fact]
    public void MinesShowHoldersAndAreAttackedTakenAndDug()
    {
        string me = Register();
        GameScene.Click(B + "btn_kuang");
        Until(() => On(K));
        // Mines 1 and 3 have holders; mine 2 has none, so its name label is empty.
        Assert.Equal(new[] { "矿霸王五", "", "lisi" }, Enumerable.Range(1, 3).Select(i => Label(K + "label_kuang_playerName_" + i)));
        GameScene.Click(K + "btn_kuang_3");
        Assert.True(Active(K + "panel_kuangBattle"));
        Assert.False(Active(K + "panel_kuangDig"));
        Assert.Equal("lisi", Label(K + "panel_kuangBattle/label_kuangBattle_name"));
        Assert.Equal("该矿区可以产出元宝", Label(K + "panel_kuangBattle/label_kuangBattle_chanchu"));
        Assert.Equal("10", Label(K + "panel_kuangBattle/label_kuangBattle_num"));
        GameScene.Click(K + "panel_kuangBattle/btn_kuangBattle_no");
        Assert.False(Active(K + "panel_kuangBattle"));

        GameScene.Click(K + "btn_kuang_2");   // 银矿, held by nobody: its guard fights
        GameScene.Click(K + "panel_kuangBattle/btn_kuangBattle_yes");
        Until(() => On(KB) && !On(K));
        Assert.Equal("矿区争夺战", Label(KB + "mapName"));
        Until(() => News().Contains(me + "遇到了玩家守矿者"), 10);
        GameScene.Click(KB + "btn_skip");
        Until(() => News().Contains("战斗结束：战斗胜利。成功占领该矿区!"), 3);
        Assert.Contains("你占领了银矿，可以开采金币了", News());

        Until(() => On(K) && !On(KB), 6);   // back on the list after 3 s
        Assert.Equal(me, Label(K + "label_kuang_playerName_2"));
        GameScene.Click(K + "btn_kuang_2");
        Assert.True(Active(K + "panel_kuangDig"));
        Assert.False(Active(K + "panel_kuangBattle"));
        Assert.Equal("该矿区可以产出金币", Label(K + "panel_kuangDig/label_kuangDig_chanchu"));
        Assert.Equal("1000", Label(K + "panel_kuangDig/label_kuangDig_num"));
        // The mine list reply is kept by reference so the wait below sees when a new one replaces
        // it after digging.
        var mines = GameDataManager.gameData_getchengchis;
        GameScene.Click(K + "panel_kuangDig/btn_kuangDig_yes");
        Until(() => PopUp("挖矿成功，获得银矿金币1000") && GameDataManager.gameData_getchengchis != mines);

        GameScene.Click(K + "btn_close");
        Until(() => On(B) && !On(K));
        // The 1000 coin from digging shows as 2000 on the battle screen's coin label.
        Until(() => Label(B + "label_coinNum") == "2000");
    }

    [Fact]
    public void MailIsReadAnsweredAndInvitesToATeam()
    {
        // Two accounts: the second one invites the first to a team later on.
        string first = Register();
        string me = Register();
        GameScene.Click(B + "btn_mail");
        string rows = M + "Scroll View";
        Until(() => Active(rows));
        Assert.Equal("lisi邀请你加入他的队伍，是否同意？", Label(rows + "/Panel_ui_15_mailElement(Clone)/label_des_1"));
        Assert.Equal(2, Rows(rows).Length);
        // Row 1 is not an invite, so its accept button is hidden.
        Assert.False(Rows(rows)[1].Find("btn_yes").gameObject.activeSelf);
        ClickRow(rows, 0, "btn_yes");
        Until(() => PopUp("你已加入lisi的队伍"));
        // Accepting removes the invite row, leaving one row.
        Until(() => Rows(rows).Length == 1);
        Assert.StartsWith("欢迎来到江湖！", Label(rows + "/Panel_ui_15_mailElement(Clone)/label_des_2"));
        GameScene.Click(M + "btn_quitTeam");
        Until(() => PopUp("你已退出lisi的队伍"));
        // Quitting again with no team is refused with its own pop-up.
        GameScene.Click(M + "btn_quitTeam");
        Until(() => PopUp("你还没有加入任何队伍"));
        Until(() => !Active("UI Root/PopUI/Panel_ui_serverBlock"));   // the mail list is rebuilt

        GameScene.Click(M + "btn_createTeam");
        Assert.True(Active(M + "obj_createTeam"));
        GameScene.Click(M + "obj_createTeam/btn_createTeam_yes");
        // An empty name is refused, and the pop-up is checked with no wait.
        Assert.True(PopUp("邀请玩家的名字不能为空白"));
        GameScene.Type(M + "obj_createTeam/nameInput", first);
        Assert.Equal(first, Label(M + "obj_createTeam/label_nameInput"));
        GameScene.Click(M + "obj_createTeam/btn_createTeam_yes");
        Assert.False(Active(M + "obj_createTeam"));
        Until(() => PopUp("已向" + first + "发出组队邀请"));
        GameScene.Click(M + "btn_close");
        Until(() => On(B) && !On(M));

        // The invited player declines.
        Restart();
        GameScene.Type("UI Root/GameMenu_Panel/Obj_userInfo/account_Input", first);
        GameScene.Type("UI Root/GameMenu_Panel/Obj_userInfo/password_Input", "pw");
        GameScene.Click("UI Root/GameMenu_Panel/Obj_userInfo/btn_Login");
        GameScene.Click("UI Root/GameMenu_Panel/Obj_serverInfo/btn_server_1");
        // The wait ends only when the role loaded is the first account's, not the one registered
        // last.
        Until(() => On(B) && GameDataManager.gameData_getrolestatus.name == first);
        GameScene.Click(B + "btn_mail");
        // The first account has three mails, the third being the invite from the second account.
        Until(() => Active(rows) && Rows(rows).Length == 3);
        Assert.Equal(me + "邀请你加入他的队伍，是否同意？", RowLabel(rows, 2, "label_des_1"));
        ClickRow(rows, 2, "btn_no");
        Until(() => PopUp("你拒绝了" + me + "的组队邀请"));
        // Declining removes that mail, leaving two.
        Until(() => Rows(rows).Length == 2);
    }
}
