/*
 * Runs the arena screen: on start it wires the four buttons, requests map, role-status and percent
 * data, and plays a short chain of waiting messages through PrepareBattle. Once that chain reaches
 * step 5, Update asks the server for an opponent every timeSearch seconds while no battle is
 * running. RefreshMap reads the resulting gameData_daguai and calls SetBattleInfo when it reports
 * success. BattleProcess then replays the recorded rounds in zhandou, one every timeInterval,
 * updating bars, text and effects, until it reads the outcome into battleStatus and reports it.
 * ResetText and ResetPVPBattle then restart the waiting chain at step 2, so the cycle repeats.
 * isInBattle, battleStatus and round_current carry the state between these Invoke-driven steps.
 */
using UnityEngine;

public class Panel_ui_11_PVP : MonoBehaviour {

    public UIButton btn_choose;
    public UIButton btn_skip;
    public UIButton btn_qq;
    public UIButton btn_quit;
    /// <summary>
    /// Set once a skip has been applied to the current battle, so ClickBtn_skip moves round_current
    /// only once; SetBattleInfo clears it for each new battle.
    /// </summary>
    private bool isSkipBtnClicked;

    public UILabel mapName;
    public UILabel label_tili;
    /// <summary>
    /// Static, so the name of the last map read in RefreshMap is visible outside this class; the
    /// on-screen label is set to the fixed arena text instead.
    /// </summary>
    public static string mapNameStr;

    /// <summary>
    /// 0 while rounds are being replayed; at the end of the record it becomes 1 (loss), 2 (win) or
    /// 3 (rounds exhausted), mapped from g_win. Static, so it is shared by every instance of this
    /// panel.
    /// </summary>
    private static int battleStatus;
    private int enemy_amount = 1;
    /// <summary>
    /// Index into the zhandou list. Two entries make one displayed round, so entry 5 is shown as
    /// round 5/2+1 = 3.
    /// </summary>
    private int round_current = 1;

    private string enemy_name;

    public GameObject obj_enemy;
    public GameObject[] obj_enemy_texture;
    /// <summary>
    /// Id of the matched monster entry, written only in the success branch of RefreshMap.
    /// </summary>
    private int mapGuaiId_current;
    private int mapGuaiId_previous;

    public Transform enemy_health_bar;
    public Transform enemy_mana_bar;
    public UILabel enemy_nameLabel;
    public TweenPosition enemy_healthTween;
    public TweenAlpha enemy_hitEffect;
    public TweenAlpha enemy_baojiEffect;
    public TweenAlpha enemy_shanbiEffect;

    private string me_name;

    public Transform me_health_bar;
    public Transform me_mana_bar;
    public UILabel me_nameLabel;
    public TweenPosition me_healthTween;
    public TweenAlpha me_hitEffect;
    public TweenAlpha me_baojiEffect;
    public TweenAlpha me_shanbiEffect;

    public TweenAlpha label_jinengUseEffect_me;
    public TweenAlpha label_jinengUseEffect_enmey;
    public TweenAlpha lable_jinengDesEffect;

    public UILabel label_jinengUse_me;
    public UILabel label_jinengUse_enmey;
    public UILabel lable_jinengDes;

    private int totalNum = 2;//血和蓝

    /// <summary>
    /// Index 0 is where damage pops up when the player attacks, and index 1 when the opponent
    /// attacks; SetHitEffectPositions rebuilds both.
    /// </summary>
    private Vector3[] hitEffectPosition;//伤害数字

    private float timeInterval = 0.5f;//战斗的时间间隔
    public UISpriteAnimation me_battleEffect;
    public UISpriteAnimation enemy_battleEffect;

    /// <summary>
    /// Seconds between opponent searches in Update; Start sets it to 3, which overrides any
    /// Inspector value.
    /// </summary>
    public int timeSearch;

    /// <summary>
    /// Set true by SetBattleInfo. Cleared by Start, by a failed search and by step 4 of
    /// PrepareBattle. While it is true, Update sends no searches and the skip button works.
    /// </summary>
    public static bool isInBattle;
    /// <summary>
    /// Time.time at the last search; Update compares the gap against timeSearch.
    /// </summary>
    private float time_current;
    private float time_previous;


    /// <summary>
    /// Set true by ClickBtn_choose and false for the automatic requests sent from Start and Update,
    /// so other code can tell a button request from an automatic one.
    /// </summary>
    public static bool isGetmapOrderSendByPlayer;
    public static bool isDaguaiOrderSendByPlayer;
    public static bool isShowBattleNews;

    public GameObject Obj_expBar;
    public UILabel label_level;
    public UILabel label_coinNum;
    public UILabel label_diamondNum;

    /// <summary>
    /// Step of the PrepareBattle chain: 0–4 are message steps and 5 means done. Update searches
    /// only at 5 or above, and ResetPVPBattle restarts the chain at 2.
    /// </summary>
    private int battlePrepareIndex = 0;
    void Start()
    {
        timeSearch = 3;
        isInBattle = false;
        time_current = Time.time;
        time_previous = time_current;

        // currentIndex 10 is what Update, BattleProcess and hitEffectTweenStart check before they
        // search or show pop-ups.
        GamePlay_Panel.currentIndex = 10;

        SetHitEffectPositions();

        // Handlers are bound by method name, so these strings must match the ClickBtn_ methods
        // below.
        EventDelegate a = new EventDelegate(this, "ClickBtn_choose");
        btn_choose.onClick.Add(a);
        a = new EventDelegate(this, "ClickBtn_skip");
        btn_skip.onClick.Add(a);
        a = new EventDelegate(this, "ClickBtn_qq");
        btn_qq.onClick.Add(a);
        a = new EventDelegate(this, "ClickBtn_quit");
        btn_quit.onClick.Add(a);

        mapName.text = "竞技场";

        me_nameLabel.text = GameDataManager.GetUserAccount();

        isGetmapOrderSendByPlayer = false;
        // The flag is cleared first so that this start-up map request is marked as automatic.
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());

        isShowBattleNews = true;

        isSkipBtnClicked = false;
        label_level.text = "";

        // RefreshUIData sends this same pair of requests again after each battle result.
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());

        //设置所有技能的编号，供技能特效使用
        GameTextManager.Set_skillIndex();

        // Starts the five-step message chain; searching in Update waits until it ends, about four
        // seconds later.
        battlePrepareIndex = 0;
        PrepareBattle();
    }
    #region 战斗字符串提示


    /// <summary>
    /// Every battle message goes through here to the shared news label.
    /// </summary>
    private void ShowText(string temp)
    {
        Buluo_News_Label.AddText(temp);
    }
    /// <summary>
    /// Writes one news line for each reward equipment piece and item, plus the experience gained.
    /// It plays a sound if any gear or item was won, then shows the server note and, when
    /// auto-decompose is set to 1, sends the decompose request.
    /// </summary>
    private void ShowRewardText()
    {
        if (GameDataManager.gameData_daguai.jiangli.zb != null)
        {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.zb.Count; i++)
            {
                GameData_jiangli_zb temp = GameDataManager.gameData_daguai.jiangli.zb[i];
                // The rate from skillStr picks both the colour and the rate name, so it must be a
                // valid index into gearRateName; buwei likewise indexes gearTypeName.
                int rate = GameDataManager.GetZhuangbeiRate(temp.skillStr);
                string zbColor = GameDataManager.GetZhuangbeiColor(rate);
                ShowText(GameTextManager.green + "获取装备：" + zbColor + temp.name + "(" + GameTextManager.gearRateName[rate] + "-" + GameTextManager.gearTypeName[temp.buwei] + ")" + GameTextManager.white);
            }
        }

        if (GameDataManager.gameData_daguai.jiangli.daoju != null)
        {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.daoju.Count; i++)
            {
                GameData_jiangli_daoju temp = GameDataManager.gameData_daguai.jiangli.daoju[i];
                ShowText(GameTextManager.green + "获取道具：" + GameTextManager.white + temp.name);
            }
        }
        if (GameDataManager.gameData_daguai.jiangli.earnExp > 0)
        {
            ShowText(GameTextManager.green + "获取经验：" + GameTextManager.white + GameDataManager.gameData_daguai.jiangli.earnExp
                + "点");
        }


        if ((GameDataManager.gameData_daguai.jiangli.zb != null && GameDataManager.gameData_daguai.jiangli.zb.Count > 0)
            || (GameDataManager.gameData_daguai.jiangli.daoju != null && GameDataManager.gameData_daguai.jiangli.daoju.Count > 0))
        {
            GameSoundManager.playReward2();
        }
        //开启了自动分解装备的功能，战斗结束后会分解装备
        if (GameDataManager.gameData_daguai.note != null && GameDataManager.gameData_daguai.note != "")
        {
            ShowText(GameTextManager.yellow + GameDataManager.gameData_daguai.note);
            if (GameDataManager.GetAutoYijianfenjie() == 1)
            {
                GameWWWManager.Order_yijianfenjie(GameDataManager.GetUserId(), 1);
            }
        }
    }
    /// <summary>
    /// Runs one second after a result is shown; with status 0 it schedules nothing.
    /// </summary>
    private void ResetText()
    {

        if (battleStatus == 1 || battleStatus == 2 || battleStatus == 3)
        {
            ShowText(GameTextManager.white + "新一轮的竞技场战斗，将在3秒钟后重新开始");
            // Timing example: result shown at t, this message at t+1, reset at t+4, and the chain
            // from step 2 reaches 5 at t+6, after which Update may search again.
            Invoke("ResetPVPBattle", 3f);
        }
    }
    private void ResetPVPBattle()
    {
        // Step 2 skips the two entry messages and shows only the searching ones.
        battlePrepareIndex = 2;
        PrepareBattle();
    }
    #endregion

    #region 按钮点击控制的事件

    /// <summary>
    /// Skips by moving round_current to the end of the round list, so the next BattleProcess call
    /// goes straight to reading g_win and unshown rounds are never displayed.
    /// </summary>
    void ClickBtn_skip()
    {
        GameSoundManager.playBtn();

        //若正在战斗，则跳过
        if (isInBattle  && !isSkipBtnClicked)
        {
            // When zhandou is null, the index is left unchanged but the skip is still marked as
            // used.
            if (GameDataManager.gameData_daguai.zhandou != null)
                round_current = GameDataManager.gameData_daguai.zhandou.Count;

            ShowText(GameTextManager.blue + "跳过战斗");
            isSkipBtnClicked = true;
        }
    }
    void ClickBtn_qq()
    {
        GameSoundManager.playBtn();

         
    }

    /// <summary>
    /// 退出游戏关卡
    /// </summary>
    void ClickBtn_quit()
    {
        // currentIndex -1 stops Update from searching and stops the index-10 pop-ups before
        // control passes to the battle panel.
        GamePlay_Panel.currentIndex = -1;
        // GameObject.Find only sees active objects, so the panel named GamePlay_Panel must be
        // active at this point.
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }
    /// <summary>
    /// 点击【挑选区域】按钮
    /// </summary>
    void ClickBtn_choose()
    {
        // Both flags are set true so this map request is marked as started by the player.
        GameSoundManager.playBtn();
        //发送查看野外地图命令：查看野外的地图
        isGetmapOrderSendByPlayer = true;
        isDaguaiOrderSendByPlayer = true;
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());
    }
    #endregion


    #region 刷新界面的内容
    /// <summary>
    /// 刷新查找大怪，找不到时的响应
    /// </summary>
    public void RefreshMap_failToSearchMonster()
    {
        isInBattle = false;
        //此处失败了，不需要刷新界面
    }
    /// <summary>
    /// Both branches reset round_current and look up the current monster in the chosen map's list.
    /// Only the success branch records the monster id, shows the enemy and starts the battle
    /// through SetBattleInfo.
    /// </summary>
    public void RefreshMap()
    {
        if (!GameDataManager.gameData_daguai.success)//区域中没有玩家
        {
            round_current = 0;

            // mapId indexes gameData_getMap directly, so map data for that index must already be
            // loaded.
            int mapId = GameDataManager.GetMapId_daguai();
            int guaiIndex = 0;
            // guaiIndex stays 0 when no monster id matches, so the first entry of the map is used;
            // the last match wins when ids repeat.
            for (int i = 0; i < GameDataManager.gameData_getMap[mapId].guai.Count; i++)
            {
                if (GameDataManager.gameData_getMap[mapId].guai[i].id == GameDataManager.GetGuaiId_daguai())
                {
                    guaiIndex = i;
                }
            }

            mapNameStr = GameDataManager.gameData_getMap[mapId].name;
            GameData_getMap_guai currentGuai = GameDataManager.gameData_getMap[mapId].guai[guaiIndex];
            mapName.text = "竞技场";
        }
        else if (GameDataManager.gameData_daguai.success)//区域有玩家
        {
            round_current = 0;

            // Sets this panel as the current one again, which Update, BattleProcess and
            // hitEffectTweenStart require.
            GamePlay_Panel.currentIndex = 10;
            isShowBattleNews = true;
            
            int mapId = GameDataManager.GetMapId_daguai();
            int guaiIndex = 0;
            for (int i = 0; i < GameDataManager.gameData_getMap[mapId].guai.Count; i++)
            {
                if (GameDataManager.gameData_getMap[mapId].guai[i].id == GameDataManager.GetGuaiId_daguai())
                {
                    guaiIndex = i;
                    // If no id matches, mapGuaiId_current keeps its value from the previous
                    // search.
                    mapGuaiId_current = GameDataManager.gameData_getMap[mapId].guai[i].id;
                }
            }

            mapNameStr = GameDataManager.gameData_getMap[mapId].name;
            GameData_getMap_guai currentGuai = GameDataManager.gameData_getMap[mapId].guai[guaiIndex];
            mapName.text = "竞技场";


            //有玩家角色
            obj_enemy_texture[0].SetActive(true);


            // SetBattleInfo still checks that zhandou exists before anything starts.
            SetBattleInfo();
        }
    }


    /// <summary>
    /// 在界面上显示这次内容的奖励
    /// </summary>
    private void ShowRewardPopUI()
    {
        // Builds one pop-up text with a line per gear piece and item; _count below is that line
        // count.
        string str = "";
        int gearCount = 0;
        int itemCount = 0;
        // gearCount counts each piece of equipment and itemCount each item, so _count is the line count.
        if (GameDataManager.gameData_daguai.jiangli.zb != null && GameDataManager.gameData_daguai.jiangli.zb.Count>0)
        {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.zb.Count; i++)
            {
                GameData_jiangli_zb temp = GameDataManager.gameData_daguai.jiangli.zb[i];
                int rate = GameDataManager.GetZhuangbeiRate(temp.skillStr);
                string zbColor = GameDataManager.GetZhuangbeiColor(rate);
                str = str + GameTextManager.green + "获取装备：" + zbColor + temp.name + "(" + GameTextManager.gearRateName[rate] + "-" + GameTextManager.gearTypeName[temp.buwei] + ")" ;

                // A break goes between entries but not after the last one. With gear A and B and
                // item C, the text is A, B, C with two breaks: one inside the gear block and one
                // added before the items.
                if (i + 1 < GameDataManager.gameData_daguai.jiangli.zb.Count)
                {
                    str = str + "\r\n";
                }
                gearCount++;
            }
        }

        if (GameDataManager.gameData_daguai.jiangli.daoju != null && GameDataManager.gameData_daguai.jiangli.daoju.Count > 0)
        {
            if (gearCount > 0)
                str = str + "\r\n";

            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.daoju.Count; i++)
            {
                GameData_jiangli_daoju temp = GameDataManager.gameData_daguai.jiangli.daoju[i];
                str = str + GameTextManager.green + "获取道具：" + GameTextManager.white + temp.name;
                if (i + 1 < GameDataManager.gameData_daguai.jiangli.daoju.Count)
                {
                    str += "\r\n";
                }
                itemCount++;
            }
        }
        int _count = gearCount + itemCount;
        // Nothing pops up without gear or items; experience alone is only shown in the news text.
        if (_count > 0)
        {

            GamePlay_Panel.ShowPopInfo(str, _count);
        }
    }
    public void RefreshUI_hide()
    {
        isShowBattleNews = false;
    }
    public void RefreshUI_show()
    {
        isShowBattleNews = true;
    
    }
    /// <summary>
    /// 刷新生命力显示
    /// </summary>
    public void RefreshRoleStatus()
    {
        label_tili.text = "体力：" + GameDataManager.gameData_getrolestatus.tili.ToString();
        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv.ToString() + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
    }
    #endregion

    #region 战斗过程的相关
    /// <summary>
    /// 设置战斗的基本数据
    /// </summary>
    private void SetBattleInformation()
    {
        me_name = GameDataManager.GetUserAccount();
        me_health_bar.localScale = new Vector3(1, 1, 1);
        me_mana_bar.localScale = new Vector3(1, 1, 1);
        me_nameLabel.text = me_name;


        enemy_name = GameDataManager.gameData_daguai.init_guai_name;
        enemy_health_bar.localScale = new Vector3(1, 1, 1);
        enemy_mana_bar.localScale = new Vector3(1, 1, 1);
        enemy_nameLabel.text = enemy_name;


        battleStatus = 0;

        round_current = 0;

        enemy_health_bar.gameObject.SetActive(true);
    }

    /// <summary>
    /// 刷新战斗过程
    /// </summary>
    public void SetBattleInfo()
    {
        if (GameDataManager.gameData_daguai.success && GameDataManager.gameData_daguai.zhandou != null)
        {
            isInBattle = true;
            isSkipBtnClicked = false;

            enemy_name = GameDataManager.gameData_daguai.init_guai_name;
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "遇到了玩家" + GameTextManager.red + enemy_name + GameTextManager.white + "，狭路相逢，开始战斗");


            obj_enemy.SetActive(true);

            SetBattleInformation();

            battleStatus = 0;

            // The first round is shown 0.5 s later; from then on, each call schedules the next
            // one.
            Invoke("BattleProcess", timeInterval);
        }
    }

    /// <summary>
    /// 战斗执行过程
    /// </summary>
    private void BattleProcess()
    {
        // With auto battle set to 1, the skip fires on the first call, so only the result is
        // shown.
        if(isInBattle && !isSkipBtnClicked && GameDataManager.GetAutoBattle() == 1)
        {
            ClickBtn_skip();
        }
        //战斗的结果判断
        if (battleStatus == 1 || battleStatus == 2 || battleStatus == 3)
        {
            if (battleStatus == 1)//怪物胜利

            {
                ShowText(GameTextManager.red + "战斗结束：战斗失败");
                RefreshUIData();
                Invoke("ResetText", 1);
            }

            else if (battleStatus == 2)//玩家胜利
            {
                ShowText(GameTextManager.green + "战斗结束：战斗胜利");
                ShowRewardText();
                // The reward pop-up appears only while this panel is current (index 10); the news
                // text is always written.
                if (GamePlay_Panel.currentIndex == 10)
                {
                    ShowRewardPopUI();
                }
                RefreshUIData();
                Invoke("ResetText", 1);
            }
            else if (battleStatus == 3)//战斗回合数耗尽，平局
            {
                ShowText(GameTextManager.red + "战斗结束：回合数太多体力不支，战斗失败");
                RefreshUIData();
                Invoke("ResetText", 1);
            }
        }
        else
        {
            // When zhandou is null, no further call is scheduled and the battle ends without a
            // result.
            if (GameDataManager.gameData_daguai.zhandou != null) {
                if (round_current < GameDataManager.gameData_daguai.zhandou.Count) {
                    //战斗没有结束，继续战斗过程
                    int roundNum = round_current / 2 + 1;//回合数

                    // g_ values drive the player's bars and u_ values the opponent's.
                    int meHp = GameDataManager.gameData_daguai.zhandou [round_current].g_hp;
                    int meMp = GameDataManager.gameData_daguai.zhandou [round_current].g_mp;

                    int enemyHp = GameDataManager.gameData_daguai.zhandou [round_current].u_hp;
                    int enemyMp = GameDataManager.gameData_daguai.zhandou [round_current].u_mp;

                    int meMaxHp = GameDataManager.gameData_daguai.init_me_hp;
                    int meMaxMp = GameDataManager.gameData_daguai.init_me_mp;
                    int enemyMaxHp = GameDataManager.gameData_daguai.init_guai_hp;
                    int enemyMaxMp = GameDataManager.gameData_daguai.init_guai_mp;


                    //防止数据越界
                    if (meHp < 0)
                        meHp = 0;
                    if (meMp < 0)
                        meMp = 0;
                    // If a round reports 1200 hp against an initial max of 1000, the max is raised
                    // to 1200. The bar is then full (1.0) instead of 1.2 wide.
                    if (meHp > meMaxHp)
                        meMaxHp = meHp;
                    if (meMp > meMaxMp)
                        meMaxMp = meMp;

                    if (enemyHp < 0)
                        enemyHp = 0;
                    if (enemyMp < 0)
                        enemyMp = 0;
                    if (enemyHp > enemyMaxHp)
                        enemyMaxHp = enemyHp;
                    if (enemyMp > enemyMaxMp)
                        enemyMaxMp = enemyMp;

                    // Bar width is current over max: 300 of 1200 hp gives an x scale of 0.25.
                    me_health_bar.localScale = new Vector3((float)meHp / meMaxHp, 1, 1);
                    me_mana_bar.localScale = new Vector3((float)meMp / meMaxMp, 1, 1);
                    enemy_health_bar.localScale = new Vector3((float)enemyHp / enemyMaxHp, 1, 1);
                    enemy_mana_bar.localScale = new Vector3((float)enemyMp / enemyMaxMp, 1, 1);

                    //日志提示
                    string meName = GameDataManager.GetUserAccount();
                    string guaiName = GameDataManager.gameData_daguai.init_guai_name;
                    string jinengName = GameDataManager.gameData_daguai.zhandou [round_current].jineng_name;
                    string jinengDes = GameDataManager.gameData_daguai.zhandou [round_current].jineng_des;
                    int shanghai = GameDataManager.gameData_daguai.zhandou [round_current].shanghai;


                    string color1 = GameTextManager.white;
                    // Any skill other than the basic attack is shown in yellow, and below it
                    // triggers the skill label, description and skill sound.
                    if (jinengName != "普攻")
                    {
                        color1 = GameTextManager.yellow;
                    }


                    string color2 = GameTextManager.green;
                    string color3 = GameTextManager.red;

                    // Only "g" and "u" are handled; a round with any other attacker only advances
                    // round_current.
                    if (GameDataManager.gameData_daguai.zhandou [round_current].attacker == "g") {
                        me_healthTween.PlayForward ();
                        // hitEffectTweenStart reads shanghai at round_current, so it must run
                        // before round_current is incremented below.
                        hitEffectTweenStart (1);
                        ShowText (GameTextManager.white + "[" + GameTextManager.yellow + roundNum + GameTextManager.white + "]" + color2 + meName + GameTextManager.white + "使用了" + color1 + jinengName + GameTextManager.white + "，造成了" + GameTextManager.purple + shanghai + GameTextManager.white + "点伤害" + GameTextManager.white);
                        if (GameDataManager.gameData_daguai.zhandou [round_current].baoji)
                        {
                            me_baojiEffect.gameObject.SetActive(true);
                            me_baojiEffect.PlayForward();
                        }
                        if (GameDataManager.gameData_daguai.zhandou [round_current].shanbi)
                        {
                            me_shanbiEffect.gameObject.SetActive(true);
                            me_shanbiEffect.PlayForward();
                        }
                        //使用技能的战斗特效
                        if (jinengName != "普攻")
                        {
                            label_jinengUse_me.text = jinengName;
                            label_jinengUseEffect_me.gameObject.SetActive(true);
                            label_jinengUseEffect_me.PlayForward();

                            lable_jinengDes.text = jinengName + ": " + jinengDes;
                            lable_jinengDesEffect.gameObject.SetActive(true);
                            lable_jinengDesEffect.PlayForward();

                            GamePlay_Panel.ShowPopInfo("使用技能："+GameTextManager.yellow+ jinengName);

                            GameSoundManager.playHit_skill(jinengName);
                        }
                        else
                        {
                            GameSoundManager.playHit_me();
                        }
                        // The sprite prefix comes from the skill number; number 3 gives frames
                        // named effect_3_. The name, including the basic attack, has to be in
                        // skillIndex, which Set_skillIndex fills in Start.
                        int jinengIndex = GameTextManager.skillIndex[jinengName];
                        enemy_battleEffect.namePrefix = "effect_" + jinengIndex + "_";
                        enemy_battleEffect.Play();
                    } else if (GameDataManager.gameData_daguai.zhandou [round_current].attacker == "u") {
                        enemy_healthTween.PlayForward ();
                        hitEffectTweenStart (0);
                        ShowText (GameTextManager.white + "[" + GameTextManager.yellow + roundNum + GameTextManager.white + "]" + color3 + guaiName + GameTextManager.white + "使用了" + color1 + jinengName + GameTextManager.white + "，造成了" + GameTextManager.purple + shanghai + GameTextManager.white + "点伤害" + GameTextManager.white);
                        if (GameDataManager.gameData_daguai.zhandou [round_current].baoji)
                        {
                            enemy_baojiEffect.gameObject.SetActive(true);
                            enemy_baojiEffect.PlayForward();
                        }
                        if (GameDataManager.gameData_daguai.zhandou [round_current].shanbi)
                        {
                            enemy_shanbiEffect.gameObject.SetActive(true);
                            enemy_shanbiEffect.PlayForward();
                        }
                        //使用技能的战斗特效
                        if (jinengName != "普攻")
                        {
                            label_jinengUse_enmey.text = jinengName;
                            label_jinengUseEffect_enmey.gameObject.SetActive(true);
                            label_jinengUseEffect_enmey.PlayForward();

                            lable_jinengDes.text = jinengName + ": " + jinengDes;
                            lable_jinengDesEffect.gameObject.SetActive(true);
                            lable_jinengDesEffect.PlayForward();

                            GameSoundManager.playHit_skill(jinengName);
                        }
                        else
                        {
                            GameSoundManager.playHit_enemy();
                        }
                        int jinengIndex = GameTextManager.skillIndex[jinengName];
                        me_battleEffect.namePrefix = "effect_" + jinengIndex + "_";
                        me_battleEffect.Play();
                    }
                    // Incremented only after all effects have read this round's data.
                    round_current++;
                    Invoke("BattleProcess", timeInterval);
                }
                else {
                    // g_win 1 gives status 2 (win), 2 gives 1 (loss) and 3 gives 3. Any other
                    // value leaves status 0, so this same branch runs again on the next call.
                    if (GameDataManager.gameData_daguai.g_win == 1) {
                        battleStatus = 2;
                    } else if (GameDataManager.gameData_daguai.g_win == 2) {
                        battleStatus = 1;
                    } else if (GameDataManager.gameData_daguai.g_win == 3) {
                        battleStatus = 3;
                    }
                    Invoke("BattleProcess", timeInterval);
                }
            }
        }
    }

    /// <summary>
    /// 人物生命的TweenPosition类结束回调方法
    /// </summary>
    public void meHealthTweenEnd()
    {
        me_healthTween.ResetToBeginning();
    }
    public void enemyHealthTweenEnd_1()
    {
        enemy_healthTween.ResetToBeginning();
    }

    /// <summary>
    /// 受到攻击的特效
    /// </summary>
    /// <param name="index">Index.</param>
    public void hitEffectTweenStart(int index)
    {
        if (index == 1)
        {
            // Positions are rebuilt on every call, so the pop-up spots stay at these fixed values.
            SetHitEffectPositions();
           
            if (GameDataManager.gameData_daguai.zhandou != null)
            {
                if (round_current < GameDataManager.gameData_daguai.zhandou.Count)
                {
                    int shanghai = GameDataManager.gameData_daguai.zhandou[round_current].shanghai;
                    if(GamePlay_Panel.currentIndex == 10)
                        GamePlay_Panel.ShowPopInfoNum("-" + shanghai, hitEffectPosition[0]);
                }
            }
        }
        else if(index == 0)
        {
            SetHitEffectPositions();
            if (GameDataManager.gameData_daguai.zhandou != null)
            {
                if (round_current < GameDataManager.gameData_daguai.zhandou.Count)
                {
                    int shanghai = GameDataManager.gameData_daguai.zhandou[round_current].shanghai;
                    if (GamePlay_Panel.currentIndex == 10)
                        GamePlay_Panel.ShowPopInfoNum("-" + shanghai, hitEffectPosition[1]);
                }
            }
        }
    }
    private void SetHitEffectPositions()
    {
        hitEffectPosition = new Vector3[2];
        hitEffectPosition[0] = new Vector3 (-140, 240, 0);
        hitEffectPosition[1] = new Vector3 (-140, -90, 0);
    }
    
    public void hitEffectTweenEnd()
    {

    }

    /// <summary>
    /// Shared by both sides: when either crit tween ends, both crit effects are rewound and hidden.
    /// </summary>
    public void baojiEffectTweenEnd()
    {
        me_baojiEffect.ResetToBeginning();
        enemy_baojiEffect.ResetToBeginning();

        me_baojiEffect.gameObject.SetActive(false);
        enemy_baojiEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Like the crit callback, this rewinds and hides the dodge effects of both sides together.
    /// </summary>
    public void shanbiEffectTweenEnd()
    {
        me_shanbiEffect.ResetToBeginning();
        enemy_shanbiEffect.ResetToBeginning();

        me_shanbiEffect.gameObject.SetActive(false);
        enemy_shanbiEffect.gameObject.SetActive(false);
    }

    public void jineng_me_EffectTweenEnd()
    {
        label_jinengUseEffect_me.ResetToBeginning();
        label_jinengUseEffect_me.gameObject.SetActive(false);
    }
    public void jineng_enemy_EffectTweenEnd()
    {
        label_jinengUseEffect_enmey.ResetToBeginning();
        label_jinengUseEffect_enmey.gameObject.SetActive(false);
    }
    public void jinengDes_EffectTweenEnd()
    {
        lable_jinengDesEffect.ResetToBeginning();
        lable_jinengDesEffect.gameObject.SetActive(false);
    }
    #endregion

    #region 数据刷新
    /// <summary>
    /// 刷新人物数据
    /// </summary>
    private void RefreshUIData()
    {
        obj_enemy.SetActive(false);

        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());
    }
    
    public void RefreshExpBar()
    {
        label_tili.text = "体力：" + GameDataManager.gameData_getrolestatus.tili.ToString();

        // gameData_getpercent is treated as a 0–100 value: 45 gives a width of 0.45, and anything
        // above 100 is capped at full width.
        float temp = GameDataManager.gameData_getpercent / 100f;
        if (temp > 1)
            temp = 1;

        Obj_expBar.transform.localScale = new Vector3(temp, 1, 1);

        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv.ToString() + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
    }
    #endregion

    /// <summary>
    /// 战斗前需要等到的准备时间
    /// </summary>
    private void PrepareBattle()
    {
        if (battlePrepareIndex == 0)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "进入了竞技场");
            battlePrepareIndex++;

            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 1)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "进入了竞技场");
            battlePrepareIndex++;
            
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 2)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在努力寻找其他玩家中...");
            battlePrepareIndex++;
            
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 3)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在努力寻找其他玩家中...");
            battlePrepareIndex++;
            
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 4)
        {
            isInBattle = false;
            battlePrepareIndex++;
        }
    }

	// Update is called once per frame
	void Update () {
        // Searches only when idle, after the prepare chain is done, and while this panel is
        // current.
        if (!isInBattle  && battlePrepareIndex >= 5 && GamePlay_Panel.currentIndex == 10)
        {
            time_current = Time.time;
            // With timeSearch 3, a search goes out on the first frame that comes more than 3 s
            // after the previous one.
            if (Mathf.Abs(time_current - time_previous) > timeSearch)
            {
                ShowText(GameTextManager.white + GameDataManager.GetUserAccount () + "在努力寻找其他玩家中...");
                mapName.text = "竞技场";
                obj_enemy.SetActive(false);
                me_health_bar.localScale = new Vector3(1, 1, 1);
                me_mana_bar.localScale = new Vector3(1, 1, 1);

                // Searches repeat every timeSearch seconds until a successful reply leads
                // SetBattleInfo to set isInBattle.
                time_previous = time_current;
                //手动发送查看地区中是否有玩家的命令
                isDaguaiOrderSendByPlayer = false;
                GameWWWManager.Order_daguai(GameDataManager.GetUserId(), -1);
            }
        }
    }
}
