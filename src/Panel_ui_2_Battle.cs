/*
 * Runs the battle panel's loop of searching, fighting and showing rewards, driven by server data
 * held in GameDataManager. Start wires each button to a handler by method name and requests map,
 * role and percent data. While no battle or choice is pending and tab 0 is shown, Update sends a
 * daguai order every timeSearch seconds. RefreshMap reads the result, shows the monster's image
 * and calls SetBattleInfo, which starts a chain of BattleProcess calls, each rescheduled with
 * Invoke. Each call replays one zhandou entry until the outcome from g_win is shown; clearing
 * isInBattle then lets Update search again.
 */
using UnityEngine;

public class Panel_ui_2_Battle : MonoBehaviour {
    public UIButton btn_choose;//挑选地图按钮
    public UIButton btn_skip;//跳过按钮

    public UIButton btn_qq;//qq按钮

    /// <summary>
    /// Set true by ClickBtn_skip so a battle can be skipped only once; Start and SetBattleInfo put
    /// it back to false.
    /// </summary>
    private bool isSkipBtnClicked;
    public UILabel mapName;//地图名称
    public UILabel label_tili;//体力值
    /// <summary>
    /// Static, so it outlives this panel: RefreshMap writes it, Start copies it into mapName, and
    /// Update puts it in the search message.
    /// </summary>
    public static string mapNameStr;

    /// <summary>
    /// Holds the Android activity fetched in ClickBtn_qq; it is not read anywhere else in this
    /// class.
    /// </summary>
    AndroidJavaObject jo;

    /// <summary>
    /// Set only inside BattleProcess from g_win (1 gives 2, 2 gives 1, 3 gives 3). The following
    /// BattleProcess call sees the nonzero value, prints the outcome and ends the chain.
    /// </summary>
    private static int battleStatus; //0:初始化 1:battle战败 2:battle胜利 3:战斗回合超出

    private string enemy_name;//敌人名称
    public GameObject obj_enemy;//敌人
    public GameObject[] obj_enemy_texture;//敌人
    /// <summary>
    /// RefreshMap switches the enemy image only when this differs from mapGuaiId_previous. Both
    /// start at 0, so a first monster with id 0 leaves the images as the scene set them.
    /// </summary>
    private int mapGuaiId_current;
    private int mapGuaiId_previous;
    private int enemy_amount = 1;//敌人数量

    public Transform enemy_health_bar;//敌人血量条
    public Transform enemy_mana_bar;//敌人蓝量条
    public UILabel enemy_nameLabel;//敌人名称Label

    public TweenPosition enemy_healthTween;//敌人血量条Tween
    public TweenAlpha enemy_hitEffect;//敌人受击效果Tween
    public TweenAlpha enemy_baojiEffect;//敌人暴击效果Tween
    public TweenAlpha enemy_shanbiEffect;//敌人闪避效果Tween

    private string me_name;  //玩家名称  

    public Transform me_health_bar;//玩家血量条
    public Transform me_mana_bar;//玩家蓝量条
    public UILabel me_nameLabel; //玩家名称Label

    public TweenPosition me_healthTween;//玩家血量条Tween
    public TweenAlpha me_hitEffect;//玩家受击效果Tween
    public TweenAlpha me_baojiEffect;//玩家暴击效果Tween
    public TweenAlpha me_shanbiEffect;//玩家闪避效果Tween

    public TweenAlpha label_jinengUseEffect_me;//玩家技能使用特效Tween
    public TweenAlpha label_jinengUseEffect_enmey;//敌人技能使用特效Tween
    public TweenAlpha lable_jinengDesEffect;//技能描述Tween
    public UILabel label_jinengUse_me;
    public UILabel label_jinengUse_enmey;
    public UILabel lable_jinengDes;
    /// <summary>
    /// Screen positions for the floating damage numbers: index 0 for the "g" attacker branch, index
    /// 1 for the "u" branch. SetHitEffectPositions fills it.
    /// </summary>
    private Vector3[] hitEffectPosition;

    public UISpriteAnimation me_battleEffect;//玩家战斗特效
    public UISpriteAnimation enemy_battleEffect;//怪物的战斗特效

    public GameObject ChooseMap_Panel;//选择地图prefab
    public GameObject ChooseMapMonster_Panel;//地图选择怪物prefab

    /// <summary>
    /// Seconds between automatic daguai orders in Update. Start overwrites any Inspector value with
    /// 3.
    /// </summary>
    public int timeSearch;//战斗查找间隔时间

    public static bool isInBattle;//是否在战斗中
    public static bool isChooseBtnClicked;//是否点击了挑选怪按钮

    /// <summary>
    /// time_previous holds the time of the last automatic search. Update compares it with
    /// time_current, which it refreshes only while idle.
    /// </summary>
    private float time_current;
    private float time_previous;

    /// <summary>
    /// Start sends the first getmap with this flag false; ClickBtn_choose sets it true before
    /// sending its own getmap.
    /// </summary>
    public static bool isGetmapOrderSendByPlayer;//用户是否发送了getmap(获取怪物信息)指令
    public static bool isDaguaiOrderSendByPlayer;//用户是否发送了Daguai指令
    public static bool isShowBattleNews;//是否在战斗panel的BattleNews中进行跳字

    public GameObject Obj_expBar;//经验条
    public UILabel label_level;//玩家Label
    public UILabel label_coinNum;//金币数量Label
    public UILabel label_diamondNum;//钻石数量Label

    public static bool isPVP;//是否点击pvp
    public UIButton btn_pvp;
    public GameObject obj_pvp_enter;//pvp进入
    public UIButton btn_pvp_enter;//pvp进入
    public UIButton btn_pvp_close;//pvp关闭

    public static bool isKuang;//是否狂气
    public UIButton btn_kuang;
    public UIButton btn_mail;

    private GameMusicManager gameMusicManager;

    public UIButton btn_setting;
    public GameObject obj_setting;
    public UIButton btn_setting_close_1;
    public UIButton btn_setting_close_2;
    public UIButton btn_setting_1_autoBattle;
    public GameObject obj_setting_1_autoBattle_check;
    public UIButton btn_setting_2_playMusic;
    public GameObject obj_setting_2_playMusic_check;
    public UIButton btn_setting_3_playSound;
    public GameObject obj_setting_3_playSound_check;
    public UIButton btn_setting_4_yijianfenjie;
    public GameObject obj_setting_4_yijianfenjie_check;

    // Use this for initialization
    void Start () {
        // Setting both times to the current Time.time means the first automatic search goes out
        // only after more than 3 seconds.
        timeSearch = 3;
        isInBattle = false;
        isChooseBtnClicked = false;
        time_current = Time.time;
        time_previous = time_current;

        // GetComponent is called on the result of Find, so a scene without an object named
        // "GameMusicManager" fails here. The music toggle needs this reference.
        gameMusicManager = GameObject.Find("GameMusicManager").GetComponent<GameMusicManager>();

        SetHitEffectPositions();

        //添加btn事件
        EventDelegate eventDelegate_choose = new EventDelegate(this, "ClickBtn_choose");
        // EventDelegate binds to the handler by its string name, so renaming a ClickBtn_ method
        // without changing its string here breaks that button. Both close buttons further down
        // share ClickBtn_setting_close.
        btn_choose.onClick.Add(eventDelegate_choose);
        EventDelegate eventDelegate_skip = new EventDelegate(this, "ClickBtn_skip");
        btn_skip.onClick.Add(eventDelegate_skip);
        EventDelegate eventDelegate_qq = new EventDelegate(this, "ClickBtn_qq");
        btn_qq.onClick.Add(eventDelegate_qq);
        EventDelegate eventDelegate_pvp = new EventDelegate(this, "ClickBtn_pvp");
        btn_pvp.onClick.Add(eventDelegate_pvp);
        EventDelegate eventDelegate_pvp_enter = new EventDelegate(this, "ClickBtn_pvp_enter");
        btn_pvp_enter.onClick.Add(eventDelegate_pvp_enter);
        EventDelegate eventDelegate_pvp_close = new EventDelegate(this, "ClickBtn_pvp_close");
        btn_pvp_close.onClick.Add(eventDelegate_pvp_close);
        EventDelegate eventDelegate_kuang = new EventDelegate(this, "ClickBtn_kuang");
        btn_kuang.onClick.Add(eventDelegate_kuang);
        EventDelegate eventDelegate_mail = new EventDelegate(this, "ClickBtn_mail");
        btn_mail.onClick.Add(eventDelegate_mail);
        EventDelegate eventDelegate_setting = new EventDelegate(this, "ClickBtn_setting");
        btn_setting.onClick.Add(eventDelegate_setting);
        EventDelegate eventDelegate_setting_close_1 = new EventDelegate(this, "ClickBtn_setting_close");
        btn_setting_close_1.onClick.Add(eventDelegate_setting_close_1);
        EventDelegate eventDelegate_setting_close_2 = new EventDelegate(this, "ClickBtn_setting_close");
        btn_setting_close_2.onClick.Add(eventDelegate_setting_close_2);
        EventDelegate eventDelegate_setting_1_autoBattle = new EventDelegate(this, "ClickBtn_setting_1_autoBattle");
        btn_setting_1_autoBattle.onClick.Add(eventDelegate_setting_1_autoBattle);
        EventDelegate eventDelegate_setting_2_playMusic = new EventDelegate(this, "ClickBtn_setting_2_playMusic");
        btn_setting_2_playMusic.onClick.Add(eventDelegate_setting_2_playMusic);
        EventDelegate eventDelegate_setting_3_playSound = new EventDelegate(this, "ClickBtn_setting_3_playSound");
        btn_setting_3_playSound.onClick.Add(eventDelegate_setting_3_playSound);
        EventDelegate eventDelegate_setting_4_yijianfenjie = new EventDelegate(this, "ClickBtn_setting_4_yijianfenjie");
        btn_setting_4_yijianfenjie.onClick.Add(eventDelegate_setting_4_yijianfenjie);

        // Shows the map name kept in the static field from earlier RefreshMap calls, before any
        // new map data arrives.
        mapName.text = mapNameStr;

        me_nameLabel.text = GameDataManager.GetUserAccount();

        isGetmapOrderSendByPlayer = false;
        // isGetmapOrderSendByPlayer is cleared just before this call, which marks this getmap as
        // the automatic one and not a ClickBtn_choose request.
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());

        isShowBattleNews = true;
        isSkipBtnClicked = false; //是否点击了跳过战斗

        // The level label stays blank until RefreshRoleStatus or RefreshExpBar fills it from role
        // status data.
        label_level.text = "";
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());

        // BattleProcess later turns skill names into effect sprite numbers through
        // GameTextManager.skillIndex; this call runs before any battle can start.
        GameTextManager.Set_skillIndex();
    }

    /// <summary>
    /// Rebuilds the array each time it is called. hitEffectTweenStart calls it before every
    /// floating number.
    /// </summary>
    private void SetHitEffectPositions() {
        hitEffectPosition = new Vector3[2];
        hitEffectPosition[0] = new Vector3(-140, 240, 0);
        hitEffectPosition[1] = new Vector3(-140, -90, 0);
    }

    /// <summary>
    /// Index into zhandou, not the round number shown to the player. Each displayed round spans two
    /// entries, so current_round = round_current / 2 + 1.
    /// </summary>
    private int round_current=1;
    private int totalNum = 2;
    /// <summary>
    /// Seconds between successive BattleProcess calls, so each zhandou entry stays on screen this
    /// long.
    /// </summary>
    private float timeInterval = 0.5f;//每回合间隔时间

    /// <summary>
    /// Resets both sides to full bars, sets the name labels and rewinds round_current to 0 and
    /// battleStatus to 0, so a new replay starts from the first zhandou entry.
    /// </summary>
    private void SetBattleInformation() {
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

    public void SetBattleInfo() {
        // Does nothing unless the daguai result succeeded and has a zhandou list. In that case
        // isInBattle stays as it was and no replay is scheduled.
        if (GameDataManager.gameData_daguai.success && GameDataManager.gameData_daguai.zhandou != null) {
            isInBattle = true;
            isSkipBtnClicked = false;
            enemy_name = GameDataManager.gameData_daguai.init_guai_name;
            ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "找到" + GameTextManager.red + enemy_name + GameTextManager.white + "了，准备战斗");

            obj_enemy.SetActive(true);
            SetBattleInformation();
            battleStatus = 0;
            // Schedules the first replay step timeInterval seconds later. From here BattleProcess
            // reschedules itself until the outcome is shown.
            Invoke("BattleProcess", timeInterval);
        }
    }

    //战斗过程
    private void BattleProcess() {
        // With auto battle on (1), the first step skips the battle. ClickBtn_skip moves
        // round_current to zhandou.Count, so this same call falls into the branch that reads
        // g_win. The result then prints on the next step, which comes 0.5 s later, about 1 s after
        // SetBattleInfo.
        if (isInBattle && isSkipBtnClicked == false && GameDataManager.GetAutoBattle() == 1) {
            ClickBtn_skip();
        }

        // Final step: prints the outcome and requests fresh role data. It schedules no further
        // Invoke, so the chain stops here.
        if (battleStatus == 1 || battleStatus == 2 || battleStatus == 3) {
            if (battleStatus == 1) {
                ShowText(GameTextManager.red + "战斗结束：战斗失败");
                RefreshUIData();
                Invoke("ResetText", 1);
            } else if (battleStatus == 2) {
                ShowText(GameTextManager.green + "战斗结束：战斗胜利");
                ShowRewardText();
                // The win text and reward lines always go to the news label, but the reward popup
                // appears only while tab 0 of GamePlay_Panel is shown.
                if (GamePlay_Panel.currentIndex == 0) {
                    ShowRewardPopUI();
                }
                RefreshUIData();
                Invoke("ResetText", 1);
            } else if (battleStatus == 3) {
                ShowText(GameTextManager.red + "战斗结束：回合数太多体力不支，战斗失败");
                RefreshUIData();
                Invoke("ResetText", 1);
            }

            // Lets Update search again. time_previous still holds the last search time, so after a
            // battle longer than timeSearch the next order goes out on the first idle frame.
            isInBattle = false;

            return;
        }

        if (GameDataManager.gameData_daguai.zhandou != null) {
            //未达到怪物一方血量条为0时继续战斗
            if (round_current < GameDataManager.gameData_daguai.zhandou.Count) {
                //知道gameData_daguai.zhandou.Count就不会出现越界的情况
                //当g_hp或g_mp<0时剩余HP和MP置为0，该概率很小可以忽略
                int current_round = round_current / 2 + 1;
                int me_hp_current = GameDataManager.gameData_daguai.zhandou[round_current].g_hp;
                int me_mp_current = GameDataManager.gameData_daguai.zhandou[round_current].g_mp;
                int enemy_hp_current = GameDataManager.gameData_daguai.zhandou[round_current].u_hp;
                int enemy_mp_current = GameDataManager.gameData_daguai.zhandou[round_current].u_mp;

                int me_hp_total = GameDataManager.gameData_daguai.init_me_hp;
                int me_mp_total = GameDataManager.gameData_daguai.init_me_mp;
                int enemy_hp_total = GameDataManager.gameData_daguai.init_guai_hp;
                int enemy_mp_total = GameDataManager.gameData_daguai.init_guai_mp;

                // Negative values are clamped to 0, and when a current value exceeds its initial
                // total the total is raised to match. Either way each bar fraction stays between 0
                // and 1. Example: hp 120 with init_me_hp 100 gives total 120 and a full bar.
                if (me_hp_current < 0) {
                    me_hp_current = 0;
                }
                if (me_mp_current < 0) {
                    me_mp_current = 0;
                }
                if (me_hp_current > me_hp_total) {
                    me_hp_total = me_hp_current;
                }
                if (me_mp_current > me_mp_total) {
                    me_mp_total = me_mp_current;
                }
                if (enemy_hp_current < 0) {
                    enemy_hp_current = 0;
                }
                if (enemy_mp_current < 0) {
                    enemy_mp_current = 0;
                }
                if (enemy_hp_current > enemy_hp_total) {
                    enemy_hp_total = enemy_hp_current;
                }
                if (enemy_mp_current > enemy_mp_total) {
                    enemy_mp_total = enemy_mp_current;
                }

                // The bar width is the x scale. Example: 30 hp of 120 gives 0.25.
                me_health_bar.localScale = new Vector3((float)me_hp_current / me_hp_total, 1, 1);
                me_mana_bar.localScale = new Vector3((float)me_mp_current / me_mp_total, 1, 1);

                enemy_health_bar.localScale = new Vector3((float)enemy_hp_current / (enemy_hp_total), 1, 1);
                enemy_mana_bar.localScale = new Vector3((float)enemy_mp_current / (enemy_mp_total), 1, 1);

                // These locals hide the fields of the same names; the fields are not changed here.
                string me_name = GameDataManager.GetUserAccount();
                string enemy_name = GameDataManager.gameData_daguai.init_guai_name;
                string skill_name = GameDataManager.gameData_daguai.zhandou[round_current].jineng_name;
                string skill_des = GameDataManager.gameData_daguai.zhandou[round_current].jineng_des;
                int hurt = GameDataManager.gameData_daguai.zhandou[round_current].shanghai;

                string skillColor = GameTextManager.white;
                // Only the exact name "普攻" counts as a plain attack. Any other name is shown in
                // yellow and gets the skill label, description and skill sound.
                if (skill_name != "普攻") {
                    skillColor = GameTextManager.yellow;
                }

                string meColor = GameTextManager.green;
                string enemyColor = GameTextManager.red;
                // "g" entries are the player's actions and "u" entries the enemy's. An entry with
                // any other attacker shows nothing, but round_current still advances.
                if (GameDataManager.gameData_daguai.zhandou[round_current].attacker == "g") {
                    //形如[3]张三使用了技能，造成了50点伤害
                    me_healthTween.PlayForward();
                    // Passing 1 floats this entry's shanghai at hitEffectPosition[0]. The number
                    // shows only while tab 0 is active.
                    hitEffectTweenStart(1);
                    ShowText(GameTextManager.white + "[" + GameTextManager.yellow + current_round + GameTextManager.white + "]" + meColor + me_name + GameTextManager.white + "使用了" + skillColor + skill_name + GameTextManager.white + "，造成了" + GameTextManager.purple + hurt + GameTextManager.white + "点伤害" + GameTextManager.white);

                    // Crit (baoji) and dodge (shanbi) effects are turned on and played on the side
                    // of the entry's attacker. baojiEffectTweenEnd and shanbiEffectTweenEnd turn
                    // them off again.
                    if (GameDataManager.gameData_daguai.zhandou[round_current].baoji) {
                        me_baojiEffect.gameObject.SetActive(true);
                        me_baojiEffect.PlayForward();
                    }
                    if (GameDataManager.gameData_daguai.zhandou[round_current].shanbi) {
                        me_shanbiEffect.gameObject.SetActive(true);
                        me_shanbiEffect.PlayForward();
                    }

                    if (skill_name != "普攻") {

                        label_jinengUse_me.text = skill_name;
                        label_jinengUseEffect_me.gameObject.SetActive(true);
                        label_jinengUseEffect_me.PlayForward();

                        lable_jinengDes.text = skill_name + ": " + skill_des;
                        lable_jinengDesEffect.gameObject.SetActive(true);
                        lable_jinengDesEffect.PlayForward();

                        GamePlay_Panel.ShowPopInfo("使用技能：" + GameTextManager.yellow + skill_name);

                        GameSoundManager.playHit_skill(skill_name);
                    } else {
                        GameSoundManager.playHit_me();
                    }

                    // The skill's index picks the sprite set on the opposite side's animation.
                    // Example: index 4 gives the prefix "effect_4_". A plain attack is looked up
                    // too, so "普攻" must also have an entry in skillIndex.
                    int index = GameTextManager.skillIndex[skill_name];
                    enemy_battleEffect.namePrefix = "effect_" + index + "_";
                    enemy_battleEffect.Play();

                } else if (GameDataManager.gameData_daguai.zhandou[round_current].attacker == "u") {
                    //形如[3]张三使用了技能，造成了50点伤害
                    enemy_healthTween.PlayForward();
                    // Passing 0 floats this entry's shanghai at hitEffectPosition[1].
                    hitEffectTweenStart(0);
                    ShowText(GameTextManager.white + "[" + GameTextManager.yellow + current_round + GameTextManager.white + "]" + enemyColor + enemy_name + GameTextManager.white + "使用了" + skillColor + skill_name + GameTextManager.white + "，造成了" + GameTextManager.purple + hurt + GameTextManager.white + "点伤害" + GameTextManager.white);

                    if (GameDataManager.gameData_daguai.zhandou[round_current].baoji) {
                        enemy_baojiEffect.gameObject.SetActive(true);
                        enemy_baojiEffect.PlayForward();
                    }
                    if (GameDataManager.gameData_daguai.zhandou[round_current].shanbi) {
                        enemy_shanbiEffect.gameObject.SetActive(true);
                        enemy_shanbiEffect.PlayForward();
                    }

                    if (skill_name != "普攻") {

                        label_jinengUse_enmey.text = skill_name;
                        label_jinengUseEffect_enmey.gameObject.SetActive(true);
                        label_jinengUseEffect_enmey.PlayForward();

                        // Both sides share a single description label, so a new skill's text
                        // replaces any description still on screen.
                        lable_jinengDes.text = skill_name + ": " + skill_des;
                        lable_jinengDesEffect.gameObject.SetActive(true);
                        lable_jinengDesEffect.PlayForward();

                        GameSoundManager.playHit_skill(skill_name);
                    } else {
                        GameSoundManager.playHit_enemy();
                    }

                    int index = GameTextManager.skillIndex[skill_name];
                    me_battleEffect.namePrefix = "effect_" + index + "_";
                    me_battleEffect.Play();
                }

                // Moves to the next entry and schedules the next step. The return keeps this call
                // from reaching the outcome branch.
                round_current++;
                Invoke("BattleProcess", timeInterval);
                return;
            } else {
                // All entries have been shown: g_win chooses win (1), loss (2) or too many rounds
                // (3). The next step prints the matching text.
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

    /// <summary>
    /// Rewinds the tween so the next PlayForward in BattleProcess plays from the start; the method
    /// is public so a tween can call it when it finishes.
    /// </summary>
    public void meHealthTweenEnd() {
        me_healthTween.ResetToBeginning();
    }

    public void enemyHealthTweenEnd_1() {
        enemy_healthTween.ResetToBeginning();
    }

    //特效开始跳字
    public void hitEffectTweenStart(int index) {
        // Index 1 is passed from the "g" branch and floats the number at hitEffectPosition[0],
        // (-140, 240). Index 0 is passed from the "u" branch and uses hitEffectPosition[1], (-140,
        // -90).
        if (index == 1) {
            // The positions are rebuilt each time, so anything that changes hitEffectPosition
            // between hits is overwritten.
            SetHitEffectPositions();
            //表示玩家受到伤害
            if (GameDataManager.gameData_daguai.zhandou != null && round_current < GameDataManager.gameData_daguai.zhandou.Count && GamePlay_Panel.currentIndex == 0) {
                // Reads the damage of the entry at round_current before BattleProcess increments
                // it, so the number matches the line just printed.
                int num = GameDataManager.gameData_daguai.zhandou[round_current].shanghai;
                if (GamePlay_Panel.currentIndex == 0) {
                    GamePlay_Panel.ShowPopInfoNum("-" + num , hitEffectPosition[0]);
                }
            }
        } else if (index == 0) {
            SetHitEffectPositions();
            //表示怪物受到伤害
            if (GameDataManager.gameData_daguai.zhandou != null && round_current < GameDataManager.gameData_daguai.zhandou.Count && GamePlay_Panel.currentIndex == 0) {
                int num = GameDataManager.gameData_daguai.zhandou[round_current].shanghai;
                if (GamePlay_Panel.currentIndex == 0) {
                    GamePlay_Panel.ShowPopInfoNum("-" + num, hitEffectPosition[1]);
                }
            }
        }
    }

    //特效结束跳字
    public void hitEffectTweenEnd() {
    }

    //暴击结束
    public void baojiEffectTweenEnd() {
        // Rewinds and hides both sides' crit effects together, whichever one finished, so each
        // starts hidden and from the beginning the next time it is set active.
        me_baojiEffect.ResetToBeginning();
        enemy_baojiEffect.ResetToBeginning();
        me_baojiEffect.gameObject.SetActive(false);
        enemy_baojiEffect.gameObject.SetActive(false);
    }

    //闪避结束
    public void shanbiEffectTweenEnd() {
        // Same reset as the crit effects, applied to both dodge effects.
        me_shanbiEffect.ResetToBeginning();
        enemy_shanbiEffect.ResetToBeginning();
        me_shanbiEffect.gameObject.SetActive(false);
        enemy_shanbiEffect.gameObject.SetActive(false);
    }

    //玩家技能结束
    public void jineng_me_EffectTweenEnd()
    {
        // Hides the player's skill label once its fade ends; BattleProcess sets it active again
        // before the next skill.
        label_jinengUseEffect_me.ResetToBeginning();
        label_jinengUseEffect_me.gameObject.SetActive(false);
    }
    //敌人技能结束
    public void jineng_enemy_EffectTweenEnd()
    {
        // Hides the enemy's skill label once its fade ends; BattleProcess sets it active again
        // before the next skill.
        label_jinengUseEffect_enmey.ResetToBeginning();
        label_jinengUseEffect_enmey.gameObject.SetActive(false);
    }
    //技能描述结束
    public void jinengDes_EffectTweenEnd()
    {
        // The shared description label is hidden here after either side's skill fade.
        lable_jinengDesEffect.ResetToBeginning();
        lable_jinengDesEffect.gameObject.SetActive(false);
    }

    void ShowText(string temp){
        // All battle text goes through Buluo_News_Label as one line per call.
        Buluo_News_Label.AddText(temp);
    }

    /// <summary>
    /// Prints one news line per gear item, one per other item, then the experience and any note, in
    /// that order, from the jiangli data of the last daguai result.
    /// </summary>
    void ShowRewardText(){
        //显示装备（"绿色获取装备：黄色xxx(绿色装备等级-绿色装备部位)\r\n"）
        if (GameDataManager.gameData_daguai.jiangli.zb != null) {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.zb.Count; i++) {
                GameData_jiangli_zb data = GameDataManager.gameData_daguai.jiangli.zb[i];
                // The rate from skillStr indexes gearRateName and picks the color, and buwei
                // indexes gearTypeName, so both values must fall inside those arrays.
                int rate = GameDataManager.GetZhuangbeiRate(data.skillStr);
                string colorStr = GameDataManager.GetZhuangbeiColor(rate);
                Buluo_News_Label.AddText(GameTextManager.green + "获取装备：" + colorStr + data.name + "(" + GameTextManager.gearRateName[rate] + "-" + GameTextManager.gearTypeName[data.buwei] + ")" + GameTextManager.white);
            }
        }

        //显示道具（"绿色获取道具：白色道具名字\r\n"）
        if (GameDataManager.gameData_daguai.jiangli.daoju != null) {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.daoju.Count; i++) {
                GameData_jiangli_daoju data = GameDataManager.gameData_daguai.jiangli.daoju[i];
                Buluo_News_Label.AddText(GameTextManager.green + "获取道具：" + GameTextManager.white + data.name);
            }
        }

        //显示经验（绿色获取经验：白色xx点）\r\n"）
        if (GameDataManager.gameData_daguai.jiangli.earnExp > 0) {
            // Experience of 0 or less prints nothing.
            Buluo_News_Label.AddText(GameTextManager.green + "获取经验：" + GameTextManager.white + GameDataManager.gameData_daguai.jiangli.earnExp + "点");
        }

        //播放popUI的音效
        if ((GameDataManager.gameData_daguai.jiangli.zb != null && GameDataManager.gameData_daguai.jiangli.zb.Count > 0) || (GameDataManager.gameData_daguai.jiangli.daoju != null && GameDataManager.gameData_daguai.jiangli.daoju.Count > 0)) {
            GameSoundManager.playReward2();
        }

        //显示分解装备内容
        if (GameDataManager.gameData_daguai.note != null && GameDataManager.gameData_daguai.note != "") {
            Buluo_News_Label.AddText(GameTextManager.yellow + GameDataManager.gameData_daguai.note);
            if(GameDataManager.GetAutoYijianfenjie() == 1){
                GameWWWManager.Order_yijianfenjie(GameDataManager.GetUserId(), 1);
            }

        }
    }

    void ResetText(){
        
    }

    //==================================================================================================
    //=================================跳过战斗按钮=====================================================
    //==================================================================================================
    private void ClickBtn_skip() {    //跳过战斗按钮被点击
        // Skips by moving round_current to zhandou.Count, so the next BattleProcess step reads
        // g_win at once. Example: 10 entries while at entry 3 jumps straight to 10. Outside a
        // battle, or on a second press, only the click sound plays.
        GameSoundManager.playBtn();
        if (isInBattle && isSkipBtnClicked == false) {
            if (GameDataManager.gameData_daguai.zhandou != null) {
                round_current = GameDataManager.gameData_daguai.zhandou.Count;
            }
            ShowText(GameTextManager.blue + "跳过战斗");
            isSkipBtnClicked = true;
        }
    }

    //==================================================================================================
    //==============================加入会员QQ按钮被点击================================================
    //==================================================================================================
    private void ClickBtn_qq() {    //加入会员QQ按钮被点击
        GameSoundManager.playBtn();

        // Uses Unity's Android bridge: it takes UnityPlayer.currentActivity and passes it, with a
        // fixed URI, to a static joinQQGroup method on an app class.
        AndroidJavaClass ajcJoinQQgroup = new AndroidJavaClass("com.taldatec.mytiaozhuan.appMainActivity");
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ShowText("进入官方QQ群号：100000001 获取攻略和进群礼包");

        jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        ajcJoinQQgroup.CallStatic("joinQQGroup", jo, "mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26jump_from%3Dwebapi%26k%3DYOUR_QQ_GROUP_KEY");
    }

    //==================================================================================================
    //==============================狂气按钮被点击================================================
    //==================================================================================================
    private void ClickBtn_kuang(){
        GameSoundManager.playBtn();
        // isKuang is set before GamePlay_Panel takes over, so code running in that call can
        // already see it.
        isKuang = true;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_12_kuang();
    }

    //==================================================================================================
    //==============================邮箱界面被点击================================================
    //==================================================================================================
    private void ClickBtn_mail(){
        GameSoundManager.playBtn();
        // Only plays the click sound and hands off to GamePlay_Panel, which it looks up by object
        // name.
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_14_mail();
    }

    //==================================================================================================
    //==============================设置按钮被点击================================================
    //==================================================================================================
    private void ClickBtn_setting(){
        GameSoundManager.playBtn();
        // Opens the settings panel with each check mark matching its stored value. Music and sound
        // use 0 for on (check shown), while auto battle and yijianfenjie use 1 for on. A stored
        // value other than 0 or 1 leaves that check as it was.
        obj_setting.gameObject.SetActive(true);

        if(GameDataManager.GetAutoBattle() == 0){
            obj_setting_1_autoBattle_check.gameObject.SetActive(false);
        } else if(GameDataManager.GetAutoBattle() == 1){
            obj_setting_1_autoBattle_check.gameObject.SetActive(true);
        }

        if(GameDataManager.GetMusicStatus() == 0){
            obj_setting_2_playMusic_check.gameObject.SetActive(true);
        } else if(GameDataManager.GetMusicStatus() == 1){
            obj_setting_2_playMusic_check.gameObject.SetActive(false);
        }

        if(GameDataManager.GetSoundStatus() == 0){
            obj_setting_3_playSound_check.gameObject.SetActive(true);
        } else if(GameDataManager.GetSoundStatus() == 1){
            obj_setting_3_playSound_check.gameObject.SetActive(false);
        }

        if(GameDataManager.GetAutoYijianfenjie() == 0){
            obj_setting_4_yijianfenjie_check.gameObject.SetActive(false);
        } else if(GameDataManager.GetAutoYijianfenjie() == 1){
            obj_setting_4_yijianfenjie_check.gameObject.SetActive(true);
        }
    }
    private void ClickBtn_setting_close() {
        GameSoundManager.playBtn();
        // One handler serves both close buttons; it only hides the settings panel.
        obj_setting.gameObject.SetActive(false);
    }
    private void ClickBtn_setting_1_autoBattle() {
        GameSoundManager.playBtn();
        // Flips the stored value between 0 and 1 and updates the check mark. BattleProcess reads
        // this value at each step, so a change takes effect in a battle already running.
        if(GameDataManager.GetAutoBattle() == 0){
            GameDataManager.SetAutoBattle(1);
            obj_setting_1_autoBattle_check.gameObject.SetActive(true);
        } else if(GameDataManager.GetAutoBattle() == 1){
            GameDataManager.SetAutoBattle(0);
            obj_setting_1_autoBattle_check.gameObject.SetActive(false);
        }

    }
    private void ClickBtn_setting_2_playMusic() {
        GameSoundManager.playBtn();
        // 0 means music is on: switching to 1 stops the background music and hides the check.
        // Switching back restarts the music through the gameMusicManager found in Start.
        if(GameDataManager.GetMusicStatus() == 0){
            GameDataManager.SetMusicStatus(1);
            gameMusicManager.StopBackgroundMusic();
            obj_setting_2_playMusic_check.gameObject.SetActive(false);
        } else if(GameDataManager.GetMusicStatus() == 1){
            GameDataManager.SetMusicStatus(0);
            gameMusicManager.PlayBackgroundMusic();
            obj_setting_2_playMusic_check.gameObject.SetActive(true);
        }
    }
    private void ClickBtn_setting_3_playSound() {
        GameSoundManager.playBtn();
        // Same inverted meaning as music, 0 for on. Only the stored value and the check change
        // here; nothing else is called.
        if(GameDataManager.GetSoundStatus() == 0){
            GameDataManager.SetSoundStatus(1);
            obj_setting_3_playSound_check.gameObject.SetActive(false);
        } else if(GameDataManager.GetSoundStatus() == 1){
            GameDataManager.SetSoundStatus(0);
            obj_setting_3_playSound_check.gameObject.SetActive(true);
        }
    }
    private void ClickBtn_setting_4_yijianfenjie() {
        GameSoundManager.playBtn();
        // Only the stored value and its check mark change. ShowRewardText reads the value after a
        // win that has a note.
        if(GameDataManager.GetAutoYijianfenjie() == 0){
            GameDataManager.SetAutoYijianfenjie(1);
            obj_setting_4_yijianfenjie_check.gameObject.SetActive(true);
        } else if(GameDataManager.GetAutoYijianfenjie() == 1){
            GameDataManager.SetAutoYijianfenjie(0);
            obj_setting_4_yijianfenjie_check.gameObject.SetActive(false);
        }
    }

    //==================================================================================================
    //=================================竞技按钮=========================================================
    //==================================================================================================
    private void ClickBtn_pvp() {    //竞技按钮被点击
        GameSoundManager.playBtn();
        // Only shows the enter dialog; isPVP is set when the player confirms with
        // ClickBtn_pvp_enter.
        obj_pvp_enter.SetActive(true);
    }
    private void ClickBtn_pvp_enter() {    //竞技进入区按钮被点击
        GameSoundManager.playBtn();
        // Sets isPVP before GamePlay_Panel's pvp handler runs, so that handler can read it.
        isPVP = true;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_11_pvp();
    }
    private void ClickBtn_pvp_close() {    //竞技进入区关闭按钮被点击
        GameSoundManager.playBtn();
        isPVP = false;
        obj_pvp_enter.SetActive(false);
    }

    //==================================================================================================
    //=================================挑选怪物按钮==========1==========================================
    //==================================================================================================
    private void ClickBtn_choose() {    //选择怪物按钮被点击
        GameSoundManager.playBtn();
        // Setting isChooseBtnClicked pauses Update's automatic search. In the code shown, Start
        // and RefreshMap_failToSearchMonster are the places that clear it.
        isGetmapOrderSendByPlayer = true;
        isDaguaiOrderSendByPlayer = true;
        isChooseBtnClicked = true;
        GameWWWManager.Order_getmap(GameDataManager.GetUserId());
    }
    public void ShowMap() {
        // Creates the map chooser under this panel's parent. It is then scaled to 1.4 and moved to
        // (381, -51, 0), replacing the position given to InstantiateUI.
        GameObject temp = UIRootManager.InstantiateUI(ChooseMap_Panel, gameObject.transform.parent.gameObject, gameObject.transform.localPosition);
        temp.SetActive(true);
        temp.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        temp.transform.localPosition = new Vector3(371 + 10, -51, 0);

    }
    public void ShowMapMonster() {
        // Same placement and scale as ShowMap, but for the panel that lists a map's monsters.
        GameObject temp = UIRootManager.InstantiateUI(ChooseMapMonster_Panel, gameObject.transform.parent.gameObject, gameObject.transform.localPosition);
        temp.SetActive(true);
        temp.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        temp.transform.localPosition = new Vector3(371 + 10, -51, 0);
    }

    public void RefreshMap_failToSearchMonster() {
        // Clears both flags that block Update, so automatic searching resumes on the next frame.
        isInBattle = false;
        isChooseBtnClicked = false;
    }

    //刷新地图
    public void RefreshMap() {
        // On failure this only updates the map name. On success it also rewinds the replay,
        // switches to tab 0, turns battle news on, swaps the enemy image and starts the battle.
        if(GameDataManager.gameData_daguai.success == false) {
            round_current = 0;
            int mapId = GameDataManager.GetMapId_daguai();
            int gIndex = 0;
            for(int i = 0; i < GameDataManager.gameData_getMap[mapId].guai.Count; i++) {
                // If several monsters share the id, the last match wins. If none matches, gIndex
                // stays 0, the first monster of the map.
                if(GameDataManager.gameData_getMap[mapId].guai[i].id == GameDataManager.GetGuaiId_daguai()) {
                    gIndex = i;
                }
            }
            mapNameStr = GameDataManager.gameData_getMap[mapId].name;
            GameData_getMap_guai tempGuai = GameDataManager.gameData_getMap[mapId].guai[gIndex];

            mapName.text = mapNameStr;

        } else if(GameDataManager.gameData_daguai.success == true) {
            round_current = 0;
            GamePlay_Panel.currentIndex = 0;
            isShowBattleNews = true;
            int mapId = GameDataManager.GetMapId_daguai();
            int gIndex = 0;
            for(int i = 0; i < GameDataManager.gameData_getMap[mapId].guai.Count; i++) {
                // mapGuaiId_current is set only when a match is found; with no match it keeps the
                // previous monster's id.
                if(GameDataManager.gameData_getMap[mapId].guai[i].id == GameDataManager.GetGuaiId_daguai()) {
                    gIndex = i;
                    mapGuaiId_current = GameDataManager.gameData_getMap[mapId].guai[i].id;
                }
            }
            mapNameStr = GameDataManager.gameData_getMap[mapId].name;
            GameData_getMap_guai tempGuai = GameDataManager.gameData_getMap[mapId].guai[gIndex];
            
            mapName.text = mapNameStr;

            //设置图片
            if(mapGuaiId_current != mapGuaiId_previous){
                mapGuaiId_previous = mapGuaiId_current;
                int index = mapGuaiId_current;
                // The monster id itself is used as the image index and clamped into range.
                // Example: id 7 with 5 images uses the last one, index 4, and id -1 uses index 0.
                // Only the chosen image stays active.
                if(index < 0){
                    index = 0;
                }
                if(index >= obj_enemy_texture.Length){
                    index = obj_enemy_texture.Length-1;
                }
                for (int i = 0; i < obj_enemy_texture.Length; i++){
                    if(i == index){
                        obj_enemy_texture[i].SetActive(true);
                    } else {
                        obj_enemy_texture[i].SetActive(false);
                    }
                }
            }

            SetBattleInfo();
        }

        // Runs for both results, so GamePlay_Panel's info panel is shown even when the search
        // failed.
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().gameInfoPanel.SetActive(true);
    }

    //显示奖励：装备/道具的个数
    private void ShowRewardPopUI(){
        // Builds one popup text from the gear and item lists, with "\r\n" only between entries.
        // Example: 2 gear and 1 item give three lines with no trailing break, and a count of 3.
        string str = "";
        int gearCount = 0;
        int itemCount = 0;
        int num;
        //显示装备（"绿色获取装备：黄色xxx(绿色装备等级-绿色装备部位)\r\n"）
        if (GameDataManager.gameData_daguai.jiangli.zb != null && GameDataManager.gameData_daguai.jiangli.zb.Count > 0) {
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.zb.Count; i++) {
                GameData_jiangli_zb data = GameDataManager.gameData_daguai.jiangli.zb[i];
                int rate = GameDataManager.GetZhuangbeiRate(data.skillStr);
                string colorStr = GameDataManager.GetZhuangbeiColor(rate);
                str += GameTextManager.green + "获取装备：" + colorStr + data.name + "(" + GameTextManager.gearRateName[rate] + "-" + GameTextManager.gearTypeName[data.buwei] + ")";
                if(i+1 < GameDataManager.gameData_daguai.jiangli.zb.Count){
                    str += "\r\n";
                }
                gearCount++;
            }
        }

        //显示道具（"绿色获取道具：白色道具名字\r\n"）
        if (GameDataManager.gameData_daguai.jiangli.daoju != null && GameDataManager.gameData_daguai.jiangli.daoju.Count > 0) {
            // Adds a break between the gear block and the item block, but only when the gear block
            // is not empty.
            if(gearCount > 0){
                str += "\r\n";
            }
            for (int i = 0; i < GameDataManager.gameData_daguai.jiangli.daoju.Count; i++) {
                GameData_jiangli_daoju data = GameDataManager.gameData_daguai.jiangli.daoju[i];
                str += GameTextManager.green + "获取道具：" + GameTextManager.white + data.name;
                if(i+1 < GameDataManager.gameData_daguai.jiangli.daoju.Count){
                    str += "\r\n";
                }
                itemCount++;
            }
        }

        num = gearCount + itemCount;
        // No popup appears when there is nothing to count, including a win that gave only
        // experience.
        if(num > 0){
            GamePlay_Panel.ShowPopInfo(str, num);
        }
    }

    //刷新UI_hide
    public void RefreshUI_hide(){
        // RefreshUI_hide and RefreshUI_show only flip the static isShowBattleNews flag for other
        // code to read; nothing else in this class reads it.
        isShowBattleNews = false;
    }
    //刷新UI_show
    public void RefreshUI_show(){
        isShowBattleNews = true;
    }

    //只刷新RoleStatus（用于锻造后）
    public void RefreshRoleStatus(){
        // Updates stamina, level, name, coins and diamonds from the last role status data, but not
        // the experience bar.
        label_tili.text = "体力：" + GameDataManager.gameData_getrolestatus.tili.ToString();
        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv.ToString() + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
    }

    //战斗刷新UI
    private void RefreshUIData(){
        // Hides the enemy and asks the server for fresh role status and percent. It is called
        // after every outcome.
        obj_enemy.SetActive(false);
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());
    }

    //刷新经验条
    public void RefreshExpBar(){
        // The percent becomes the bar's x scale. Example: 75 gives 0.75, and values over 100 are
        // clamped to 1.
        float temp = (float)GameDataManager.gameData_getpercent / 100;
        if(temp > 1){
            temp = 1;
        }
        Obj_expBar.transform.localScale = new Vector3(temp, 1, 1);

        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv.ToString() + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
    }

    // Update is called once per frame
    void Update(){
        // Searches only while no battle is running, no monster choice is pending and tab 0 is
        // shown. Once the gap since the last search passes timeSearch, it prints the search line,
        // hides the enemy, fills the player's bars and sends a daguai order.
        if (isInBattle == false && isChooseBtnClicked == false && GamePlay_Panel.currentIndex == 0) {
            time_current = Time.time;
            if (Mathf.Abs(time_current - time_previous) > timeSearch) {
                ShowText(GameTextManager.white + GameDataManager.GetUserAccount() + "在" + GameTextManager.blue + mapNameStr + GameTextManager.white + "努力寻找" + GameTextManager.blue + enemy_name + GameTextManager.white + "中...");
                mapName.text = "";
                obj_enemy.SetActive(false);
                me_health_bar.localScale = new Vector3(1, 1, 1);
                me_mana_bar.localScale = new Vector3(1, 1, 1);
                time_previous = time_current;

                // Cleared before the order so this request is marked as automatic, unlike
                // ClickBtn_choose, which sets it to true.
                isDaguaiOrderSendByPlayer = false;
                GameWWWManager.Order_daguai(GameDataManager.GetUserId(), GameDataManager.GetGuaiId_daguai());
            }
        }


    }

}
