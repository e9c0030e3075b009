/*
 * Checks the role stats screen opened from the battle screen: what it shows, how it refreshes from
 * the server's reply, log-out with confirm and cancel, closing back to battle, and swapping with
 * another tab. OpenStats registers, opens the stats tab and waits for the battle panel to hide,
 * then returns the account for later checks.
 */
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class MainMenuTests
{
    /// <summary>
    /// Battle has no trailing slash because it is checked as a whole; the close test appends
    /// "/label_level" itself.
    /// </summary>
    const string Stats = "UI Root/Panel_ui_1_mainMenu(Clone)/";
    const string Battle = "UI Root/Panel_ui_2_Battle(Clone)";
    const string Menu = "UI Root/GameMenu_Panel/";

    static string OpenStats()
    {
        string account = Register();
        GameScene.Click("UI Root/GamePlay_Panel/btn_13_mainMenu");
        // Waiting for battle to go inactive ensures the stats screen has replaced it before
        // callers click inside it.
        Until(() => !Active(Battle));
        return account;
    }

    [Fact]
    public void RoleStatsShowTheServersRoleAndRefreshWithItsReply()
    {
        string account = Register();
        // The role as the client last heard of it; the screen asks the server again on opening.
        GameDataManager.gameData_getrolestatus.lv = 0;
        GameDataManager.gameData_getrolestatus.wulis = "0";
        GameScene.Click("UI Root/GamePlay_Panel/btn_13_mainMenu");
        // The stale "0" shows at once and turns into "10" only when the server's reply arrives, so
        // the screen draws the cached role first and then refreshes; the level likewise comes back
        // as "1" despite lv being set to 0.
        Assert.Equal("0", Label(Stats + "label_wuli"));
        Until(() => Label(Stats + "label_wuli") == "10");
        Assert.False(Active(Battle));
        Assert.False(Active("UI Root/GamePlay_Panel/gameInfoPanel"));
        Assert.Equal(account, Label(Stats + "label_name"));
        Assert.Equal("1", Label(Stats + "label_level"));
        Assert.Equal("300", Label(Stats + "label_qixue"));
        Assert.Equal("20", Label(Stats + "label_fangyu"));
        Assert.Equal(GameDataManager.gameData_getrolestatus.zhanli.ToString(), Label(Stats + "label_zhanli"));
        Assert.False(Active(Stats + "obj_logout"));
    }

    [Fact]
    public void LogOutReturnsToAnEmptyLoginThatNoLongerLogsInByItself()
    {
        OpenStats();
        GameScene.Click(Stats + "btn_logout");
        // Confirming log-out clears both fields and the stored user id, so the restart below shows
        // an empty form instead of logging in by itself.
        GameScene.Click(Stats + "obj_logout/btn_logout_yes");
        Until(() => Active(Menu + "Obj_userInfo"));
        Assert.False(Active("UI Root/GamePlay_Panel"));
        Assert.Equal("", GameScene.At(Menu + "Obj_userInfo/account_Input").GetComponent<UIInput>().value);
        Assert.Equal("", GameScene.At(Menu + "Obj_userInfo/password_Input").GetComponent<UIInput>().value);

        Restart();
        Assert.Equal("", GameDataManager.GetUserId());
        Assert.Equal("", GameScene.At(Menu + "Obj_userInfo/account_Input").GetComponent<UIInput>().value);
        Assert.Equal("", GameScene.At(Menu + "Obj_userInfo/password_Input").GetComponent<UIInput>().value);
    }

    [Fact]
    public void CancelLogOutKeepsTheRoleAndTheScreen()
    {
        string account = OpenStats();
        GameScene.Click(Stats + "btn_logout");
        Assert.True(Active(Stats + "obj_logout"));
        GameScene.Click(Stats + "obj_logout/btn_logout_no");
        Assert.False(Active(Stats + "obj_logout"));
        Assert.True(Active(Stats + "btn_close"));
        // Cancelling keeps the stats screen open and the logged-in account unchanged.
        Assert.Equal(account, GameDataManager.GetUserAccount());
    }

    [Fact]
    public void CloseGoesBackToTheBattleScreen()
    {
        string account = OpenStats();
        GameScene.Click(Stats + "btn_close");
        Until(() => Active(Battle) && !Active(Stats));
        Assert.True(Active("UI Root/GamePlay_Panel/gameInfoPanel"));
        // The battle level label refreshes to end with the account name, so this waits instead of
        // asserting at once.
        Until(() => Label(Battle + "/label_level").EndsWith(account));
    }

    [Fact]
    public void AnotherTabReplacesTheStatsAndTheStatsReplaceIt()
    {
        OpenStats();
        GameScene.Click("UI Root/GamePlay_Panel/btn_3_package");
        Until(() => Active("UI Root/Panel_ui_3_package(Clone)") && !Active(Stats));
        GameScene.Click("UI Root/GamePlay_Panel/btn_13_mainMenu");
        Until(() => !Active("UI Root/Panel_ui_3_package(Clone)") && Active(Stats));
    }
}
