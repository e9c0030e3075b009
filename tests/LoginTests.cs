/*
 * Drives the login menu through the shared game fixture and checks what each click leads to: the
 * server list, registration, the remembered login, the warning and error pop-ups, the music and
 * sound switches, the playlist and the battle screen's role readout. Most tests start with
 * OpenServerList, which restarts the game and then submits the account form, so each one begins
 * from a fresh menu. The Game collection runs these classes one at a time, since they share one
 * scene and the GameDataManager statics.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class LoginTests
{
    const string Menu = "UI Root/GameMenu_Panel/";

    /// <summary>
    /// Restarts first so each call begins from the form the game restores at start-up, then types
    /// both fields and clicks the given button; tests pass btn_Login or btn_Register, and both lead
    /// on to Obj_serverInfo.
    /// </summary>
    static void OpenServerList(string account, string password, string button)
    {
        Restart();
        GameScene.Type(Menu + "Obj_userInfo/account_Input", account);
        GameScene.Type(Menu + "Obj_userInfo/password_Input", password);
        GameScene.Click(Menu + "Obj_userInfo/" + button);
    }

    [Fact]
    public void ServerListLoadsAndShowsOnTheServerScreen()
    {
        OpenServerList("list", "pw", "btn_Login");
        Assert.True(Active(Menu + "Obj_serverInfo"));
        Assert.Equal("西镇:一区", Label(Menu + "Obj_serverInfo/label_server_1"));
        Assert.Equal("东城:二区", Label(Menu + "Obj_serverInfo/label_server_2"));
        Assert.Equal("南山", Label(Menu + "Obj_serverInfo/label_server_3"));   // a name without ':'
        // Only as many server labels are shown as the list has entries, so with fewer than ten
        // servers label_server_10 stays hidden.
        Assert.False(Active(Menu + "Obj_serverInfo/label_server_10"));
    }

    [Fact]
    public void RegisterThenLogInAgainAndByItselfAfterARestart()
    {
        // Register ends with the menu hidden; the account it returns is then used to log in again
        // through the form and enter play on server 2.
        string account = Register();
        Assert.False(Active(Menu));

        OpenServerList(account, "pw", "btn_Login");
        GameScene.Click(Menu + "Obj_serverInfo/btn_server_2");
        Until(() => Active("UI Root/GamePlay_Panel"));

        // The restart refills the account field, yet the prefs file must hold neither the account
        // text nor the quoted password.
        Restart();
        Assert.Equal(account, GameScene.At(Menu + "Obj_userInfo/account_Input").GetComponent<UIInput>().value);
        string prefs = File.ReadAllText(Path.Combine(PlayerPrefs.Folder, "playerprefs.json"));
        Assert.DoesNotContain(account, prefs);
        Assert.DoesNotContain("\"pw\"", prefs);
        // Logging in with the restored form reaches the battle screen on server 1, and the role
        // the server sends back carries the account as its name.
        GameScene.Click(Menu + "Obj_userInfo/btn_Login");
        GameScene.Click(Menu + "Obj_serverInfo/btn_server_1");
        Until(() => Active("UI Root/Panel_ui_2_Battle(Clone)"));
        Assert.Equal(account, GameDataManager.gameData_getrolestatus.name);
    }

    [Fact]
    public void EmptyAccountWarnsAndWrongPasswordGetsTheServersPopup()
    {
        // Clearing the stored user id and both fields before the restart leaves an empty form, so
        // the register click meets the empty-account check.
        GameDataManager.SetUserId("");
        OpenServerList("a", "a", "btn_Register");
        GameScene.Click(Menu + "Obj_serverInfo/btn_serverUIClose");
        GameScene.Type(Menu + "Obj_userInfo/account_Input", "");
        GameScene.Type(Menu + "Obj_userInfo/password_Input", "");
        Restart();
        GameScene.Click(Menu + "Obj_userInfo/btn_Register");
        Assert.True(Active(Menu + "obj_popWarning"));
        Assert.False(Active(Menu + "Obj_serverInfo"));
        // The warning must hide by itself, within the bound of 3 passed to Until.
        Until(() => !Active(Menu + "obj_popWarning"), 3);

        // A wrong password passes the form; it is refused only once a server is picked, in the
        // servers pop-up, while the menu stays up.
        OpenServerList("zhangsan", "wrong", "btn_Login");
        GameScene.Click(Menu + "Obj_serverInfo/btn_server_1");
        Until(() => Active("UI Root/PopUI/Panel_ui_serverPopup"));
        Assert.Equal("密码错误", Label("UI Root/PopUI/Panel_ui_serverPopup/label_info"));
        Assert.True(Active(Menu));
    }

    [Fact]
    public void CloseServerScreenAndSwitchMusicAndSound()
    {
        OpenServerList("switch", "pw", "btn_Register");
        AudioSource music = GameScene.At("UI Root/GameMusicManager").GetComponent<AudioSource>();
        // Each switch flips a 0/1 status, so 1 − status is the expected value: from music status 0
        // the click sets 1, mutes the source and shows music_off.
        int musicStatus = GameDataManager.GetMusicStatus();
        GameScene.Click(Menu + "Obj_serverInfo/btn_musicSwitch");
        Assert.Equal(1 - musicStatus, GameDataManager.GetMusicStatus());
        Assert.Equal(musicStatus == 0, music.mute);
        Assert.EndsWith(musicStatus == 0 ? "music_off" : "music_on", GameScene.At(Menu + "Obj_serverInfo/texture_musicIcon").GetComponent<UITexture>().mainTexture.name);

        int soundStatus = GameDataManager.GetSoundStatus();
        GameScene.Click(Menu + "Obj_serverInfo/btn_soundSwitch");
        Assert.Equal(1 - soundStatus, GameDataManager.GetSoundStatus());
        GameScene.Click(Menu + "Obj_serverInfo/btn_serverUIClose");
        Assert.False(Active(Menu + "Obj_serverInfo"));
        Assert.True(Active(Menu + "Obj_userInfo"));

        // The sound status outlives the restart inside OpenServerList; the last two clicks flip
        // both switches back so later tests start from the same settings.
        OpenServerList("switch", "pw", "btn_Register");   // the game starts again
        Assert.Equal(1 - soundStatus, GameDataManager.GetSoundStatus());
        GameScene.Click(Menu + "Obj_serverInfo/btn_soundSwitch");
        GameScene.Click(Menu + "Obj_serverInfo/btn_musicSwitch");
    }

    [Fact]
    public void AClickPlaysItsSoundOnlyWhileSoundIsOn()
    {
        OpenServerList("sound", "pw", "btn_Register");
        GameMusicManager manager = GameScene.At("UI Root/GameMusicManager").GetComponent<GameMusicManager>();
        AudioSource source = manager.GetComponent<AudioSource>();
        AudioClip silence = new AudioClip("silence");
        manager.enabled = false;   // the playlist would move on by itself
        // A clip the game never plays marks the source, so a changed clip after a click shows that
        // the click played something.
        source.clip = silence;
        GameScene.Click(Menu + "Obj_serverInfo/btn_soundSwitch");   // sound on: the button sound (0), then sound off
        Assert.Same(manager.audios_music[0], source.clip);
        source.clip = silence;
        GameScene.Click(Menu + "Obj_serverInfo/btn_soundSwitch");   // sound off: no sound, then sound on
        Assert.Same(silence, source.clip);
        manager.enabled = true;
    }

    [Fact]
    public void MusicPlaylistMovesOnAfterEachClip()
    {
        // From a fresh start the playlist reaches music_9 and then wraps round to music_0, which
        // must be playing within a bound of 10.
        Restart();
        AudioSource music = GameScene.At("UI Root/GameMusicManager").GetComponent<AudioSource>();
        Until(() => music.clip != null && music.clip.name == "music_9");
        Until(() => music.clip.name == "music_0" && music.isPlaying, 10);
    }

    [Fact]
    public void BattleScreenShowsTheServersRole()
    {
        string account = Register();
        string battle = "UI Root/Panel_ui_2_Battle(Clone)/";
        // A filled map name marks the role data as arrived; before that the other labels may still
        // be empty.
        Until(() => Label(battle + "mapName") != "");
        Assert.Equal(account, Label(battle + "me_nameLabel"));
        Assert.Contains("等级1", Label(battle + "label_level"));
        Assert.Equal(GameDataManager.gameData_getrolestatus.coin.ToString(), Label(battle + "label_coinNum"));
        Assert.Equal("100", Label(battle + "label_diamondNum"));
        Assert.StartsWith("体力：", Label(battle + "label_tili"));
        Until(() => GameDataManager.gameData_getpercent > 0, 15);
        // The bar's x scale is the percent over 100, so 45 gives 0.45; the wait above covers a
        // percent that arrives after the rest.
        Until(() => GameScene.At(battle + "Obj_expBar").transform.localScale.x == GameDataManager.gameData_getpercent / 100f);
    }
}
