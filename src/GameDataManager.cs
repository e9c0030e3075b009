/*
 * Central static store for the game. It holds shared references to the main gameplay panel, to
 * data objects for each kind of server reply, and to locally saved player state, and it routes
 * every local read and write through GameAntiCheatManager's obscured prefs. On enable and on start
 * it sets the first-run flag, calls CreateNewGameData, and rebuilds the story-dungeon item and
 * skill lists from indexed keys. Typed getter and setter pairs map each setting to a fixed key.
 * Helpers derive an equipment grade and colour from skill slots, and a VIP level from the recharge
 * total.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameDataManager : MonoBehaviour {

    public static WWWGameData wwwGameData;
    public static GameData gameData;

    /// <summary>
    /// Static copy of the inspector field mMainUI, set in both OnEnable and Start so static callers
    /// can reach the panel.
    /// </summary>
    public static GamePlay_Panel mainUI;
    public GamePlay_Panel mMainUI;

    /// <summary>
    /// One static slot per kind of server reply; the login menu, for example, reads
    /// gameData_serverName to fill its server list.
    /// </summary>
    public static List<GameData_serverName> gameData_serverName;
    public static List<GameData_getMap> gameData_getMap;
    public static List<GameData_getFuben> gameData_getFuben;
    public static int gameData_getfuben_mapIndex;
    public static GameData_daguai gameData_daguai;
    public static GameData_fuben gameData_fuben;
    public static List<GameData_getSkills> gameData_getSkills;
    public static List<GameData_shop> gameData_getShop;
    public static List<GameData_shop> gameData_getjifenShop;
    public static GameData_shop_buyItem gameData_getShop_buyItem;
    public static GameData_shop_buyItem gameData_getjifenShop_buyItemjifen;
    public static List<GameData_market> gameData_getmarket_total;
    public static List<GameData_market> gameData_getmarket_me;
    public static GameData_market gameData_buymarket;
    public static GameData_market_shangjia gameData_buymarket_shangjia;
    public static GameData_market_xiajia gameData_buymarket_xiajia;
    public static List<GameData_bag> gameData_getbag;
    public static List<GameData_zbbag> gameData_getzbbagTotal;
    public static List<GameData_zbbag> gameData_getzbbag_1;
    public static List<GameData_zbbag> gameData_getzbbag_2;
    public static List<GameData_zbbag> gameData_getzbbag_3;
    public static List<GameData_zbbag> gameData_getzbbag_4;
    public static List<GameData_zbbag> gameData_getzbbag_5;
    public static List<GameData_zbbag> gameData_getzbbag_6;
    public static List<GameData_zbbag> gameData_getzb;
    public static List<GameData_zbshop> gameData_getzbshop;
    public static List<GameData_zbshop> gameData_getjifenzbShop;
    public static GameData_buyzb gameData_buyzb;
    public static GameData_buyzb gameData_buyzbjifen;
    public static GameData_getrolestatus gameData_getrolestatus;
    public static int gameData_getpercent;
    public static GameData_duanzao gameData_duanzao;
    public static GameData_chongzhu gameData_chongzhu;
    public static GameData_fumo gameData_coinfumo;
    public static GameData_fumo gameData_diamondfumo;
    public static GameData_fenjie gameData_fenjie;
    public static GameData_chuandai gameData_chuandai;
    public static GameData_qianghua gameData_qianghua;
    public static GameData_chouzb gameData_chouzb;
    public static GameData_rank gameData_rankpk;
    public static GameData_rank gameData_ranklv;
    public static List<GameData_getmission> gameData_getmissions;
    public static GameData_donemission gameData_donemission;
    public static GameData_kuangBattle gameData_kuangBattle;
    public static List<GameData_getchengchis> gameData_getchengchis;
    public static List<GameData_getmail> gameData_getmails;
    public static GameData_donemail gameData_donemail;


    public static List<GameData_zongmen_total> gameData_zongmen_total;


    public static GameData_zongmen_me gameData_zongmen_me;




    void OnEnable()
    {
        // OnEnable runs before Start, so this is the first place the static panel reference and
        // the first-run data are set.
        mainUI = mMainUI;
        // Because false is written just before the check, the branch below always runs: every
        // enable stores true and calls CreateNewGameData.
        SaveGameData(false, "isFirstTime");
        if(GetGameData<bool>("isFirstTime") == false)
        {
            SaveGameData(true, "isFirstTime");
            CreateNewGameData();
        }
        LoadGameData();
    }
    
    // Use this for initialization
    void Start () {

        mainUI = mMainUI;

        // Keeps the device screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameTextManager.Set_AllData();

        // Once OnEnable has stored true, this check finds the flag set and goes straight to
        // LoadGameData.
        if(GetGameData<bool>("isFirstTime") == false)
        {
            SaveGameData(true, "isFirstTime");
            CreateNewGameData();
        }
        LoadGameData();
    }

    public static void ReStart()
    {
        // Starts an asynchronous load of the GameRestart scene; the call returns before that scene
        // is active.
        SceneManager.LoadSceneAsync("GameRestart");
    }
	
    public static void CreateNewGameData()
    {
        GameTextManager.Set_AllData();
    }

    /// <summary>
    /// Writes into gameData's lists without creating gameData, so gameData must already refer to an
    /// instance.
    /// </summary>
    public static void LoadGameData()
    {
        //--------加载剧情副本的道具---------
        gameData.buluo_item = new List<Item>();
        // The count is read again on every pass, and each field sits under a key ending in a
        // zero-based index, such as buluo_item_name_0; a count of 3 reads indexes 0, 1 and 2.
        for (int i = 0; i < GetGameData<int>("buluo_item_count"); i++)
        {
            Item item = default(Item);
            item.name = GetGameData<string>("buluo_item_name_" + i.ToString());
            item.type = GetGameData<int>("buluo_item_type_" + i.ToString());
            item.skill = GetGameData<int>("buluo_item_skill_" + i.ToString());
            item.level = GetGameData<int>("buluo_item_level_" + i.ToString());
            item.ability = GetGameData<int>("buluo_item_ability_" + i.ToString());
            gameData.buluo_item.Add(item);
        }
        //--------加载剧情副本的技能---------
        gameData.buluo_skill = new List<Skill>();
        for (int i = 0; i < GetGameData<int>("buluo_skill_count"); i++)
        {
            Skill skill = default(Skill);
            skill.name = GetGameData<string>("buluo_skill_name_" + i.ToString());
            skill.type = GetGameData<int>("buluo_skill_type_" + i.ToString());
            skill.skill = GetGameData<int>("buluo_skill_skill_" + i.ToString());
            skill.level = GetGameData<int>("buluo_skill_level_" + i.ToString());
            skill.ability = GetGameData<int>("buluo_skill_ability_" + i.ToString());
            gameData.buluo_skill.Add(skill);
        }
    }


    //---------------------------------------------------------
    //------------------服务器返回的用户数据---------------------
    //---------------------------------------------------------
    public static void GetWWWGameData(JObject obj)
    {
    }


    //---------------------------------------------------------
    //-------------------------本地存储-------------------------
    //---------------------------------------------------------

    public static T GetGameData<T>(string saveName)
    {
        // Every local read and write goes through GameAntiCheatManager, so values live in
        // ObscuredPrefs and use its crypto key.
        return GameAntiCheatManager.GetGameData<T>(saveName);
    }

    public static void SaveGameData(int data, string saveName)
    {
        GameAntiCheatManager.SaveGameData(data, saveName);
    }

    public static void SaveGameData(string data, string saveName)
    {
        GameAntiCheatManager.SaveGameData(data, saveName);
    }

    public static void SaveGameData(float data, string saveName)
    {
        GameAntiCheatManager.SaveGameData(data, saveName);
    }

    public static void SaveGameData(bool data, string saveName)
    {
        GameAntiCheatManager.SaveGameData(data, saveName);
    }
    

    /*
     * userId
     */

    public static string GetUserId()
    {
        // Key strings are fixed; renaming one leaves values saved under the old key unread.
        return GetGameData<string>("userid");
    }

    public static void SetUserId(string id)
    {
        SaveGameData(id, "userid");
    }

    /*
     * userAccount
     */

    public static string GetUserAccount()
    {
        return GetGameData<string>("userAccount");
    }

    public static void SetUserAccount(string account)
    {
        SaveGameData(account, "userAccount");
    }

    /*
     * userPassword
     */

    public static string GetUserPassword()
    {
        return GetGameData<string>("userPassword");
    }

    public static void SetUserPassword(string password)
    {
        SaveGameData(password, "userPassword");
    }

    /*
     * 大怪地图id
     */

    public static int GetMapId_daguai()
    {
        return GetGameData<int>("mapId_daguai");
    }

    public static void SetMapId_daguai(int id)
    {
        SaveGameData(id, "mapId_daguai");
    }
    
    /*
     * 大怪怪物id
     */

    public static int GetGuaiId_daguai()
    {
        // The stored key mousterId_daguai differs from the method name and must stay spelled this
        // way to keep reading saved values.
        return GetGameData<int>("mousterId_daguai");
    }

    public static void SetGuaiId_daguai(int id)
    {
        SaveGameData(id, "mousterId_daguai");
    }


    /*
     * 声音状态
     */

    public static int GetSoundStatus()
    {
        // The menu and music code treat 0 as on and 1 as off; any other value matches neither
        // branch there.
        return GetGameData<int>("soundStatus");
    }

    public static void SetSoundStatus(int num)
    {
        SaveGameData(num, "soundStatus");
    }

    /*
     * 音乐状态
     */

    public static int GetMusicStatus()
    {
        return GetGameData<int>("musicStatus");
    }

    public static void SetMusicStatus(int num)
    {
        SaveGameData(num, "musicStatus");
    }

    /*
     * 自动战斗状态
     */

    public static int GetAutoBattle()
    {
        return GetGameData<int>("autoBattle");
    }

    public static void SetAutoBattle(int num)
    {
        SaveGameData(num, "autoBattle");
    }

    /*
     * 一键分解
     */

    public static int GetAutoYijianfenjie()
    {
        return GetGameData<int>("autoYijianfenjie");
    }

    public static void SetAutoYijianfenjie(int num)
    {
        SaveGameData(num, "autoYijianfenjie");
    }

    /// <summary>
    /// Grades equipment by which slots of skillStr are filled: slots 2..6 give 1, slot 12 gives 2,
    /// slots 7..11 give 3, and slots 0, 1 and above 12 never count. Each branch only raises rate,
    /// so the highest grade wins: slots 3 and 12 filled give 1 then 2, and any filled slot in 7..11
    /// gives 3.
    /// </summary>
    public static int GetZhuangbeiRate(string[] skillStr)
    {
        int rate = 0;
        for (int i = 0; i < skillStr.Length; i++)
        {
            // A null entry is not equal to "", so it counts as filled.
            if (skillStr[i] != "")
            {
                if (i >= 2 && i <= 6 && rate < 1)
                {
                    rate = 1;
                }
                if (i == 12 && rate < 2)
                {
                    rate = 2;
                }
                else if (i >= 7 && i <= 11 && rate < 3)
                {
                    rate = 3;
                }
            }
        }

        return rate;
    }

    /// <summary>
    /// Maps grades 0..3 to GameTextManager's white, yellow, orange and red codes; any other grade
    /// returns an empty string.
    /// </summary>
    public static string GetZhuangbeiColor(int rate)
    {
        string color = "";
        if (rate == 0)
        {
            color = GameTextManager.white;
        }
        else if (rate == 1)
        {
            color = GameTextManager.yellow;
        }
        else if (rate == 2)
        {
            color = GameTextManager.orange;
        }
        else if (rate == 3)
        {
            color = GameTextManager.red;
        }
        return color;
    }

    /// <summary>
    /// Treats GameTextManager.vipLevel as ascending recharge thresholds and returns the index just
    /// before the first one above the total. For thresholds 0, 100, 500: a total of 250 stops at
    /// index 2 and returns 1, a total of 50 returns 0, and 600 passes every threshold and returns
    /// 2.
    /// </summary>
    public static int GetVipLevel()
    {
        // Set_vipLevel is called on every query, so the thresholds are read only after it runs.
        GameTextManager.Set_vipLevel();
        // Starting at Count marks the case where no threshold is above the total.
        int vipLevel = GameTextManager.vipLevel.Count;
        long leichong = gameData_getrolestatus.leichong;
        for(int i = 0; i < GameTextManager.vipLevel.Count; i++)
        {
            if(leichong < GameTextManager.vipLevel[i])
            {
                vipLevel = i-1;
                break;
            }
        }
        // If the first threshold is already above the total, i - 1 is -1 and is raised to 0.
        if(vipLevel < 0)
        {
            vipLevel = 0;
        }
        // Caps the result at the last index; with an empty threshold list this yields -1.
        if(vipLevel == GameTextManager.vipLevel.Count)
        {
            vipLevel = GameTextManager.vipLevel.Count-1;
        }
        return vipLevel;
    }
    


}
