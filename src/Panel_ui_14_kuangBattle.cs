/*
 * Plays back a server-computed fight against a selected entry as timed text, bars and effects.
 * Start wires the buttons, sets GamePlay_Panel.currentIndex to 13, and requests map, role status
 * and experience data. It then starts PrepareBattle, a chain of one-second Invoke steps that
 * prints intro lines and leaves battlePrepareIndex at 5. From then on, Update sends a search order
 * with kuangIndex every timeSearch seconds while isInBattle is false. When a reply marks success
 * and carries a zhandou list, RefreshMap and SetBattleInfo set isInBattle and start BattleProcess.
 * BattleProcess shows one zhandou entry every half second, turns g_win into battleStatus, and
 * three seconds after the result text switches to GamePlay_Panel's ClickBtn_12_kuang view.
 */
using UnityEngine;

public class Panel_ui_14_kuangBattle : MonoBehaviour
{
    public UIButton btn_choose, btn_skip, btn_qq, btn_quit;




    /// <summary>
    /// Set once the fight has been skipped, by the player or by auto-battle, so later BattleProcess
    /// steps do not skip again; SetBattleInfo clears it for each new fight.
    /// </summary>
    private bool isSkipBtnClicked;

    public UILabel mapName, label_tili;

    public static string mapNameStr;



    private static int battleStatus;//0-battle process 1-battle lose 2-battle win 3-battle timeout
    private int enemy_amount = 1;
    /// <summary>
    /// round_current is an index into gameData_kuangBattle.zhandou, not the displayed round number;
    /// BattleProcess derives that number as round_current / 2 + 1.
    /// </summary>
    int round_current = 1, totalNum = 2;
    void Update()
    {
        // Searching starts only after PrepareBattle has reached its last step, while no fight is
        // being shown and this panel is the current one.
        if (!isInBattle && battlePrepareIndex >= 5 && GamePlay_Panel.currentIndex == 13)
        {
            time_current = Time.time;
            // With timeSearch 3, an order goes out on the first frame more than 3 seconds after
            // the previous one. Start sets time_previous and preparation ends about 4 seconds
            // later, so the first search fires right after preparation.
            if (Mathf.Abs(time_current - time_previous) > timeSearch)
            {

                ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在努力寻找守矿者中...");

                mapName.text = "矿区争夺战";
                obj_enemy.SetActive(false);
                // Own bars are shown full while searching, and the enemy object stays hidden until
                // a fight is found.
                me_health_bar.localScale = new Vector3(1, 1, 1);
                me_mana_bar.localScale = new Vector3(1, 1, 1);



                time_previous = time_current;
                // Marks the next search as sent automatically; ClickBtn_choose sets this flag to
                // true instead.
                isDaguaiOrderSendByPlayer = false;//auto send order

                //send daguai order
                GameWWWManager.Order_daguai(GameDataManager.GetUserId(), kuangIndex);

            }
        }
    }


    private string enemy_name;
    public GameObject obj_enemy;
    public GameObject[] obj_enemy_texture;
    /// <summary>
    /// Set by RefreshMap to the matching monster id on a successful reply.
    /// </summary>
    private int mapGuaiId_current;
    private int mapGuaiId_previous;
    public Transform enemy_health_bar, enemy_mana_bar;
    public UILabel enemy_nameLabel;
    public TweenPosition enemy_healthTween;
    public TweenAlpha enemy_hitEffect, enemy_baojiEffect, enemy_shanbiEffect;




    private string me_name;
    public Transform me_health_bar, me_mana_bar;
    public UILabel me_nameLabel;
    public TweenPosition me_healthTween;
    public TweenAlpha me_hitEffect, me_baojiEffect, me_shanbiEffect;

    public TweenAlpha label_jinengUseEffect_me, label_jinengUseEffect_enmey;
    public TweenAlpha lable_jinengDesEffect;
    public UILabel label_jinengUse_me, label_jinengUse_enmey, lable_jinengDes;

    /// <summary>
    /// Damage number positions: [0] is used when the player hits, [1] when the opponent hits.
    /// </summary>
    private Vector3[] hitEffectPosition;

    public UISpriteAnimation me_battleEffect, enemy_battleEffect;


    public int timeSearch = 3;//寻找对手间隔时间

    /// <summary>
    /// Delay in seconds between BattleProcess steps. A fight with 10 zhandou entries takes about 5
    /// seconds, plus one more step to reach the result.
    /// </summary>
    private float timeInterval = 0.5f;
    /// <summary>
    /// Static, so the value is shared with any other instance and outlives this panel; Start clears
    /// it.
    /// </summary>
    public static bool isInBattle;
    float time_current = 0;
    float time_previous = 0;

    public static bool isGetmapOrderSendByPlayer;//是否是玩家发送的指令
    public static bool isDaguaiOrderSendByPlayer;//是否是打怪指令

    public static bool isShowBattleNews;//是否显示UI
    void Start()
    {
        // Overrides any value assigned on the component before Start.
        timeSearch = 3;
        isInBattle = false;
        time_current = Time.time;
        // Starting both timestamps at the current time makes Update wait a full timeSearch
        // interval before its first search.
        time_previous = time_current;

        // Update and the result handling check for 13, so this panel searches and shows pop-ups
        // only while it is the current one.
        GamePlay_Panel.currentIndex = 13;
        SetHitEffectPositions();



        EventDelegate ed;

        ed = new EventDelegate(this, "ClickBtn_choose");
        btn_choose.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_skip");
        btn_skip.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_qq");
        btn_qq.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_quit");
        btn_quit.onClick.Add(ed);




        mapName.text = "矿区争夺战";

        me_nameLabel.text = GameDataManager.GetUserAccount();




        isGetmapOrderSendByPlayer = false;
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());
        isShowBattleNews = true;
        isSkipBtnClicked = false;
        // Stays empty until RefreshRoleStatus or RefreshExpBar fills it from server data.
        label_level.text = "";

        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());


        // Runs before any fight so that skill names from zhandou can be looked up in
        // GameTextManager.skillIndex.
        GameTextManager.Set_skillIndex();
        // Starts the intro chain at its first step.
        battlePrepareIndex = 0;
        PrepareBattle();





    }



    void SetHitEffectPositions()
    {
        hitEffectPosition = new Vector3[2];

        hitEffectPosition[0] = new Vector3(-140, 240, 0);
        hitEffectPosition[1] = new Vector3(-140, -90, 0);
    }



    /// <summary>
    /// Resets both sides' bars to full, sets the names, and rewinds round_current to 0 so playback
    /// starts at the first zhandou entry.
    /// </summary>
    void SetBattleInformation()
    {
        me_name = GameDataManager.GetUserAccount();
        me_health_bar.localScale = new Vector3(1, 1, 1);
        me_mana_bar.localScale = new Vector3(1, 1, 1);
        me_nameLabel.text = me_name;

        enemy_name = GameDataManager.gameData_kuangBattle.init_guai_name;
        enemy_health_bar.localScale = new Vector3(1, 1, 1);
        enemy_mana_bar.localScale = new Vector3(1, 1, 1);
        enemy_nameLabel.text = enemy_name;


        battleStatus = 0;
        round_current = 0;

        enemy_health_bar.gameObject.SetActive(true);
    }

    public void SetBattleInfo()
    {
        // Does nothing when the reply is not a success or has no zhandou list. In that case
        // isInBattle keeps its value, and Update keeps searching if it was false.
        if (GameDataManager.gameData_kuangBattle.success)
        {


            if (GameDataManager.gameData_kuangBattle.zhandou != null)//可以战斗
            {
                isInBattle = true;
                isSkipBtnClicked = false;
                enemy_name = GameDataManager.gameData_kuangBattle.init_guai_name;
                ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "遇到了玩家"
                    + GameTextManager.red + enemy_name + GameTextManager.white + "，狭路相逢，开始战斗");
                obj_enemy.SetActive(true);
                SetBattleInformation();
                battleStatus = 0;
                // Playback starts half a second after the opening line.
                Invoke("BattleProcess", timeInterval);
            }

            return;
        }

    }

    void BattleProcess()
    {
        // With auto-battle set to 1, the first step jumps straight to the end of the list through
        // ClickBtn_skip.
        if (isInBattle && !isSkipBtnClicked)
        {
            if (GameDataManager.GetAutoBattle() == 1)
            {
                ClickBtn_skip();
            }
        }

        // A final status ends the Invoke chain: each branch returns without scheduling another
        // step, and ResetText later leaves this view.
        if (battleStatus == 1 || battleStatus == 2 || battleStatus == 3)
        {
            if (battleStatus == 1)
            {
                ShowText(GameTextManager.red + "战斗结束：战斗失败。无法占领该矿区。");
                ShowText(GameTextManager.white + "3秒钟后自动退出");
                RefreshUIData();
                Invoke("ResetText", 3);
                return;
            }
            else if (battleStatus == 2)
            {
                ShowText(GameTextManager.green + "战斗结束：战斗胜利。成功占领该矿区!");
                ShowText(GameTextManager.white + "3秒钟后自动退出");
                obj_enemy.SetActive(false);

                ShowRewardText();
                // The reward pop-up is attempted only while this panel is still current.
                if (GamePlay_Panel.currentIndex == 13)
                {
                    ShowRewardPopUI();
                }

                RefreshUIData();
                Invoke("ResetText", 3);
                GameWWWManager.Order_kuangnews(GameDataManager.GetUserId());
                return;
            }
            else if (battleStatus == 3)
            {
                ShowText(GameTextManager.red + "战斗结束：回合数太多体力不支，战斗失败。无法占领该矿区。");
                ShowText(GameTextManager.white + "3秒钟后自动退出");
                RefreshUIData();
                Invoke("ResetText", 3);
                return;
            }
        }

        // Without a zhandou list there is nothing to play, and the chain stops.
        if (GameDataManager.gameData_kuangBattle.zhandou == null)
        {
            return;
        }


        // Each call shows one entry and reschedules itself until the index reaches the list
        // length.
        if (round_current < GameDataManager.gameData_kuangBattle.zhandou.Count)
        {
            // Two entries make one displayed round: indices 0 and 1 show round 1, and indices 2
            // and 3 show round 2.
            int round = round_current / 2 + 1;

            int me_health = GameDataManager.gameData_kuangBattle.zhandou[round_current].g_hp;
            int me_mana = GameDataManager.gameData_kuangBattle.zhandou[round_current].g_mp;
            int enemy_health = GameDataManager.gameData_kuangBattle.zhandou[round_current].u_hp;
            int enemy_mana = GameDataManager.gameData_kuangBattle.zhandou[round_current].u_mp;

            int total_me_health = GameDataManager.gameData_kuangBattle.init_me_hp;
            int total_me_mana = GameDataManager.gameData_kuangBattle.init_me_mp;

            int total_enemy_health = GameDataManager.gameData_kuangBattle.init_guai_hp;
            int total_enemy_mana = GameDataManager.gameData_kuangBattle.init_guai_mp;


            // Values below 0 are drawn as empty bars, and a value above the starting maximum
            // raises that maximum, so each bar scale stays between 0 and 1. For example, 120
            // current health against 100 initial gives a scale of 1, not 1.2.
            if (me_health < 0)
                me_health = 0;
            if (me_mana < 0)
                me_mana = 0;

            if (me_health > total_me_health)
            {
                total_me_health = me_health;
            }

            if (me_mana > total_me_mana)
            {
                total_me_mana = me_mana;
            }


            if (enemy_health < 0)
                enemy_health = 0;
            if (enemy_mana < 0)
                enemy_mana = 0;
            if (enemy_health > total_enemy_health)
            {
                total_enemy_health = enemy_health;
            }
            if (enemy_mana > total_enemy_mana)
            {
                total_enemy_mana = enemy_mana;
            }

            me_health_bar.localScale = new Vector3((float)me_health / total_me_health, 1f, 1);
            me_mana_bar.localScale = new Vector3((float)me_mana / total_me_mana, 1f, 1);
            enemy_health_bar.localScale = new Vector3((float)enemy_health / total_enemy_health, 1f, 1);
            enemy_mana_bar.localScale = new Vector3((float)enemy_mana / total_enemy_mana, 1f, 1);

            string nameG, nameU, jinengName, jinengDes;
            int hurt;

            nameG = GameDataManager.GetUserAccount();
            nameU = GameDataManager.gameData_kuangBattle.init_guai_name;
            jinengName = GameDataManager.gameData_kuangBattle.zhandou[round_current].jineng_name;
            jinengDes = GameDataManager.gameData_kuangBattle.zhandou[round_current].jineng_des;
            hurt = GameDataManager.gameData_kuangBattle.zhandou[round_current].shanghai;

            string yanse_useSkill = GameTextManager.white;
            // Any skill other than the plain "普攻" name is shown in yellow and gets the skill
            // label, the description tween, the skill sound and, for the player, a pop-up.
            if (jinengName != "普攻")
            {
                yanse_useSkill = GameTextManager.yellow;
            }


            string name_GColor = GameTextManager.green;
            string name_UColor = GameTextManager.red;

            // attacker "g" is the player and "u" the opponent. Any other value still updates the
            // bars and advances the index, but shows no text or effects.
            if (GameDataManager.gameData_kuangBattle.zhandou[round_current].attacker == "g")//g send hit to u
            {
                me_healthTween.PlayForward();
                // This runs before round_current is advanced, so the damage number comes from the
                // same entry as the text.
                hitEffectTweenStart(1);

                ShowText(GameTextManager.white + "[" + GameTextManager.yellow + round + GameTextManager.white + "]"
                    + name_GColor + nameG
                    + GameTextManager.white + "使用了" + yanse_useSkill + jinengName
                    + GameTextManager.white + "，造成了"
                    + GameTextManager.purple + hurt
                    + GameTextManager.white + "点伤害"
                    + GameTextManager.white);

                if (GameDataManager.gameData_kuangBattle.zhandou[round_current].baoji)
                {
                    me_baojiEffect.gameObject.SetActive(true);
                    me_baojiEffect.PlayForward();
                }
                if (GameDataManager.gameData_kuangBattle.zhandou[round_current].shanbi)
                {
                    me_shanbiEffect.gameObject.SetActive(true);
                    me_shanbiEffect.PlayForward();
                }

                if (jinengName != "普攻")
                {
                    label_jinengUse_me.text = jinengName;
                    label_jinengUseEffect_me.gameObject.SetActive(true);
                    label_jinengUseEffect_me.PlayForward();

                    lable_jinengDes.text = jinengName + ": " + jinengDes;
                    lable_jinengDesEffect.gameObject.SetActive(true);
                    lable_jinengDesEffect.PlayForward();

                    GamePlay_Panel.ShowPopInfo("使用技能：" + GameTextManager.yellow + jinengName);
                    GameSoundManager.playHit_skill(jinengName);
                }
                else
                {
                    GameSoundManager.playHit_me();
                }


                // The skill name must be a key of GameTextManager.skillIndex; the index picks the
                // effect_<index>_ sprite frames played on the side that was hit.
                int index = GameTextManager.skillIndex[jinengName];
                enemy_battleEffect.namePrefix = "effect_" + index + "_";
                enemy_battleEffect.Play();
            }
            else if (GameDataManager.gameData_kuangBattle.zhandou[round_current].attacker == "u")//u send hit to g
            {
                enemy_healthTween.PlayForward();
                // Index 0 uses hitEffectPosition[1], the lower of the two positions.
                hitEffectTweenStart(0);
                ShowText(GameTextManager.white + "[" + GameTextManager.yellow + round + GameTextManager.white + "]"
                    + name_UColor + nameU
                    + GameTextManager.white + "使用了" + yanse_useSkill + jinengName
                    + GameTextManager.white + "，造成了"
                    + GameTextManager.purple + hurt
                    + GameTextManager.white + "点伤害"
                    + GameTextManager.white);

                if (GameDataManager.gameData_kuangBattle.zhandou[round_current].baoji)
                {
                    enemy_baojiEffect.gameObject.SetActive(true);
                    enemy_baojiEffect.PlayForward();
                }
                if (GameDataManager.gameData_kuangBattle.zhandou[round_current].shanbi)
                {
                    enemy_shanbiEffect.gameObject.SetActive(true);
                    enemy_shanbiEffect.PlayForward();
                }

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

                int index = GameTextManager.skillIndex[jinengName];
                me_battleEffect.namePrefix = "effect_" + index + "_";
                me_battleEffect.Play();
            }

            round_current = round_current + 1;

            Invoke("BattleProcess", timeInterval);
            return;

        }

        // After the last entry, g_win 1 becomes a win, 2 a loss and 3 the round-limit loss. Any
        // other value leaves battleStatus at 0, and the chain keeps rescheduling with no further
        // change.
        if (GameDataManager.gameData_kuangBattle.g_win == 1)
        {
            battleStatus = 2;
        }
        else if (GameDataManager.gameData_kuangBattle.g_win == 2)
        {
            battleStatus = 1;
        }
        else if (GameDataManager.gameData_kuangBattle.g_win == 3)
        {
            battleStatus = 3;
        }

        // The result itself is shown by the next call, half a second later.
        Invoke("BattleProcess", timeInterval);
    }

    /// <summary>
    /// Rewinds the tween so the next PlayForward in BattleProcess plays from the start.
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
    /// An index of 1 shows the damage at hitEffectPosition[0] and 0 shows it at
    /// hitEffectPosition[1]; other values do nothing. Nothing is shown once round_current has
    /// passed the end of the list, or while another panel is current.
    /// </summary>
    public void hitEffectTweenStart(int index)
    {
        if (index == 1)
        {
            SetHitEffectPositions();
            if (GameDataManager.gameData_kuangBattle.zhandou != null)
            {
                if (round_current < GameDataManager.gameData_kuangBattle.zhandou.Count)
                {
                    int shanghai = GameDataManager.gameData_kuangBattle.zhandou[round_current].shanghai;
                    if (GamePlay_Panel.currentIndex == 13)
                    {
                        GamePlay_Panel.ShowPopInfoNum("-" + shanghai, hitEffectPosition[0]);
                    }
                }
            }


        }
        else if (index == 0)
        {
            SetHitEffectPositions();
            if (GameDataManager.gameData_kuangBattle.zhandou != null)
            {
                if (round_current < GameDataManager.gameData_kuangBattle.zhandou.Count)
                {
                    int shanghai = GameDataManager.gameData_kuangBattle.zhandou[round_current].shanghai;
                    if (GamePlay_Panel.currentIndex == 13)
                    {
                        GamePlay_Panel.ShowPopInfoNum("-" + shanghai, hitEffectPosition[1]);
                    }
                }
            }

        }
    }


    public void hitEffectTweenEnd()
    {

    }



    /// <summary>
    /// Resets and hides the baoji tweens of both sides together, whichever one finished, so the
    /// next SetActive(true) and PlayForward start from the beginning.
    /// </summary>
    public void baojiEffectTweenEnd()
    {
        me_baojiEffect.ResetToBeginning();
        enemy_baojiEffect.ResetToBeginning();

        me_baojiEffect.gameObject.SetActive(false);
        enemy_baojiEffect.gameObject.SetActive(false);
    }
    public void shanbiEffectTweenEnd()
    {
        me_shanbiEffect.ResetToBeginning();
        enemy_shanbiEffect.ResetToBeginning();

        me_shanbiEffect.gameObject.SetActive(false);
        enemy_shanbiEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same reset-and-hide pattern for the skill-name label on the me side.
    /// </summary>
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

    void ShowText(string temp)
    {
        Buluo_News_Label.AddText(temp);
    }

    void ShowRewardText()
    {
        // Only a non-null, non-empty note is added to the news text.
        if (GameDataManager.gameData_kuangBattle.note != null)
        {
            if (GameDataManager.gameData_kuangBattle.note != "")
            {
                Buluo_News_Label.AddText(GameTextManager.yellow + GameDataManager.gameData_kuangBattle.note);
            }

        }
    }

    /// <summary>
    /// Called by Invoke three seconds after a result; it switches GamePlay_Panel to its
    /// ClickBtn_12_kuang view.
    /// </summary>
    void ResetText()
    {
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_12_kuang();
    }

    /// <summary>
    /// Restarts the intro chain at its search messages, skipping the blank line and the entry
    /// message.
    /// </summary>
    void ResetKuangBattle()
    {
        battlePrepareIndex = 2;
        PrepareBattle();
    }


    void ClickBtn_skip()
    {
        GameSoundManager.playBtn();
        // Skipping moves round_current to the list length, so the next BattleProcess step goes
        // straight to the g_win check. A second click in the same fight only plays the sound.
        if (isInBattle && !isSkipBtnClicked)
        {

            if (GameDataManager.gameData_kuangBattle.zhandou != null)
            {
                round_current = GameDataManager.gameData_kuangBattle.zhandou.Count;
            }

            ShowText(GameTextManager.blue + "跳过战斗");
            isSkipBtnClicked = true;
        }
    }

    void ClickBtn_qq()
    {
        GameSoundManager.playBtn();
    }

    void ClickBtn_quit()
    {
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_12_kuang();
    }

    void ClickBtn_choose()
    {
        GameSoundManager.playBtn();
        // Both flags mark the following map and search replies as started by the player.
        isGetmapOrderSendByPlayer = true;
        isDaguaiOrderSendByPlayer = true;
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());
    } 


    public void RefreshMap_failToSearchMonster()
    {
        // Lets Update resume searching at its next interval.
        isInBattle = false;
    }
    public void RefreshMap()
    {
        // On failure only the map lookup runs and mapNameStr is updated; no fight starts.
        if (!GameDataManager.gameData_kuangBattle.success)
        {
            round_current = 0;
            // gameData_getMap must hold an entry at this index with at least one monster, because
            // guai[guaiIndex] is read even when no id matches.
            int mapIndex = GameDataManager.GetMapId_daguai();
            int guaiIndex = 0;
            // If no monster id matches, guaiIndex stays 0 and the first monster is used.
            for (int i = 0; i < GameDataManager.gameData_getMap[mapIndex].guai.Count; i++)
            {
                if (GameDataManager.gameData_getMap[mapIndex].guai[i].id == GameDataManager.GetGuaiId_daguai())
                {
                    guaiIndex = i;
                }
            }
            mapNameStr = GameDataManager.gameData_getMap[mapIndex].name;
            var enemyTemp = GameDataManager.gameData_getMap[mapIndex].guai[guaiIndex];

            mapName.text = "矿区争夺战";
        }
        else if (GameDataManager.gameData_kuangBattle.success)
        {
            round_current = 0;
            // Makes this panel current again and re-enables battle news before the fight begins.
            GamePlay_Panel.currentIndex = 13;
            isShowBattleNews = true;

            #region 只显示 普通mapId数据
            int mapIndex = GameDataManager.GetMapId_daguai();
            int guaiIndex = 0;
            for (int i = 0; i < GameDataManager.gameData_getMap[mapIndex].guai.Count; i++)
            {
                if (GameDataManager.gameData_getMap[mapIndex].guai[i].id == GameDataManager.GetGuaiId_daguai())
                {
                    guaiIndex = i;
                    mapGuaiId_current = GameDataManager.gameData_getMap[mapIndex].guai[i].id;
                }
            }
            mapNameStr = GameDataManager.gameData_getMap[mapIndex].name;
            var enemyTemp = GameDataManager.gameData_getMap[mapIndex].guai[guaiIndex];
            #endregion


            mapName.text = "矿区争夺战";

            obj_enemy_texture[0].SetActive(true);
            // Starts playback if the reply includes a zhandou list.
            SetBattleInfo();
        }


    }




    void ShowRewardPopUI()
    {

    }

    public void RefreshUI_hide()
    {
        // Only toggles the static flag; no widget changes here.
        isShowBattleNews = false;
    }
    public void RefreshUI_show()
    {
        isShowBattleNews = true;
    }

    public UILabel label_level, label_coinNum, label_diamondNum;

    public GameObject Obj_expBar;
    public void RefreshRoleStatus()
    {
        label_tili.text = "体力：" + GameDataManager.gameData_getrolestatus.tili;


        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin + "";
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond + "";

    }
    void RefreshUIData()
    {
        // Only requests new data; the labels and the experience bar change when RefreshRoleStatus
        // and RefreshExpBar run.
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());
    }

    public void RefreshExpBar()
    {
        // gameData_getpercent is read as a percentage, so 45 scales the bar to 0.45.
        Obj_expBar.transform.localScale = new Vector3(GameDataManager.gameData_getpercent / 100f, 1, 1);
        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin + "";
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond + "";
    }

    int battlePrepareIndex;
    /// <summary>
    /// Each step prints one line and schedules the next step one second later. Step 0 prints a
    /// blank line, 1 the entry message, and 2 and 3 the search message. Step 4 clears isInBattle
    /// and moves to 5, which enables searching in Update. A value of 5 or more does nothing.
    /// </summary>
    void PrepareBattle()
    {
        if (battlePrepareIndex == 0)
        {
            ShowText("");
            battlePrepareIndex++;
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 1)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "进入了矿区");
            battlePrepareIndex++;
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 2)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在努力寻找守矿者中...");
            battlePrepareIndex++;
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 3)
        {
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在努力寻找守矿者中...");
            battlePrepareIndex++;
            Invoke("PrepareBattle", 1);
        }
        else if (battlePrepareIndex == 4)
        {
            isInBattle = false;
            battlePrepareIndex++;
        }
    }

    /// <summary>
    /// Index of the entry to fight, sent with each search order; it is 0 until SetInfo is called.
    /// </summary>
    int kuangIndex;
    public void SetInfo(int index)
    {
        kuangIndex = index;//传入打哪一个矿
    }
}
