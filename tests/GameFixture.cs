using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the stand-in game server and the scene (through the player's own builder) once for all
/// tests; the tests run one at a time, as the engine is static.
/// </summary>
public sealed class GameFixture : IDisposable
{
    readonly Process server;
    public static int accounts;

    public GameFixture()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
        ManualResetEventSlim listening = new ManualResetEventSlim();
        StringBuilder errors = new StringBuilder();
        server = Process.Start(new ProcessStartInfo("node", Path.Combine(root, "stubs/game-server/server.js")) { RedirectStandardOutput = true, RedirectStandardError = true });
        server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("stand-in game server on")) listening.Set(); };
        server.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        for (int i = 0; !listening.Wait(100); i++)
        {
            if (server.HasExited)
            {
                server.WaitForExit();
                throw new InvalidOperationException("The stand-in game server exited before it listened (is port 3001 taken?):\n" + errors);
            }
            if (i == 100) throw new TimeoutException("The stand-in game server did not listen within 10 s.");
        }
        PlayerPrefs.Folder = Directory.CreateTempSubdirectory("game-prefs").FullName;
        GameWWWManager.serverHost = "localhost";
        GameScene.Register();
        Restart();
    }

    /// <summary>Builds the game anew, as a start of the player does.</summary>
    public static void Restart()
    {
        EngineHost.LoadScene("Game");
        Until(() => GameDataManager.gameData_serverName != null && GameDataManager.gameData_serverName.Count > 0);
    }

    public static void Until(Func<bool> condition, double seconds = 10)
    {
        Assert.True(EngineHost.RunUntil(condition, seconds), "timed out");
    }

    public static bool Active(string path)
    {
        try { return GameScene.At(path) != null; } catch (ArgumentException) { return false; }
    }

    public static string Label(string path) => GameScene.At(path).GetComponent<UILabel>().text;

    /// <summary>The rows of a list: the clones in it (a Scroll View also holds layout markers).</summary>
    public static Transform[] Rows(string list)
        => GameScene.At(list).transform.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray();

    public static string Text(Transform row, string label) => row.Find(label).GetComponent<UILabel>().text;

    public static void ClickIn(Transform row, string button) => GameScene.Click(row.Find(button).GetComponent<UIButton>());

    /// <summary>Whether a pop-up shows text.</summary>
    public static bool PopUp(string text) => GameScene.Show("UI Root/PopUI").Any(l => l.Contains(text));

    /// <summary>Registers a new account through the login screen and enters the game.</summary>
    public static string Register()
    {
        if (!Active("UI Root/GameMenu_Panel/Obj_userInfo")) Restart();
        string account = "t" + Environment.ProcessId + "_" + (++accounts);
        GameScene.Type("UI Root/GameMenu_Panel/Obj_userInfo/account_Input", account);
        GameScene.Type("UI Root/GameMenu_Panel/Obj_userInfo/password_Input", "pw");
        GameScene.Click("UI Root/GameMenu_Panel/Obj_userInfo/btn_Register");
        GameScene.Click("UI Root/GameMenu_Panel/Obj_serverInfo/btn_server_1");
        Until(() => Active("UI Root/Panel_ui_2_Battle(Clone)") && GameDataManager.gameData_getrolestatus.name == account);
        return account;
    }

    public void Dispose()
    {
        if (!server.HasExited) server.Kill(true);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
