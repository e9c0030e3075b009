using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part that Unity's scene file would do: builds the game's scene (objects, scripts,
/// prefabs) and the inspector wiring of each script's public fields.
/// </summary>
public static class GameScene
{
    // The 17 screens of GamePlay_Panel.panel_ui, in its order; each prefab's name + "(Clone)" is
    // the name GamePlay_Panel.uiPanelName and GameWWWManager look up.
    static readonly Type[] screens =
    {
        typeof(Panel_ui_2_Battle), typeof(Panel_ui_1_tiejiangpu), typeof(Panel_ui_3_package), typeof(Panel_ui_4_gear),
        typeof(Panel_ui_5_skill), typeof(Panel_ui_6_fuBen), typeof(Panel_ui_7_auction), typeof(Panel_ui_8_shop),
        typeof(Panel_ui_9_leaderboard), typeof(Panel_ui_10_reward), typeof(Panel_ui_11_PVP), typeof(Panel_ui_12_chouJiang),
        typeof(Panel_ui_13_kuangDig), typeof(Panel_ui_14_kuangBattle), typeof(Panel_ui_15_mail), typeof(Panel_ui_16_zongmen),
        typeof(Panel_ui_1_mainMenu),
    };

    // Prefab fields and the prefab each one holds.
    static readonly Dictionary<string, string> prefabFields = new Dictionary<string, string>
    {
        { "popInfoPrefab", "Panel_ui_popInfo" }, { "popInfoPrefabInTime", "Panel_ui_popInfoInTime" },
        { "popInfoNumPrefab", "Panel_ui_popInfoNum" }, { "scrollNewsPrefab", "Panel_ui_popScrollNews" },
        { "fubenBattlePrefab", "Panel_ui_6_fuBen_Battle" }, { "ChooseMap_Panel", "Panel_ui_2_Battle_chooseMap" },
        { "ChooseMapMonster_Panel", "Panel_ui_2_Battle_chooseMapMonster" }, { "scroll_prefab_zhuangbei", "Panel_ui_3_zhuangbeiElement" },
    };

    // A list's rows sit in its "Scroll View" (its UIPanel is read by the rows and by the screen's
    // scrollViewUI); the bag's rows find it three parents up, one level deeper. The log-out
    // confirm holds its yes/no buttons.
    static readonly Dictionary<string, string> placedFields = new Dictionary<string, string>
    {
        { "Panel_ui_3_package.scroll_prefab_parent", "Scroll View/scroll_prefab_parent" },
        { "scroll_prefab_parent", "Scroll View" }, { "scrollViewUI", "Scroll View" },
        { "Panel_ui_1_mainMenu.btn_logout_yes", "obj_logout/btn_logout_yes" }, { "Panel_ui_1_mainMenu.btn_logout_no", "obj_logout/btn_logout_no" },
    };

    // Array lengths the code implies (the methods or data that index them).
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        { "btn_server", 10 }, { "label_server", 10 }, { "btn_group", 3 },
        { "btn_kuang", 6 }, { "label_kuang_playerName", 6 }, { "btn_item", 2 }, { "obj_enemy_texture", 10 },
        { "label_chosenSkill", 4 }, { "btn_removeSkill", 4 }, { "label_vip_des", 10 }, { "label_vip_question_des", 10 },
        { "obj_zhuangbeiDetail_kong", 3 }, { "texture_zhuangbeiDetail_kong", 3 }, { "label_zhuangbeiDetail_kong", 3 },
        { "btn_zhuangbeiDetail_xiangqian", 3 },
    };
    const int defaultArrayLength = 6;   // gear slots
    const int skillLines = 13;          // ss1..ss13

    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static GameObject prefabRoot;

    /// <summary>Registers the scene under "Game" and "GameRestart" (GameDataManager.ReStart).</summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Game", Build);
        EngineHost.RegisterScene("GameRestart", Build);
    }

    public static void Build()
    {
        prefabs.Clear();
        prefabRoot = new GameObject("Prefabs");
        prefabRoot.SetActive(false);
        Prefab("Panel_ui_3_zhuangbeiElement", typeof(Panel_ui_3_zhuangbeiElement));
        foreach (string name in new[] { "Panel_ui_6_fuBen_Battle", "Panel_ui_2_Battle_chooseMap", "Panel_ui_2_Battle_chooseMapMonster",
            "Panel_ui_popInfo", "Panel_ui_popInfoInTime", "Panel_ui_popScrollNews" })
            Prefab(name, GameType(name));
        Prefab("Panel_ui_popInfoNum", typeof(Panel_ui_popInfo)).AddComponent<TweenPosition>();
        foreach (Type t in screens) Prefab(t.Name, t);
        prefabs["Panel_ui_1_mainMenu"].GetComponent<Panel_ui_1_mainMenu>().obj_logout.SetActive(false);

        GameObject managers = new GameObject("GameAntiCheatManager");
        Wire(managers.AddComponent<GameAntiCheatManager>());

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.SetActive(false);
        GameObject music = Child(uiRoot, "GameMusicManager");
        music.AddComponent<AudioSource>();
        GameMusicManager musicManager = music.AddComponent<GameMusicManager>();
        musicManager.audios_music = Enumerable.Range(0, 10).Select(i => new AudioClip("music_" + i)).ToArray();
        GameObject play = Child(uiRoot, "GamePlay_Panel");
        play.SetActive(false);
        GamePlay_Panel playPanel = play.AddComponent<GamePlay_Panel>();
        playPanel.panel_ui = screens.Select(t => prefabs[t.Name]).ToArray();
        Wire(playPanel);
        GameMenuManager menu = Child(uiRoot, "GameMenu_Panel").AddComponent<GameMenuManager>();
        menu.gameMusicManager = musicManager;
        Wire(menu);
        menu.obj_popWarning.SetActive(false);
        menu.Obj_serverInfo.SetActive(false);
        GameObject popUI = Child(uiRoot, "PopUI");
        GameObject serverPopup = Child(popUI, "Panel_ui_serverPopup");
        Wire(serverPopup.AddComponent<Panel_ui_serverErrorPopup>());
        serverPopup.SetActive(false);
        GameObject serverBlock = Child(popUI, "Panel_ui_serverBlock");
        serverBlock.AddComponent<Panel_ui_serverBlock>();
        serverBlock.SetActive(false);
        GameObject news = Child(uiRoot, "Buluo_News_Label");
        news.AddComponent<UILabel>();
        news.AddComponent<Buluo_News_Label>();
        GameObject rewardNews = Child(uiRoot, "Buluo_RewardNews_Label");
        rewardNews.AddComponent<UILabel>();
        rewardNews.AddComponent<Buluo_RewardNews_Label>();

        GameDataManager data = new GameObject("GameDataManager").AddComponent<GameDataManager>();
        data.mMainUI = playPanel;
        new GameObject("GameWWWManager").AddComponent<GameWWWManager>();
        uiRoot.SetActive(true);
    }

    static GameObject Prefab(string name, Type type)
    {
        GameObject go = Child(prefabRoot, name);
        prefabs[name] = go;
        Component c = go.AddComponent(type);
        if (type.GetField("scroll_prefab") != null)
        {
            Child(go, "Scroll View").AddComponent<UIPanel>();
            Child(go, "Scroll View/FirstElementPosition");
            Child(go, "Scroll View/ScrollViewCollider_sprite").AddComponent<BoxCollider>().size = new Vector3(100, 300, 1);
        }
        if (type == typeof(Panel_ui_5_skill) || type == typeof(Panel_ui_7_auction))
            Child(go, "Info_1_Sprite/Close_Button").AddComponent<UIButton>();
        Wire(c);
        return go;
    }

    /// <summary>Makes (or finds) the child at a path of names under parent.</summary>
    public static GameObject Child(GameObject parent, string path)
    {
        GameObject go = parent;
        foreach (string name in path.Split('/'))
        {
            Transform found = go.transform.Find(name);
            if (found == null)
            {
                GameObject child = new GameObject(name);
                child.transform.parent = go.transform;
                go = child;
            }
            else go = found.gameObject;
        }
        return go;
    }

    /// <summary>
    /// The inspector's part: each null public field of a Component or GameObject type gets a child
    /// named after the field carrying that component (a prefab field gets its prefab); arrays get
    /// the length the code implies; each UIInput's onChange calls the OnInputVauleChanged_* handler
    /// beside it.
    /// </summary>
    public static void Wire(Component script)
    {
        Type type = script.GetType();
        MethodInfo[] inputHandlers = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(m => m.Name.StartsWith("OnInputVauleChanged")).ToArray();
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Assembly != type.Assembly || f.GetValue(script) != null) continue;
            Type ft = f.FieldType;
            if (ft.IsArray && IsWired(ft.GetElementType()))
            {
                int n = arrayLengths.TryGetValue(f.Name, out int len) ? len : f.Name.Contains("skill") ? skillLines : defaultArrayLength;
                Array arr = Array.CreateInstance(ft.GetElementType(), n);
                for (int i = 0; i < n; i++) arr.SetValue(Make(script, f.Name + "_" + (i + 1), ft.GetElementType()), i);
                f.SetValue(script, arr);
            }
            else if (IsWired(ft))
            {
                object value;
                if (prefabFields.TryGetValue(f.Name, out string prefab)) value = prefabs[prefab];
                else if (f.Name == "scroll_prefab") value = prefabs.GetValueOrDefault(type.Name + "Element") ?? prefabs.GetValueOrDefault(type.Name + "_InfoElement") ?? RowPrefab(type);
                else value = Make(script, f.Name, ft);
                f.SetValue(script, value);
                if (value is UIInput input && inputHandlers.Length > 0)
                {
                    MethodInfo handler = inputHandlers.Length == 1 ? inputHandlers[0]
                        : inputHandlers.FirstOrDefault(m => f.Name.Contains(m.Name.Substring("OnInputVauleChanged_".Length)));
                    if (handler != null) input.onChange.Add(new EventDelegate((MonoBehaviour)script, handler.Name));
                }
            }
        }
    }

    static Type GameType(string name) => typeof(GameDataManager).Assembly.GetType(name);

    static bool IsWired(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

    static object Make(Component script, string name, Type type)
    {
        GameObject go = Child(script.gameObject, placedFields.GetValueOrDefault(script.GetType().Name + "." + name) ?? placedFields.GetValueOrDefault(name, name));
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    // The row prefab of a list screen: the Element script named after it.
    static GameObject RowPrefab(Type screen)
    {
        Type row = GameType(screen.Name + "Element") ?? GameType(screen.Name + "_InfoElement");
        return row == null ? null : Prefab(row.Name, row);
    }

    /// <summary>The active object at a path from a scene root, e.g. "UI Root/GameMenu_Panel/btn_Login".</summary>
    public static GameObject At(string path)
    {
        string[] parts = path.Split('/', 2);
        foreach (GameObject root in EngineHost.Roots)
        {
            if (root.name != parts[0]) continue;
            Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
        }
        throw new ArgumentException("no active object at " + path);
    }

    /// <summary>An NGUI click on the UIButton at path, within a frame as in Unity (its destroys end that frame).</summary>
    public static void Click(string path) => Click(At(path).GetComponent<UIButton>());

    public static void Click(UIButton button) => InFrame(button.OnClick);

    public static bool IsInput(string path)
    {
        try { return At(path).GetComponent<UIInput>() != null; } catch (ArgumentException) { return false; }
    }

    /// <summary>Sets the value of the UIInput at path, which runs its onChange.</summary>
    public static void Type(string path, string text)
    {
        UIInput input = At(path).GetComponent<UIInput>();
        InFrame(() => input.value = text);
    }

    static void InFrame(Action action)
    {
        EngineHost.Post(action);
        EngineHost.RunFrame();
    }

    /// <summary>Every active UILabel under path as "path = text", and the active buttons.</summary>
    public static List<string> Show(string path)
    {
        List<string> lines = new List<string>();
        IEnumerable<GameObject> tops = path == "" ? EngineHost.Roots.Where(r => r.activeInHierarchy) : new[] { At(path) };
        foreach (GameObject top in tops) Collect(top.transform, PathOf(top.transform), lines);
        return lines;
    }

    static void Collect(Transform t, string path, List<string> lines)
    {
        if (!t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) lines.Add(path + " = " + label.text);
        if (t.GetComponent<UIButton>() != null) lines.Add("[button] " + path);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), path + "/" + t.GetChild(i).name, lines);
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
