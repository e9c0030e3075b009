/*
 * Builds the game's scene in code for EngineHost and then drives it by path. Build makes every
 * prefab template under a hidden "Prefabs" root before the UI Root and its screens, because Wire
 * fills prefab fields by looking templates up in the shared prefabs dictionary. Wire, Place and
 * Make fill each script's null public fields by reflection, creating a child at a path derived
 * from the field name and the tables above. At, Click, Type and Show find objects by slash paths,
 * run clicks and typing as one posted frame, and list labels and buttons with paths that At can
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
    // scrollViewUI); the bag's rows find it three parents up, one level deeper. The login form
    // holds its inputs and buttons; two screens read their close button from Info_1_Sprite.
    static readonly Dictionary<string, string> placedFields = new Dictionary<string, string>
    {
        { "Panel_ui_3_package.scroll_prefab_parent", "Scroll View/scroll_prefab_parent" },
        { "scroll_prefab_parent", "Scroll View" }, { "scrollViewUI", "Scroll View" },
        { "GameMenuManager.account_Input", "Obj_userInfo/account_Input" }, { "GameMenuManager.password_Input", "Obj_userInfo/password_Input" },
        { "GameMenuManager.btn_Register", "Obj_userInfo/btn_Register" }, { "GameMenuManager.btn_Login", "Obj_userInfo/btn_Login" },
        { "Panel_ui_5_skill.btn_close", "Info_1_Sprite/Close_Button" }, { "Panel_ui_7_auction.btn_close", "Info_1_Sprite/Close_Button" },
    };

    // Dialogs, as a prefab keeps them: hidden until the code opens one, holding the fields that its
    // code fills or wires for it (the button that opens it stays outside).
    static readonly Dictionary<string, string> dialogs = new Dictionary<string, string>
    {
        { "GameMenuManager.Obj_serverInfo", "btn_server label_server btn_musicSwitch btn_soundSwitch texture_musicIcon texture_soundIcon btn_serverUIClose" },
        { "Panel_ui_1_mainMenu.obj_logout", "btn_logout_yes btn_logout_no" },
        { "Panel_ui_2_Battle.obj_setting", "btn_setting_close_1 btn_setting_close_2 btn_setting_1_autoBattle obj_setting_1_autoBattle_check btn_setting_2_playMusic " +
            "obj_setting_2_playMusic_check btn_setting_3_playSound obj_setting_3_playSound_check btn_setting_4_yijianfenjie obj_setting_4_yijianfenjie_check" },
        { "Panel_ui_2_Battle.obj_pvp_enter", "btn_pvp_enter btn_pvp_close" },
        { "Panel_ui_13_kuangDig.panel_kuangDig", "btn_kuangDig_close btn_kuangDig_no btn_kuangDig_yes label_kuangDig_chanchu label_kuangDig_num texture_kuangDig_icon" },
        { "Panel_ui_13_kuangDig.panel_kuangBattle", "btn_kuangBattle_close btn_kuangBattle_no btn_kuangBattle_yes label_kuangBattle_chanchu label_kuangBattle_num " +
            "label_kuangBattle_name texture_kuangBattle_icon" },
        { "Panel_ui_15_mail.obj_createTeam", "btn_createTeam_close btn_createTeam_yes btn_createTeam_no nameInput label_nameInput" },
        { "Panel_ui_1_tiejiangpu.packageElementDetailUI", "btn_close_packageElementDetail btn_yes_packageElementDetail btn_no_packageElementDetail " +
            "texture_packageElementDetailUI_icon label_packageElementDetailUI_iconName label_packageElementDetailUI_name label_packageElementDetailUI_rate " +
            "label_packageElementDetailUI_needLevel label_packageElementDetailUI_price label_packageElementDetailUI_skill" },
        { "Panel_ui_1_tiejiangpu.panel_chongzhi", "btn_chongzhi_1 btn_chongzhi_2 btn_chongzhi_3 btn_chongzhi_4 btn_chongzhi_close" },
        { "Panel_ui_8_shop.packageElementDetailUI", "btn_close_packageElementDetail btn_yes_packageElementDetail btn_no_packageElementDetail " +
            "btn_packageElementDetailUI_add btn_packageElementDetailUI_minus label_packageElementDetailUI_itemName label_packageElementDetailUI_itemDes " +
            "label_packageElementDetailUI_itemTotalPrice label_packageElementDetailUI_itemNumber texture_packageElementDetailUI_itemIcon " +
            "label_packageElementDetailUI_itemIconName numberInput" },
        { "Panel_ui_8_shop.panel_chongzhi", "btn_chongzhi_1 btn_chongzhi_2 btn_chongzhi_3 btn_chongzhi_4 btn_chongzhi_close" },
        { "Panel_ui_7_auction.packageElementDetailUI", "btn_close_packageElementDetail btn_yes_packageElementDetail btn_no_packageElementDetail " +
            "label_packageElementDetail_name label_packageElementDetail_number label_packageElementDetail_totalPrice label_packageElementDetail_des " +
            "label_packageElementDetail_iconName texture_packageElementDetail_icon" },
        { "Panel_ui_7_auction.panel_chongzhi", "btn_chongzhi_1 btn_chongzhi_2 btn_chongzhi_3 btn_chongzhi_4 btn_chongzhi_close" },
        { "Panel_ui_3_package.packageElementDetailUI_daoju", "texture_daojuDetail_icon label_daojuDetail_iconName label_daojuDetail_name label_daojuDetail_des " +
            "label_daojuDetail_number label_daojuDetail_useNumber label_daojuDetail_price numberInput priceInput btn_close_daojuDetail btn_daojuDetail_add " +
            "btn_daojuDetail_minus btn_daojuDetail_use btn_daojuDetail_shangjia" },
        { "Panel_ui_3_package.packageElementDetailUI_zhuangbei", "texture_zhuangbeiDetail_icon label_zhuangbeiDetail_iconName label_zhuangbeiDetail_name " +
            "label_zhuangbeiDetail_type label_zhuangbeiDetail_level label_zhuangbeiDetail_needLevel label_zhuangbeiDetail_chuandai label_zhuangbeiDetail_lock " +
            "label_zhuangbeiDetail_lockBtn label_zhuangbeiDetail_skill obj_zhuangbeiDetail_kong texture_zhuangbeiDetail_kong label_zhuangbeiDetail_kong " +
            "btn_zhuangbeiDetail_xiangqian btn_close_zhuangbeiDetail btn_zhuangbeiDetail_chuan btn_zhuangbeiDetail_duanzao btn_zhuangbeiDetail_chongzhu " +
            "btn_zhuangbeiDetail_coinfumo btn_zhuangbeiDetail_diamondfumo btn_zhuangbeiDetail_qianghua btn_zhuangbeiDetail_fenjie btn_zhuangbeiDetail_lock" },
        { "Panel_ui_4_gear.packageElementDetailUI", "btn_chosenGear_detail_xiezai btn_chosenGear_detail_close texture_chosenGear_detail_icon " +
            "label_chosenGear_detail_iconName label_chosenGear_detail_name label_chosenGear_detail_type label_chosenGear_detail_needLevel " +
            "label_chosenGear_detail_skill obj_chosenGear_detail_sprite_kong1 obj_chosenGear_detail_sprite_kong2 obj_chosenGear_detail_sprite_kong3 " +
            "obj_chosenGear_detail_empty_kong1 obj_chosenGear_detail_empty_kong2 obj_chosenGear_detail_empty_kong3 texture_chosenGear_detail_kong1 " +
            "texture_chosenGear_detail_kong2 texture_chosenGear_detail_kong3 label_chosenGear_detail_level label_chosenGear_detail_rate" },
        { "Panel_ui_4_gear.packageElementDetailActionUI", "label_chosenGear_detailAction_info_next_1 label_chosenGear_detailAction_info_next_2 " +
            "label_chosenGear_detailAction_info_next_3 btn_chosenGear_detailAction_add btn_chosenGear_detailAction_minus btn_chosenGear_detailAction_yes " +
            "btn_chosenGear_detailAction_no" },
        { "Panel_ui_4_gear.obj_vip", "btn_vip_close obj_vipBar label_vip_title label_vipLevel_1 label_vipLevel_2 label_vip_info label_vip_des" },
        { "Panel_ui_4_gear.obj_vip_question", "btn_vip_question_close btn_vip_question_next btn_vip_question_previous label_vip_question_des label_vip_question_info" },
        { "Panel_ui_4_gear.panel_chongzhi", "btn_chongzhi_1 btn_chongzhi_2 btn_chongzhi_3 btn_chongzhi_4 btn_chongzhi_5 btn_chongzhi_6 btn_chongzhi_close" },
        { "Panel_ui_4_gear.panel_yijianfenjie", "btn_yijianfenjie_close btn_yijianfenjie_ok btn_yijianfenjie_yes btn_yijianfenjie_no" },
        { "Panel_ui_5_skill.obj_chosenSkill_detail_warning", "" },
        { "Panel_ui_9_leaderboard.obj_playerDetail", "btn_playerDetail_close btn_playerDetail_weapon texture_playerDetail_weaponIcon obj_playerDetail_noneTexture " +
            "label_playerDetail_gearName label_playerDetail_gearSkill_1 label_playerDetail_gearSkill_2 label_playerDetail_name label_playerDetail_level " +
            "label_playerDetail_zhanli label_playerDetail_wuli label_playerDetail_minjie label_playerDetail_dingli label_playerDetail_tizhi " +
            "label_playerDetail_gongji label_playerDetail_mingzhong label_playerDetail_qixue label_playerDetail_fangyu label_playerDetail_shanbi " +
            "label_playerDetail_baoji label_playerDetail_jianren label_playerDetail_fali obj_me obj_enemy obj_gearDetail" },
        { "Panel_ui_9_leaderboard.obj_gearDetail", "btn_gearDetail_close texture_gearDetail_weaponIcon label_gearDetail_iconName label_gearDetail_name " +
            "label_gearDetail_type label_gearDetail_needLevel label_gearDetail_skill obj_playerDetail_sprite_kong1 obj_playerDetail_sprite_kong2 " +
            "obj_playerDetail_sprite_kong3 obj_playerDetail_empty_kong1 obj_playerDetail_empty_kong2 obj_playerDetail_empty_kong3 texture_playerDetail_kong1 " +
            "texture_playerDetail_kong2 texture_playerDetail_kong3 label_gearDetail_level label_gearDetail_rate" },
        { "Panel_ui_12_chouJiang.obj_zhuangbei", "label_zhuangbei_icon label_zhuangbei_iconName label_zhuangbei_name label_zhuangbei_needLevel label_zhuangbei_skill label_story" },
        { "Panel_ui_16_zongmen.obj_panel_createGroup", "btn_createGroup_close btn_createGroup_yes btn_createGroup_no label_createGroup_currentYuanbao " +
            "label_createGroup_name input_createGroup_name label_createGroup_price input_createGroup_price label_createGroup_Totalprice" },
        { "Panel_ui_16_zongmen.obj_panel_quitGroup", "btn_quitGroup_close btn_quitGroup_yes btn_quitGroup_no" },
        { "Panel_ui_16_zongmen.obj_panel_refreshBuff", "btn_refreshBuff_yes btn_refreshBuff_no label_refreshBuff_currentBuff" },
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
    /// <summary>
    /// Wire uses this for an array field that arrayLengths does not list and whose name lacks
    /// "skill". For example, Panel_ui_3_package.btn_zhuangbei gets six children, btn_zhuangbei_1 to
    /// btn_zhuangbei_6.
    /// </summary>
    const int defaultArrayLength = 6;   // gear slots
    /// <summary>
    /// This length applies to array fields whose name contains "skill" (case-sensitive) and that
    /// arrayLengths does not list. For example, label_zhuangbeiDetail_skill gets 13 labels.
    /// arrayLengths is checked first, so its entries win.
    /// </summary>
    const int skillLines = 13;          // ss1..ss13

    /// <summary>
    /// Maps each template name to its object. Prefab fills it, and a later template of the same
    /// name replaces the entry. Build reads it for panel_ui, and Wire reads it for prefab and
    /// scroll_prefab fields. The indexer throws on a name that is not there, so templates must be
    /// made before the scripts that name them are wired.
    /// </summary>
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Parent of every template. It is made inactive right after creation, so no template is ever
    /// active in hierarchy.
    /// </summary>
    static GameObject prefabRoot;

    /// <summary>Registers the scene under "Game" and "GameRestart" (GameDataManager.ReStart).</summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Game", Build);
        EngineHost.RegisterScene("GameRestart", Build);
    }

    public static void Build()
    {
        // Drops the entries of an earlier build, so the lookups below only see templates made in
        // this call.
        prefabs.Clear();
        prefabRoot = new GameObject("Prefabs");
        prefabRoot.SetActive(false);
        // This is made ahead of the screens because Panel_ui_3_package's scroll_prefab_zhuangbei
        // reads it through prefabFields. The package's own row template is
        // Panel_ui_3_packageElement, reached through scroll_prefab instead.
        Prefab("Panel_ui_3_zhuangbeiElement", typeof(Panel_ui_3_zhuangbeiElement));
        // Each name here is also the name of its script class, which GameType finds in the game
        // assembly.
        foreach (string name in new[] { "Panel_ui_6_fuBen_Battle", "Panel_ui_2_Battle_chooseMap", "Panel_ui_2_Battle_chooseMapMonster",
            "Panel_ui_popInfo", "Panel_ui_popInfoInTime", "Panel_ui_popScrollNews" })
            Prefab(name, GameType(name));
        // popInfoNum has no class of its own. It reuses the Panel_ui_popInfo script and adds a
        // TweenPosition to the object Prefab returns.
        Prefab("Panel_ui_popInfoNum", typeof(Panel_ui_popInfo)).AddComponent<TweenPosition>();
        // Screens come last because wiring them reads the templates above. RowPrefab can add
        // further row templates while this loop runs.
        foreach (Type t in screens) Prefab(t.Name, t);

        GameObject managers = new GameObject("GameAntiCheatManager");
        Wire(managers.AddComponent<GameAntiCheatManager>());

        GameObject uiRoot = new GameObject("UI Root");
        // UI Root stays inactive until the end of Build, so every script beneath it is added and
        // wired before its objects become active in hierarchy.
        uiRoot.SetActive(false);
        GameObject music = Child(uiRoot, "GameMusicManager");
        music.AddComponent<AudioSource>();
        GameMusicManager musicManager = music.AddComponent<GameMusicManager>();
        // Ten clips at indexes 0 to 9, which GameSoundManager indexes directly by sound number.
        musicManager.audios_music = Enumerable.Range(0, 10).Select(i => new AudioClip("music_" + i)).ToArray();
        GameObject play = Child(uiRoot, "GamePlay_Panel");
        // The play panel stays inactive even after UI Root is switched on at the end.
        play.SetActive(false);
        GamePlay_Panel playPanel = play.AddComponent<GamePlay_Panel>();
        // Holds the templates themselves, in screens order, so panel_ui[i] is the i-th type listed
        // there. Because the field is no longer null, Wire then leaves it alone.
        playPanel.panel_ui = screens.Select(t => prefabs[t.Name]).ToArray();
        Wire(playPanel);
        GameMenuManager menu = Child(uiRoot, "GameMenu_Panel").AddComponent<GameMenuManager>();
        // Set before Wire, which only fills fields that are still null. The menu therefore keeps
        // the manager built above instead of getting a new child.
        menu.gameMusicManager = musicManager;
        Wire(menu);
        // obj_popWarning is one of the children Wire has just created, and it starts hidden.
        menu.obj_popWarning.SetActive(false);
        GameObject popUI = Child(uiRoot, "PopUI");
        GameObject serverPopup = Child(popUI, "Panel_ui_serverPopup");
        // Wired while still active, then hidden.
        Wire(serverPopup.AddComponent<Panel_ui_serverErrorPopup>());
        serverPopup.SetActive(false);
        GameObject serverBlock = Child(popUI, "Panel_ui_serverBlock");
        serverBlock.AddComponent<Panel_ui_serverBlock>();
        serverBlock.SetActive(false);
        GameObject news = Child(uiRoot, "Buluo_News_Label");
        // The UILabel goes on before the news script, so the object already carries a label when
        // the script is added.
        news.AddComponent<UILabel>();
        news.AddComponent<Buluo_News_Label>();
        GameObject rewardNews = Child(uiRoot, "Buluo_RewardNews_Label");
        rewardNews.AddComponent<UILabel>();
        rewardNews.AddComponent<Buluo_RewardNews_Label>();

        GameDataManager data = new GameObject("GameDataManager").AddComponent<GameDataManager>();
        data.mMainUI = playPanel;
        new GameObject("GameWWWManager").AddComponent<GameWWWManager>();
        // Activating last turns on the whole UI tree at once, after all fields and dialogs are
        // set.
        uiRoot.SetActive(true);
    }

    /// <summary>
    /// Makes one template under prefabRoot, records it by name, adds the script and returns the
    /// object. A list screen is recognised by a public field named scroll_prefab. It first gets a
    /// "Scroll View" holding a UIPanel, a FirstElementPosition marker and a 100×300 collider. When
    /// Wire later places scroll_prefab_parent or scrollViewUI inside "Scroll View", Make finds
    /// these objects and reuses the UIPanel rather than adding a second one.
    /// </summary>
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
        // Collected once per script; each UIInput field is later matched to one of these handlers
        // by name.
        MethodInfo[] inputHandlers = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(m => m.Name.StartsWith("OnInputVauleChanged")).ToArray();
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skips fields inherited from types in other assemblies, such as engine base classes.
            // It also skips any field already set, whether by the script's own initializer or by
            // Build before this call.
            if (f.DeclaringType.Assembly != type.Assembly || f.GetValue(script) != null) continue;
            Type ft = f.FieldType;
            if (ft.IsArray && IsWired(ft.GetElementType()))
            {
                // The length comes from arrayLengths first, then 13 for names containing "skill",
                // else 6. Elements are named after the field's placed path plus "_1" to "_n". For
                // example, Panel_ui_3_package.label_zhuangbeiDetail_skill yields
                // packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_1 through _13.
                int n = arrayLengths.TryGetValue(f.Name, out int len) ? len : f.Name.Contains("skill") ? skillLines : defaultArrayLength;
                Array arr = Array.CreateInstance(ft.GetElementType(), n);
                for (int i = 0; i < n; i++) arr.SetValue(Make(script, Place(type, f.Name) + "_" + (i + 1), ft.GetElementType()), i);
                f.SetValue(script, arr);
            }
            else if (IsWired(ft))
            {
                object value;
                // A prefab field takes its template from prefabs and gets no child object of its
                // own.
                if (prefabFields.TryGetValue(f.Name, out string prefab)) value = prefabs[prefab];
                else if (f.Name == "scroll_prefab") value = prefabs.GetValueOrDefault(type.Name + "Element") ?? prefabs.GetValueOrDefault(type.Name + "_InfoElement") ?? RowPrefab(type);
                else value = Make(script, Place(type, f.Name), ft);
                f.SetValue(script, value);
                if (value is UIInput input && inputHandlers.Length > 0)
                {
                    // With one handler, every input gets it. With several, an input gets the
                    // handler whose suffix after "OnInputVauleChanged_" occurs in its field name.
                    // For example, Panel_ui_3_package's numberInput gets
                    // OnInputVauleChanged_number and priceInput gets OnInputVauleChanged_price. An
                    // input with no match stays unbound.
                    MethodInfo handler = inputHandlers.Length == 1 ? inputHandlers[0]
                        : inputHandlers.FirstOrDefault(m => f.Name.Contains(m.Name.Substring("OnInputVauleChanged_".Length)));
                    if (handler != null) input.onChange.Add(new EventDelegate((MonoBehaviour)script, handler.Name));
                }
            }
        }
        // Once all fields exist, each dialog listed for this type is hidden. Its field must hold a
        // GameObject, which Wire has just made unless it was already set.
        foreach (string dialog in dialogs.Keys.Where(d => d.StartsWith(type.Name + ".")))
            ((GameObject)type.GetField(dialog.Substring(type.Name.Length + 1)).GetValue(script)).SetActive(false);
    }

    // Where a field's object sits under its script's object: a placed path, inside its dialog, or a child.
    static string Place(Type type, string field)
    {
        // Finds the first dialog of this type whose field list names the field.
        string dialog = dialogs.Keys.FirstOrDefault(d => d.StartsWith(type.Name + ".") && dialogs[d].Split(' ').Contains(field));
        // Tries, in order: a path placed for this type, a path placed for every type, the dialog's
        // own place plus the field, and finally the bare name. The recursion handles nested
        // dialogs. For example, obj_gearDetail is listed inside Panel_ui_9_leaderboard's
        // obj_playerDetail, so btn_gearDetail_close lands at
        // obj_playerDetail/obj_gearDetail/btn_gearDetail_close.
        return placedFields.GetValueOrDefault(type.Name + "." + field) ?? placedFields.GetValueOrDefault(field)
            ?? (dialog == null ? field : Place(type, dialog.Substring(type.Name.Length + 1)) + "/" + field);
    }

    /// <summary>
    /// Looks up a type by plain name in the assembly holding GameDataManager, and gives null when
    /// no such type exists there.
    /// </summary>
    static Type GameType(string name) => typeof(GameDataManager).Assembly.GetType(name);

    /// <summary>
    /// Only fields of these types get objects made for them. Strings, numbers and other classes are
    /// left as they are.
    /// </summary>
    static bool IsWired(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

    /// <summary>
    /// Creates or reuses the child at path and returns what the field needs: the object, its
    /// Transform, or its component of the field's type. A component is added only if none exists,
    /// so two fields placed at one path share both the object and the component.
    /// </summary>
    static object Make(Component script, string path, Type type)
    {
        GameObject go = Child(script.gameObject, path);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    // The row prefab of a list screen: the Element script named after it.
    static GameObject RowPrefab(Type screen)
    {
        Type row = GameType(screen.Name + "Element") ?? GameType(screen.Name + "_InfoElement");
        // Prefab registers the new template, so a later screen asking for the same row finds it in
        // prefabs instead of building another.
        return row == null ? null : Prefab(row.Name, row);
    }

    /// <summary>
    /// The active object at a path from a scene root, e.g. "UI Root/GameMenu_Panel/btn_Login". A part
    /// may end in [k], the k-th child of that name (from 1); without it, the first.
    /// </summary>
    public static GameObject At(string path)
    {
        // RemoveEmptyEntries lets leading, trailing or doubled slashes pass.
        string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        // Roots are tried in order, and several may share the first name. The first root that
        // yields an active object wins.
        foreach (GameObject root in EngineHost.Roots)
        {
            if (root.name != parts[0]) continue;
            Transform found = root.transform;
            for (int i = 1; i < parts.Length && found != null; i++)
            {
                // A final "[digits]" suffix selects among same-named children, so "row[2]" means
                // the second child called row. The greedy group makes "a[1][2]" the name "a[1]"
                // with index 2.
                Match m = Regex.Match(parts[i], @"^(.*)\[(\d+)\]$");
                string name = m.Success ? m.Groups[1].Value : parts[i];
                // Counts all children of that name, active or not, as PathOf does. If there are
                // too few, found becomes null and the search moves on to the next root.
                found = found.Cast<Transform>().Where(c => c.name == name).ElementAtOrDefault(m.Success ? int.Parse(m.Groups[2].Value) - 1 : 0);
            }
            // A match that is inactive in hierarchy does not count.
            if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
        }
        throw new ArgumentException("no active object at " + path);
    }

    /// <summary>An NGUI click on the UIButton at path, within a frame as in Unity (its destroys end that frame).</summary>
    public static void Click(string path) => Click(At(path).GetComponent<UIButton>());

    /// <summary>
    /// Posts OnClick and runs one frame, so objects destroyed by the click are gone by the time
    /// Click returns.
    /// </summary>
    public static void Click(UIButton button) => InFrame(button.OnClick);

    public static bool IsInput(string path)
    {
        // Only At's ArgumentException means "no input"; any other exception still propagates.
        try { return At(path).GetComponent<UIInput>() != null; } catch (ArgumentException) { return false; }
    }

    /// <summary>Sets the value of the UIInput at path, which runs its onChange.</summary>
    public static void Type(string path, string text)
    {
        // The input is found before the frame runs. Setting its value inside the frame runs its
        // onChange there.
        UIInput input = At(path).GetComponent<UIInput>();
        InFrame(() => input.value = text);
    }

    static void InFrame(Action action)
    {
        // The action is posted before the frame runs, so it executes inside that frame along with
        // whatever the frame finishes, such as pending destroys.
        EngineHost.Post(action);
        EngineHost.RunFrame();
    }

    /// <summary>Every active UILabel under path as "path = text", and the active buttons; paths as At reads them.</summary>
    public static List<string> Show(string path)
    {
        List<string> lines = new List<string>();
        // An empty path lists every active root without going through At. Any other path must name
        // an active object, or At throws.
        IEnumerable<GameObject> tops = path == "" ? EngineHost.Roots.Where(r => r.activeInHierarchy) : new[] { At(path) };
        foreach (GameObject top in tops) Collect(top.transform, lines);
        return lines;
    }

    static void Collect(Transform t, List<string> lines)
    {
        // The walk is depth-first in child order. An inactive object ends its whole branch, so
        // nothing inside a hidden dialog is listed. An object with both a label and a button
        // yields the label line first.
        if (!t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) lines.Add(PathOf(t) + " = " + label.text);
        if (t.GetComponent<UIButton>() != null) lines.Add("[button] " + PathOf(t));
        foreach (Transform child in t) Collect(child, lines);
    }

    // The path At reads: a name that siblings share gets its [k].
    static string PathOf(Transform t)
    {
        // Root names never get [k]; At tries each root of that name instead.
        if (t.parent == null) return t.name;
        // Siblings are counted whether active or not, matching At. For example, the third of three
        // children named row becomes "…/row[3]", while a unique name stays bare.
        Transform[] same = t.parent.Cast<Transform>().Where(c => c.name == t.name).ToArray();
        return PathOf(t.parent) + "/" + t.name + (same.Length > 1 ? "[" + (Array.IndexOf(same, t) + 1) + "]" : "");
    }
}
