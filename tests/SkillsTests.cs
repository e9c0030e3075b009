/*
 * Drives the running game through its UI to check the skill bar, dungeon runs, leaderboards,
 * missions, gear draw and sect screens end to end. Each test starts from Register (or, in the last
 * one, Restart and a fixed login), opens a screen by clicking its tab in the gameplay panel, then
 * clicks buttons and reads labels by scene path. Anything that goes through the server is waited
 * on with Until rather than read at once, while purely local checks are asserted right after the
 * click. The helpers at the top turn a screen path plus a row index into the scroll-view row it
 * refers to.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class SkillsTests
{
    /// <summary>
    /// Every screen path ends with '/', so a child can be reached by appending its name; Shown
    /// trims that slash when the screen object itself is needed.
    /// </summary>
    const string Root = "UI Root/", Tab = "UI Root/GamePlay_Panel/", Home = "UI Root/Panel_ui_2_Battle(Clone)/";
    const string Skill = "UI Root/Panel_ui_5_skill(Clone)/", List = "UI Root/Panel_ui_6_fuBen(Clone)/", Fight = "UI Root/Panel_ui_6_fuBen_Battle(Clone)/";
    const string Rank = "UI Root/Panel_ui_9_leaderboard(Clone)/", Missions = "UI Root/Panel_ui_10_reward(Clone)/";
    const string Draw = "UI Root/Panel_ui_12_chouJiang(Clone)/", Sect = "UI Root/Panel_ui_16_zongmen(Clone)/";

    /// <summary>
    /// Rows are the children found under the screen's "Scroll View"; an index past the end throws
    /// rather than returning null.
    /// </summary>
    static Transform Row(string screen, int i) => Rows(screen + "Scroll View")[i];
    static int RowCount(string screen) => Rows(screen + "Scroll View").Length;
    static string RowLabel(string screen, int i, string label) => Text(Row(screen, i), label);
    static void ClickRow(string screen, int i, string button) => ClickIn(Row(screen, i), button);
    /// <summary>
    /// A popup only counts if PopUI is active and one of the lines GameScene.Show lists for it ends
    /// with " = " followed by the exact text, so a longer message containing the text does not
    /// match.
    /// </summary>
    static bool Popped(string text) => Active(Root + "PopUI") && GameScene.Show(Root + "PopUI").Any(l => l.EndsWith(" = " + text));
    static bool Shown(string screen) => Active(screen.TrimEnd('/'));

    static void Open(string tab, string screen)
    {
        GameScene.Click(Tab + tab);
        Until(() => Shown(screen));
        EngineHost.RunFrame();   // rows a screen builds in its Start start a frame later
    }

    [Fact]
    public void SkillsEquipUpToAFullBarAndRemove()
    {
        Register();
        Open("btn_5_skill", Skill);
        // Row 7 is the last of the eight and is still locked, which the level label shows instead
        // of an equip state.
        Assert.Equal(8, RowCount(Skill));
        Assert.Equal("烈焰斩", RowLabel(Skill, 0, "label_name"));
        Assert.Equal("20级开放", RowLabel(Skill, 7, "label_level"));
        Assert.Equal("烈焰斩", Label(Skill + "label_chosenSkill_1"));
        Assert.Equal("无", Label(Skill + "label_chosenSkill_2"));

        // The screen object is kept so the wait below can tell a rebuilt screen from the same one
        // still being shown.
        GameObject screen = GameScene.At(Skill.TrimEnd('/'));
        ClickRow(Skill, 4, "btn_zhuangpei");   // 金刚体 opens at level 5
        Until(() => Popped("金刚体需要5级开放") && Shown(Skill) && GameScene.At(Skill.TrimEnd('/')) != screen);   // redrawn from the server
        // Rows 1 to 3 fill bar slots 2 to 4 in order, since slot 1 already holds row 0's skill;
        // each wait compares the slot label with that row's own name.
        for (int i = 1; i <= 3; i++)
        {
            ClickRow(Skill, i, "btn_zhuangpei");
            Until(() => Label(Skill + "label_chosenSkill_" + (i + 1)) == RowLabel(Skill, i, "label_name"));
        }
        Assert.Equal("回春术", Label(Skill + "label_chosenSkill_4"));
        // With all four slots filled, equipping row 0 is refused locally, so the popup is asserted
        // without waiting.
        ClickRow(Skill, 0, "btn_zhuangpei");
        Assert.True(Popped("技能装配栏已满，请先移除技能"));

        // Removing slot 1 shifts the remaining skills up, leaving slot 4 empty and its remove
        // button hidden.
        GameScene.Click(Skill + "btn_removeSkill_1");
        Until(() => Label(Skill + "label_chosenSkill_4") == "无");
        Assert.Equal("寒冰诀", Label(Skill + "label_chosenSkill_1"));
        Assert.False(Active(Skill + "btn_removeSkill_4"));
    }

    [Fact]
    public void DungeonRunsItsStagesGivesRewardsRepeatsAndLeavesOnATabSwitch()
    {
        Register();
        Open("btn_6_shiLian", List);
        Assert.Equal(new[] { "野狼谷", "山贼营地", "黑风寨" }, Enumerable.Range(0, 3).Select(i => RowLabel(List, i, "name")));
        // Choosing row 2 moves the "选" mark to it alone; after leaving and reopening the list the
        // mark is back on row 0, so the choice is not kept across visits.
        ClickRow(List, 2, "btn_choose");
        Assert.Equal(new[] { "", "", "选" }, Enumerable.Range(0, 3).Select(i => RowLabel(List, i, "label_btn")));
        Open("btn_5_skill", Skill);
        Assert.False(Shown(List));
        Open("btn_6_shiLian", List);
        Assert.Equal(new[] { "选", "", "" }, Enumerable.Range(0, 3).Select(i => RowLabel(List, i, "label_btn")));

        // Coin is read before the run so the reward check below compares against it.
        long coin = GameDataManager.gameData_getrolestatus.coin;
        GameScene.Click(List + "btn_update");
        Until(() => Shown(Fight));
        Assert.Equal("野狼谷-第1关-野兔", Label(Fight + "mapName"));
        // Stage 2 can take a while to be reached, so this wait is given a longer limit than the
        // default one.
        Until(() => Label(Fight + "mapName") == "野狼谷-第2关-野兔", 15);
        GameScene.Click(Fight + "btn_skip");
        Until(() => Label(Fight + "newsLabel").Contains("战斗结束：战斗胜利"));
        Assert.True(long.Parse(Label(Fight + "label_coinNum")) >= coin + 56);   // 2 野兔 and 2 灰狼
        // Splitting on "来到了" into three parts means the phrase appears twice in the news, i.e. a
        // second run started without any click.
        Until(() => Label(Fight + "newsLabel").Split("来到了").Length == 3, 10);   // the run repeats by itself

        Open("btn_5_skill", Skill);
        // Half a second after switching tabs the fight screen must be gone, showing that a tab
        // switch ends the run.
        EngineHost.RunFor(0.5);
        Assert.False(Shown(Fight));
    }

    [Fact]
    public void DungeonWithoutStaminaIsRefusedInTheFightAndInTheListWhichOpensAgain()
    {
        Register();
        // Console output is captured only around the refused repeat and restored in finally even
        // if a wait fails, so later tests still print normally.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        try
        {
            // Spend stamina with quick runs (left by a tab switch) until 10..14 is left.
            for (long tili = 100; tili >= 15;)
            {
                Open("btn_6_shiLian", List);
                ClickRow(List, tili >= 25 ? 2 : 0, "btn_choose");   // 黑风寨 costs 10, 野狼谷 5
                GameScene.Click(List + "btn_update");
                // A non-empty coin label is taken as the sign that the fight screen has finished
                // loading before tili is read and the tab is switched away.
                Until(() => Shown(Fight) && Label(Fight + "label_coinNum") != "");
                tili = GameDataManager.gameData_getrolestatus.tili;
                Open("btn_5_skill", Skill);
            }
            Open("btn_6_shiLian", List);
            ClickRow(List, 2, "btn_choose");
            GameScene.Click(List + "btn_update");
            // With 10..14 tili this last run of row 2 is still allowed, and it leaves less than
            // 10, so the automatic repeat that follows cannot be paid for.
            Until(() => Shown(Fight) && Label(Fight + "newsLabel").Contains("找到"), 15);
            Console.SetOut(log);
            GameScene.Click(Fight + "btn_skip");
            Until(() => Label(Fight + "newsLabel").Contains("新一轮"));
            // The refusal is observed through gameData_fuben.success turning false, and the short
            // extra run gives any error a chance to be logged before the check.
            Until(() => !GameDataManager.gameData_fuben.success, 10);   // the repeat is refused
            EngineHost.RunFor(0.2);
        }
        finally { Console.SetOut(console); }
        // Any logged text containing "Exception" fails the test, even though the refusal itself
        // showed no error on screen.
        Assert.DoesNotContain("Exception", log.ToString());

        // Starting the same dungeon from the list is now refused up front: the game lands on the
        // home screen instead of the list, and the list can still be opened afterwards.
        GameScene.Click(Fight + "btn_quit");
        Open("btn_6_shiLian", List);
        ClickRow(List, 2, "btn_choose");
        GameScene.Click(List + "btn_update");
        Until(() => Shown(Home) && Label(Home + "label_tili") != "");
        Assert.False(Shown(List));
        // The first three characters of the tili label are a prefix, so only the rest is parsed as
        // the number.
        Assert.True(int.Parse(Label(Home + "label_tili").Substring(3)) < 10);
        Open("btn_6_shiLian", List);
    }

    [Fact]
    public void LeaderboardRanksByPowerAndLevelAndShowsAPlayersGear()
    {
        string account = Register();
        Open("btn_9_leaderboard", Rank);
        Assert.Equal("战力排行榜", Label(Rank + "label_title"));
        // Leaderboard names carry a colour prefix from GameTextManager, so the player's own row is
        // found with EndsWith rather than equality.
        Assert.Equal(GameTextManager.red + "lisi", RowLabel(Rank, 0, "label_name"));
        Assert.Contains(Enumerable.Range(0, RowCount(Rank)), i => RowLabel(Rank, i, "label_name").EndsWith(account));
        ClickRow(Rank, 0, "btn_check");
        Assert.Equal("lisi", Label(Rank + "obj_playerDetail/label_playerDetail_name"));
        Assert.Equal("等级8", Label(Rank + "obj_playerDetail/label_playerDetail_level"));
        Assert.EndsWith("布衣+0", Label(Rank + "obj_playerDetail/label_playerDetail_gearName_3"));
        // Gear button 3 opens the detail for the clothing slot whose name is checked just above.
        GameScene.Click(Rank + "obj_playerDetail/btn_playerDetail_weapon_3");
        Assert.Equal("衣服", Label(Rank + "obj_playerDetail/obj_gearDetail/label_gearDetail_type"));
        Assert.Contains("布衣", Label(Rank + "obj_playerDetail/obj_gearDetail/label_gearDetail_name"));
        Assert.EndsWith("防御+10", Label(Rank + "obj_playerDetail/obj_gearDetail/label_gearDetail_skill_1"));

        // Switching the board is waited on because the level ranking is fetched anew; ranks then
        // show levels with a blue prefix.
        GameScene.Click(Rank + "btn_level");
        Until(() => Label(Rank + "label_title") == "等级排行榜");
        Assert.Equal(GameTextManager.red + "wangwu", RowLabel(Rank, 0, "label_name"));
        Assert.Equal(GameTextManager.blue + "Lv.9", RowLabel(Rank, 0, "label_number"));
        Assert.Equal(GameTextManager.blue + "Lv.8", RowLabel(Rank, 1, "label_number"));
    }

    [Fact]
    public void LevelRankingGearButtonsFollowThePlayerOfThatRanking()
    {
        Register();
        Open("btn_9_leaderboard", Rank);
        GameScene.Click(Rank + "btn_level");
        Until(() => Label(Rank + "label_title") == "等级排行榜");
        ClickRow(Rank, 0, "btn_check");   // wangwu wears only a belt; lisi, first by power, has none
        Assert.Equal("wangwu", Label(Rank + "obj_playerDetail/label_playerDetail_name"));
        // Slot 1 is empty for this player, so its button leaves the gear detail hidden; slot 4
        // then opens it. This shows the buttons use the player of the ranking being viewed, not of
        // the power ranking.
        GameScene.Click(Rank + "obj_playerDetail/btn_playerDetail_weapon_1");
        Assert.False(Active(Rank + "obj_playerDetail/obj_gearDetail"));
        GameScene.Click(Rank + "obj_playerDetail/btn_playerDetail_weapon_4");
        Assert.True(Active(Rank + "obj_playerDetail/obj_gearDetail"));
        Assert.Equal("腰带", Label(Rank + "obj_playerDetail/obj_gearDetail/label_gearDetail_type"));
        Assert.Contains("丝带", Label(Rank + "obj_playerDetail/obj_gearDetail/label_gearDetail_name"));
    }

    [Fact]
    public void MissionsListAndAFinishedOneIsClaimed()
    {
        Register();
        Open("btn_10_reward", Missions);
        Assert.Equal("任务", Label(Missions + "label_title"));
        Assert.Equal(5, RowCount(Missions));
        Assert.Equal("新手任务", RowLabel(Missions, 0, "label_title"));
        Assert.Equal("创建角色，踏入江湖（奖励200金币）", RowLabel(Missions, 0, "label_des"));
        // Before any claim the reward news holds no "抽奖" text.
        Assert.DoesNotContain("抽奖", Label(Root + "Buluo_RewardNews_Label"));

        ClickRow(Missions, 0, "btn_tijiao");
        Until(() => Popped("任务完成"));
        Assert.EndsWith("完成任务【初入江湖】，获得200金币", Label(Root + "Buluo_RewardNews_Label"));
        // A claimed mission shows its finished marker and hides its claim button; an unfinished
        // one keeps the marker hidden after the refusal.
        Assert.True(Row(Missions, 0).Find("obj_finished").gameObject.activeSelf);
        Assert.False(Row(Missions, 0).Find("btn_tijiao").gameObject.activeSelf);

        ClickRow(Missions, 2, "btn_tijiao");
        Until(() => Popped("任务【渐入佳境】尚未完成：角色等级达到5级"));
        Assert.False(Row(Missions, 2).Find("obj_finished").gameObject.activeSelf);
    }

    [Fact]
    public void GearDrawTakesItsStakeFromButtonsOrInputAndChecksIt()
    {
        Register();
        Open("btn_11_chouJiang", Draw);
        Assert.Equal("100", Label(Draw + "label_yuanBaoNum"));
        GameScene.Click(Draw + "btn_chouzb");
        Assert.True(Popped("准备盘缠的元宝数量不能为0"));
        // Three adds and one minus leave the stake at 3 - 1 = 2.
        for (int i = 0; i < 3; i++) GameScene.Click(Draw + "btn_add");
        GameScene.Click(Draw + "btnn_minus");
        Assert.Equal("2", Label(Draw + "label_priceNum"));
        // 2000 passes the zero check but exceeds the 1000 cap; 500 is under the cap but more than
        // the 100 held, so each is refused with its own message.
        GameScene.Type(Draw + "priceInput", "2000");
        GameScene.Click(Draw + "btn_chouzb");
        Assert.True(Popped("准备盘缠最高只能为1000元宝"));
        GameScene.Type(Draw + "priceInput", "500");
        GameScene.Click(Draw + "btn_chouzb");
        Assert.True(Popped("拥有的元宝不足，无法游历"));
        // Clearing the input resets the stake to 0 instead of keeping the last value.
        GameScene.Type(Draw + "priceInput", "");
        Assert.Equal("0", Label(Draw + "label_priceNum"));

        // A stake of 30 out of 100 leaves 70, and the popup names the same item as the result
        // panel.
        GameScene.Type(Draw + "priceInput", "30");
        GameScene.Click(Draw + "btn_chouzb");
        Until(() => Active(Draw + "obj_zhuangbei"));
        Assert.Contains("30元宝盘缠", Label(Draw + "obj_zhuangbei/label_story"));
        Assert.Equal("70", Label(Draw + "label_yuanBaoNum"));
        Assert.NotEqual("", Label(Draw + "obj_zhuangbei/label_zhuangbei_name"));
        Assert.True(Popped("游历获得装备:" + Label(Draw + "obj_zhuangbei/label_zhuangbei_name")));
    }

    [Fact]
    public void SectIsCreatedQuitAndJoined()
    {
        string account = Register();
        Open("btn_12_zongmen", Sect);
        Assert.Equal("无", Label(Sect + "label_mygroup_groupName"));
        Assert.Equal("无", Label(Sect + "label_mygroup_groupBuff"));
        // The sect's row is looked up by name, so the index stays right whatever order the server
        // returns.
        int qingyun = Enumerable.Range(0, RowCount(Sect)).First(i => RowLabel(Sect, i, "label_group_name") == "青云门");
        Assert.Equal("lisi", RowLabel(Sect, qingyun, "label_group_creator"));
        Assert.Equal("50元宝", RowLabel(Sect, qingyun, "label_group_price"));

        GameScene.Click(Sect + "btn_createGroup");
        Assert.Equal("100元宝", Label(Sect + "obj_panel_createGroup/label_createGroup_currentYuanbao"));
        // The account name is used as the sect name so it cannot clash with sects left over from
        // other tests.
        GameScene.Type(Sect + "obj_panel_createGroup/input_createGroup_name", account);
        GameScene.Type(Sect + "obj_panel_createGroup/input_createGroup_price", "2");
        // Typing 2 into the price field shows a total of 20 on the create panel.
        Assert.Equal("20元宝", Label(Sect + "obj_panel_createGroup/label_createGroup_Totalprice"));
        GameScene.Click(Sect + "obj_panel_createGroup/btn_createGroup_yes");
        Until(() => Label(Sect + "label_mygroup_groupName") == account);
        Assert.Equal(account, Label(Sect + "label_mygroup_groupCreator"));
        Assert.Equal("无", Label(Sect + "label_mygroup_groupBuff"));

        GameScene.Click(Sect + "btn_quitGroup");
        GameScene.Click(Sect + "obj_panel_quitGroup/btn_quitGroup_yes");
        // Quitting a sect one founded dissolves it, and the popup says so rather than reporting a
        // plain quit.
        Until(() => Popped("你解散了宗门【" + account + "】") && Label(Sect + "label_mygroup_groupName") == "无");

        ClickRow(Sect, qingyun, "btn_join");
        Until(() => Popped("成功加入宗门【青云门】") && Label(Sect + "label_mygroup_groupName") == "青云门");
        Assert.Equal("lisi", Label(Sect + "label_mygroup_groupCreator"));
        GameScene.Click(Sect + "btn_refreshBuff");
        GameScene.Click(Sect + "obj_panel_refreshBuff/btn_refreshBuff_yes");
        // A member who did not found the sect is refused research locally, so no wait is needed.
        Assert.True(Popped("只有宗门创始人才可以研究宗门增益"));
    }

    [Fact]
    public void SectFounderResearchesANewBuff()
    {
        // Restart is followed by logging in with the fixed founder account instead of registering,
        // since only the founder may research.
        Restart();
        GameScene.Type(Root + "GameMenu_Panel/Obj_userInfo/account_Input", "lisi");
        GameScene.Type(Root + "GameMenu_Panel/Obj_userInfo/password_Input", "123456");
        GameScene.Click(Root + "GameMenu_Panel/Obj_userInfo/btn_Login");
        GameScene.Click(Root + "GameMenu_Panel/Obj_serverInfo/btn_server_1");
        Until(() => Shown(Home));
        Open("btn_12_zongmen", Sect);
        string buff = Label(Sect + "label_mygroup_groupBuff");
        Assert.Equal("青云门", Label(Sect + "label_mygroup_groupName"));
        GameScene.Click(Sect + "btn_refreshBuff");
        GameScene.Click(Sect + "obj_panel_refreshBuff/btn_refreshBuff_yes");
        // The buff is compared against the value read before the click, so the wait ends only once
        // a different buff is shown.
        Until(() => Label(Sect + "label_mygroup_groupBuff") != buff);
        Assert.True(Popped("宗门增益研究成功：" + Label(Sect + "label_mygroup_groupBuff")));
        // Reopening the research panel shows the newly researched buff as the current one.
        GameScene.Click(Sect + "btn_refreshBuff");
        Assert.Equal(Label(Sect + "label_mygroup_groupBuff"), Label(Sect + "obj_panel_refreshBuff/label_refreshBuff_currentBuff"));
    }
}
