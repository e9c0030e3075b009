/*
 * Plays back a dungeon fight whose results are already stored in GameDataManager.gameData_fuben.
 * RefreshFuben starts PrepareBattle, which posts four lead-in lines two seconds apart and then
 * calls SetBattleInfo to reset the bars and schedule BattleProcess. BattleProcess replays one
 * zhandou record per Invoke: it scales the health and mana bars, logs the line, plays effects and
 * moves to the next monster when one reaches zero hp. When the records run out, g_win picks defeat
 * or victory, and ResetText then asks the server for a new fight. The static battleStatus and the
 * round_current counter drive the loop, and all messages go through AddText into newsLabel.
 */
using UnityEngine;

public class Panel_ui_6_fuBen_Battle : MonoBehaviour {
    public UIButton btn_skip;
    public UIButton btn_quit;
    /// <summary>
    /// Set by ClickBtn_skip so a fight is skipped at most once; SetBattleInfo and PrepareBattle
    /// clear it again.
    /// </summary>
    private bool isSkipBtnClicked = false;

    public UILabel mapName;
    string mapNameSubStr;
    string enemyNameSubStr;

    /// <summary>
    /// Rewritten on every replayed round and in ShowNextEnemy from gameData_getFuben, using the
    /// 1-based gameData_getfuben_mapIndex.
    /// </summary>
    public static string mapNameStr;//用于点击支线探索时的初始设置

	//战斗状态机
	int enemy_amount = 1;
	int round_current = 1;
	/// <summary>
	/// BattleProcess keeps replaying rounds while this is 0 and stops rescheduling itself once it
	/// holds an end value. It is static, so every instance shares it.
	/// </summary>
	static int battleStatus = 0;//-1未开始、0正在战斗、1战斗失败、2战斗胜利、3战斗平局
	int totalNum = 2;
	/// <summary>
	/// Base delay in seconds between replayed records; a monster death waits three times this, and
	/// the next monster appears after twice this.
	/// </summary>
	float timeInterval = 0.5f;
	string enemy_name;
	/// <summary>
	/// These enemy stats are set by SetBattleInformation; BattleProcess reads the maximums straight
	/// from guai instead.
	/// </summary>
	static int enemy_health;
	static int enemy_health_max;
	static int enemy_mana;
	static int enemy_mana_max;

	//7个角色图片
	public GameObject obj_enemy;
	public GameObject[] obj_enemy_texture;
	public Transform enemy_health_Obj;
	public Transform enemy_health_bg_Obj;
	public Transform enemy_mana_Obj;
	public UILabel enemy_nameLabel;
	public TweenPosition enemy_healthTween;
	public TweenAlpha enemy_hitEffect;//专用于改变透明度
	public TweenAlpha enemy_baojiEffect;//专用于改变透明度
	public TweenAlpha enemy_shanbiEffect;//专用于改变透明度

	string me_name;
	public Transform me_health_Obj;
	public Transform me_mana_Obj;
	public UILabel me_nameLabel;

	public TweenPosition me_healthTween;
	public TweenAlpha me_hitEffect;//专用于改变透明度
	public TweenAlpha me_baojiEffect;//专用于改变透明度
	public TweenAlpha me_shanbiEffect;//专用于改变透明度

	public TweenAlpha label_jinengUseEffect_me;//我方释放技能时的效果显示
	public TweenAlpha label_jinengUseEffect_enmey;//敌方释放技能时的效果显示

	public TweenAlpha lable_jinengDesEffect;//技能描述效果显示

	public UILabel label_jinengUse_me;//我方的技能名字
	public UILabel label_jinengUse_enmey;//敌方的技能名字
	public UILabel lable_jinengDes;//技能描述

	//技能伤害值的飘动提示
	Vector3[] hitEffectPosition;

	public UISpriteAnimation me_battleEffect;
	public UISpriteAnimation enemy_battleEffect;

	public static bool isShowBattleNews = false;
	public static bool isInFuben = false;//是否处于副本之中
	int currentEnemyIndex = 0;

	public UILabel newsLabel;

	//--------------------------------------------
	void SetHitEffectPositions()
	{
		// The array is recreated on every call, so hitEffectTweenStart can rely on it even before
		// PrepareBattle has run.
		hitEffectPosition=new Vector3[2];
		hitEffectPosition[0]=new Vector3(-140f, +240f ,0);
		hitEffectPosition[1]=new Vector3(-140f, -90f ,0);
	}
	//--------------------------------------------
	void SetBattleInformation(){
		// Resets both sides' bars to full and loads the monster at currentEnemyIndex from guai.
		me_name=GameDataManager.GetUserAccount ();
		me_health_Obj.localScale = new Vector3 (1f, 1f, 1f);
		me_mana_Obj.localScale = new Vector3 (1f, 1f, 1f);
		me_nameLabel.text = me_name;

		enemy_name=GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_name;
		enemy_health=GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_hp;
		enemy_health_max=GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_hp;
		enemy_mana=GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_mp;
		enemy_mana_max=GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_mp;
		enemy_health_Obj.localScale = new Vector3 (1f, 1f, 1f);
		enemy_mana_Obj.localScale = new Vector3 (1f, 1f, 1f);
		enemy_nameLabel.text = enemy_name;

		// init_guai_tu is a 1-based image number held as a string and clamped into the array: "0"
		// gives -1, then 0; "9" with seven images gives 6. int.Parse throws on non-numeric text.
		// Only the chosen image stays active.
		int textureIndex=int.Parse(GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_tu)-1;
		if(textureIndex<0){textureIndex=0;}
		if (textureIndex >= obj_enemy_texture.Length) {textureIndex=obj_enemy_texture.Length-1;}
		for (int i = 0; i < obj_enemy_texture.Length; i++) {
			if(i==textureIndex){obj_enemy_texture[i].SetActive(true);}else{obj_enemy_texture[i].SetActive(false);}
		}

		battleStatus = 0;
		// The first replayed record is zhandou[0].
		round_current = 0;
	}

	//外部指挥战斗开始
	public void SetBattleInfo(){
        // Nothing starts when success is false or zhandou is null, so the panel stays on the
        // lead-in text.
        if (GameDataManager.gameData_fuben.success)
        {

            if (GameDataManager.gameData_fuben.zhandou != null)
            {
				isSkipBtnClicked=false;
				// enemyNameSubStr was filled by PrepareBattle with the first monster's name.
				ShowText (GameTextManager.white+GameDataManager.GetUserAccount() + "找到" + GameTextManager.blue+enemyNameSubStr+ GameTextManager.white + "了，准备战斗");
				obj_enemy.SetActive(true);
				enemy_health_Obj.gameObject.SetActive (true);

				SetBattleInformation ();
				battleStatus = 0;
				Invoke("BattleProcess",timeInterval);
            }
			
			
        }

    }

	void BattleProcess()
	{
		if (!isSkipBtnClicked) {
			// With auto-battle set to 1, the first tick jumps straight to the result through
			// ClickBtn_skip.
			if(GameDataManager.GetAutoBattle()==1){ClickBtn_skip();}
		}

		// End branch: nothing is rescheduled here, so the replay loop stops.
		if (battleStatus == 1 || battleStatus == 2 || battleStatus == 3) {
			if (battleStatus == 1) {
				ShowText (GameTextManager.red + "战斗结束：战斗失败"+ GameTextManager.white);
                RefreshUIData();

                Invoke ("ResetText",1f);
			}
			if (battleStatus == 2) {
				ShowText (GameTextManager.green + "战斗结束：战斗胜利" + GameTextManager.white);
                RefreshUIData();
                ShowRewardText();
				// The reward popup appears only while GamePlay_Panel.currentIndex is 5, the same
				// test that gates the damage numbers.
				if(GamePlay_Panel.currentIndex==5){ShowRewardPopUI();}

				Invoke ("ResetText",1f);

				//战斗胜利的时候遮住角色的显示
				obj_enemy.SetActive (false);

				// After a win, the stage progress bar is shown full and its marker is moved to the
				// end point.
				battleProcessBar_value.localScale = new Vector3 (1f, 1f, 1f);
				battleProcessBar_point.position=new Vector3(battleProcessBar_endPoint.position.x,battleProcessBar_point.position.y,battleProcessBar_point.position.z);

			}
			if (battleStatus == 3) {
				// A draw schedules no ResetText, so no new fight is requested.
				ShowText (GameTextManager.blue + "战斗结束：战斗平局" + GameTextManager.white);
			}
			
		} else {


			if (GameDataManager.gameData_fuben.zhandou!=null) {
				if (round_current < GameDataManager.gameData_fuben.zhandou.Count) {
				
					//当前轮回
					int roundOfNow = round_current/2 + 1;
				
					//显示血量的变化
					int me_hp_now = GameDataManager.gameData_fuben.zhandou [round_current].g_hp;
					int me_mana_now = GameDataManager.gameData_fuben.zhandou [round_current].g_mp;
					int enemy_hp_now = GameDataManager.gameData_fuben.zhandou [round_current].u_hp;
					int enemy_mana_now = GameDataManager.gameData_fuben.zhandou [round_current].u_mp;
					int me_hp_max = GameDataManager.gameData_fuben.init_me_hp;
					int me_mana_max = GameDataManager.gameData_fuben.init_me_mp;
					int enemy_hp_max = GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_hp;
					int enemy_mana_max = GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_mp;

                    // Values are clamped so each bar scale stays between 0 and 1: negatives become
                    // 0, and a value above its maximum raises the maximum. For example, hp 120
                    // against max 100 sets max to 120 and draws a full bar.
                    if (me_hp_now < 0) { me_hp_now = 0; }
					if (me_mana_now < 0) { me_mana_now = 0; }
					if (me_hp_now > me_hp_max) { me_hp_max = me_hp_now; }
					if (me_mana_now > me_mana_max) { me_mana_max = me_mana_now; }
					if (enemy_hp_now < 0) { enemy_hp_now = 0; }
					if (enemy_mana_now < 0) { enemy_mana_now = 0; }
					if (enemy_hp_now > enemy_hp_max) { enemy_hp_max = enemy_hp_now; }
					if (enemy_mana_now > enemy_mana_max) { enemy_mana_max = enemy_mana_now; }
				
					me_health_Obj.localScale = new Vector3 ((float)me_hp_now / me_hp_max, 1f, 1f);
					me_mana_Obj.localScale = new Vector3 ((float)me_mana_now / me_mana_max, 1f, 1f);
					enemy_health_Obj.localScale =new Vector3 ((float)enemy_hp_now / enemy_hp_max, 1f, 1f);
					enemy_mana_Obj.localScale = new Vector3 ((float)enemy_mana_now / enemy_mana_max, 1f, 1f);
				
				
					//解析字符串
					string str_me_name=GameDataManager.GetUserAccount();
					string str_enemy_name = GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_name;
					string jineng_name = GameDataManager.gameData_fuben.zhandou [round_current].jineng_name;
					int jineng_index = GameTextManager.skillIndex [jineng_name];
					int shanghai = GameDataManager.gameData_fuben.zhandou [round_current].shanghai;


                    // A record showing the monster at zero hp moves to the next monster if one
                    // remains, hiding the current one and calling ShowNextEnemy after
                    // 2×timeInterval. The last monster stays visible.
                    if (enemy_hp_now == 0)
                    {
                        if(currentEnemyIndex<GameDataManager.gameData_fuben.guai.Count - 1)
                        {
                            currentEnemyIndex++;
                            obj_enemy.SetActive(false);
                            Invoke("ShowNextEnemy", timeInterval * 2f);
                        }
                        else
                        {
                            obj_enemy.SetActive(true);
                        }

                    }
                    else
                    {
                        obj_enemy.SetActive(true);
                    }

                    // The title is rebuilt each record from the map name, the 1-based stage number
                    // and the current monster; currentEnemyIndex 1 gives "-第2关-".
                    int index_mapIndex=GameDataManager.gameData_getfuben_mapIndex;
					mapNameStr=GameDataManager.gameData_getFuben[index_mapIndex-1].name;
                    string enemyNameStr = GameDataManager.gameData_fuben.guai[currentEnemyIndex].init_guai_name;
					int indexPlus=currentEnemyIndex+1;
                    enemy_nameLabel.text = enemyNameStr;
                    mapName.text = mapNameStr + "-第" + indexPlus + "关-" + enemyNameStr;


                    //==========================================
                    //==========================================
                    string jinengColor=GameTextManager.white;
					// "普攻" marks a normal attack and is shown in white; any other name counts as a
					// skill, shown in yellow, with a skill sound.
					if(jineng_name!="普攻"){jinengColor=GameTextManager.yellow;}
					string str_me_color=GameTextManager.green;
					string str_enemy_color=GameTextManager.red;
					// "g" is the player and "u" the enemy. Each side shakes its own health tween,
					// shows the damage number and plays the skill animation on the opponent. A
					// record with any other attacker value only updates the bars and the title.
					if (GameDataManager.gameData_fuben.zhandou [round_current].attacker == "g") {
						me_healthTween.PlayForward ();
						hitEffectTweenStart (1);
						ShowText (GameTextManager.white+"[" +GameTextManager.yellow+roundOfNow +GameTextManager.white + "]"+str_me_color + str_me_name + GameTextManager.white + "使用了" + jinengColor + jineng_name + GameTextManager.white + "，造成了" + GameTextManager.purple + shanghai + GameTextManager.white + "点伤害"+GameTextManager.white);
	
						if (GameDataManager.gameData_fuben.zhandou [round_current].baoji == true) {
							me_baojiEffect.gameObject.SetActive (true);
							me_baojiEffect.PlayForward();
						}
						
						if (GameDataManager.gameData_fuben.zhandou [round_current].shanbi == true) {
							me_shanbiEffect.gameObject.SetActive (true);
							me_shanbiEffect.PlayForward ();
						}

						if(jineng_name!="普攻"){
							// Only the player's skills get the centre popup.
							GamePlay_Panel.ShowPopInfo ("使用技能："+GameTextManager.yellow+jineng_name);
							GameSoundManager.playHit_skill (jineng_name);
						}else{
							GameSoundManager.playHit_me ();
						}


						int jinengTextureIndex=GameTextManager.skillIndex [jineng_name];
						// The skill's index selects the sprite frame set named "effect_<n>_".
						enemy_battleEffect.namePrefix = "effect_"+jinengTextureIndex+"_";
						enemy_battleEffect.Play ();
					}else if(GameDataManager.gameData_fuben.zhandou [round_current].attacker == "u"){
						enemy_healthTween.PlayForward ();
						hitEffectTweenStart (0);
						ShowText (GameTextManager.white+"[" + GameTextManager.yellow+roundOfNow +GameTextManager.white + "]"+str_enemy_color + str_enemy_name + GameTextManager.white + "使用了" + jinengColor + jineng_name + GameTextManager.white + "，造成了" + GameTextManager.purple + shanghai + GameTextManager.white + "点伤害"+GameTextManager.white);

						if (GameDataManager.gameData_fuben.zhandou [round_current].baoji == true) {
							enemy_baojiEffect.gameObject.SetActive (true);
							enemy_baojiEffect.PlayForward ();
						}

						if (GameDataManager.gameData_fuben.zhandou [round_current].shanbi == true) {
							enemy_shanbiEffect.gameObject.SetActive (true);
							enemy_shanbiEffect.PlayForward ();
						}

						if(jineng_name!="普攻"){
							GameSoundManager.playHit_skill (jineng_name);
						}else{
							GameSoundManager.playHit_enemy ();

						}
						int jinengTextureIndex=GameTextManager.skillIndex [jineng_name];
						me_battleEffect.namePrefix = "effect_"+jinengTextureIndex+"_";
						me_battleEffect.Play();
					}
					
					// round_current advances only after the effects, because hitEffectTweenStart
					// reads the same record.
					round_current++;
					
					//怪物死亡时短暂的停顿
					if(enemy_hp_now==0){Invoke("BattleProcess",timeInterval*3f);}else{
						Invoke("BattleProcess",timeInterval);
					}


				
			} else {
					//判断哪边胜利了
					if(GameDataManager.gameData_fuben.g_win==true){
						battleStatus=2;
					}else if(GameDataManager.gameData_fuben.g_win==false){
						battleStatus=1;
					}
					Invoke("BattleProcess",timeInterval);
				}
			}

				
		}
	}

    void ShowNextEnemy()
    {
        // Runs after the delayed Invoke. It restores the bars, picks the image and pauses both
        // animations. It also sets the progress bar to the fraction of monsters reached: index 2
        // of 5 gives 0.4, placing the marker 40% of the way from start to end.
        obj_enemy.SetActive(true);
        int index_mapIndex = GameDataManager.gameData_getfuben_mapIndex;
        mapNameStr = GameDataManager.gameData_getFuben[index_mapIndex - 1].name;
        string enemyNameStr = GameDataManager.gameData_fuben.guai[currentEnemyIndex].init_guai_name;
		int indexPlus=currentEnemyIndex+1;
        //=========================================
        //设置敌人名字

		enemy_health_Obj.localScale = new Vector3(1f, 1f, 1f);
		enemy_mana_Obj.localScale = new Vector3(1f, 1f, 1f);
		enemy_nameLabel.text = enemyNameStr;
		mapName.text = mapNameStr + "-第" + indexPlus + "关-" + enemyNameStr;
		int textureIndex=int.Parse(GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_tu)-1;
		if(textureIndex<0){textureIndex=0;}
		if (textureIndex >= obj_enemy_texture.Length) {textureIndex=obj_enemy_texture.Length-1;}
		for (int i = 0; i < obj_enemy_texture.Length; i++) {
			if(i==textureIndex){obj_enemy_texture[i].SetActive(true);}else{obj_enemy_texture[i].SetActive(false);}
		}

        me_battleEffect.Pause();
        enemy_battleEffect.Pause();

		float percent=(float)currentEnemyIndex/GameDataManager.gameData_fuben.guai.Count;
		float targetPosX=percent*(battleProcessBar_endPoint.position.x-battleProcessBar_startPoint.position.x)+battleProcessBar_startPoint.position.x;
		battleProcessBar_value.localScale=new Vector3(percent,1f,1f);
		battleProcessBar_point.position=new Vector3(targetPosX,battleProcessBar_point.position.y,battleProcessBar_point.position.z);
    }
	//--------------------------------------------
	public void meHealthTweenEnd()
	{
		me_healthTween.ResetToBeginning ();
	}
	public void enemyHealthTweenEnd_1()
	{
		enemy_healthTween.ResetToBeginning ();
	}

	/// <summary>
	/// Index 1 (player attacking) shows the damage at hitEffectPosition[0], and index 0 at
	/// hitEffectPosition[1]. The popup appears only while round_current is inside zhandou and
	/// GamePlay_Panel.currentIndex is 5.
	/// </summary>
	public void hitEffectTweenStart(int index)//1-me
	{
		if (index == 1) {
			SetHitEffectPositions();
			if (GameDataManager.gameData_fuben.zhandou!=null) {
				if (round_current < GameDataManager.gameData_fuben.zhandou.Count) {
					//显示血量的变化
					int shanghai = GameDataManager.gameData_fuben.zhandou [round_current].shanghai;
					if(GamePlay_Panel.currentIndex==5){GamePlay_Panel.ShowPopInfoNum ("-" + shanghai ,hitEffectPosition[0]);}
				}
			}

		}else if(index==0)
		{
			SetHitEffectPositions();
			if (GameDataManager.gameData_fuben.zhandou!=null) {
				if (round_current < GameDataManager.gameData_fuben.zhandou.Count) {
					//显示血量的变化
					int shanghai = GameDataManager.gameData_fuben.zhandou [round_current].shanghai;
					if(GamePlay_Panel.currentIndex==5){GamePlay_Panel.ShowPopInfoNum ("-" + shanghai ,hitEffectPosition[1]);}
				}
			}
		}
	}
	public void hitEffectTweenEnd()
	{
	}
	//--------------------------------------------
	public void baojiEffectTweenEnd()
	{
		// Both sides are reset and hidden whichever one played, so this handler can serve both
		// tweens.
		me_baojiEffect.ResetToBeginning();
		enemy_baojiEffect.ResetToBeginning();
		me_baojiEffect.gameObject.SetActive (false);
		enemy_baojiEffect.gameObject.SetActive (false);
	}
	public void shanbiEffectTweenEnd()
	{
		me_shanbiEffect.ResetToBeginning();
		enemy_shanbiEffect.ResetToBeginning();
		me_shanbiEffect.gameObject.SetActive (false);
		enemy_shanbiEffect.gameObject.SetActive (false);
	}
	public void jineng_me_EffectTweenEnd()
	{
		label_jinengUseEffect_me.ResetToBeginning ();
		label_jinengUseEffect_me.gameObject.SetActive (false);
	}
	public void jineng_enemy_EffectTweenEnd()
	{
		label_jinengUseEffect_enmey.ResetToBeginning ();
		label_jinengUseEffect_enmey.gameObject.SetActive (false);

	}
	public void jinengDes_EffectTweenEnd()
	{
		lable_jinengDesEffect.ResetToBeginning ();
		lable_jinengDesEffect.gameObject.SetActive (false);
	}
	//------------------------------------------------------
	//以下是关于战报，战斗录像带的部分
	void ShowText(string temp)
	{
		AddText (temp);
	}
	void ShowRewardText()
	{
		// One line per won item: the rate derived from skillStr indexes gearRateName and picks the
		// colour, and buwei indexes gearTypeName.
		for (int i = 0; i < GameDataManager.gameData_fuben.jiangli.zb.Count; i++) {
			GameData_jiangli_zb temp=GameDataManager.gameData_fuben.jiangli.zb[i];
			int gearRate=GameDataManager.GetZhuangbeiRate(temp.skillStr);
			string geartypeColor=GameDataManager.GetZhuangbeiColor(gearRate);

			AddText (GameTextManager.green + "获取装备："+geartypeColor+temp.name+"("+GameTextManager.gearRateName[gearRate]+"-"+GameTextManager.gearTypeName[temp.buwei]+")"+ GameTextManager.white);
		}
		// The reward sound plays only when at least one item was won.
		if (GameDataManager.gameData_fuben.jiangli.zb != null) {
			if (GameDataManager.gameData_fuben.jiangli.zb.Count > 0) {
				GameSoundManager.playReward2 ();
			}
		}
	}
	void ResetText()
	{
		// A new round is scheduled only after a defeat or a win, five seconds after this message.
		if(battleStatus==1 || battleStatus==2){
			ShowText ("新一轮的副本战斗，将在5秒钟后重新开始");
			Invoke ("ResetFubenBattle",5f);
		}
	}

	void ResetFubenBattle()
	{
        // Requests a new fight for the dungeon currently selected in Panel_ui_6_fuBen.
        GameWWWManager.Order_fuben(GameDataManager.GetUserId(),Panel_ui_6_fuBen.currentFubenIndex);
	}
	void ClickBtn_skip()
	{
		GameSoundManager.playBtn ();
		if (!isSkipBtnClicked && GameDataManager.gameData_fuben.zhandou != null) {
			// Skipping sets round_current to the record count, so the next BattleProcess tick
			// lands in the g_win branch and ends the fight at once.
			round_current = GameDataManager.gameData_fuben.zhandou.Count;
			ShowText (GameTextManager.blue +"跳过战斗");
			isSkipBtnClicked=true;
		}
	}

	void ClickBtn_quit()
	{
		// Quitting destroys this panel, clears the dungeon flags, resets currentIndex to -1 and
		// reopens the battle view through the GamePlay_Panel object found by name.
		Destroy (this.gameObject);
		isInFuben = false;
		Panel_ui_2_Battle.isShowBattleNews = true;

		GamePlay_Panel.currentIndex=-1;
		GameObject.Find ("GamePlay_Panel").GetComponent<GamePlay_Panel> ().ClickBtn_1_battle();
	}

	//=========================================================
	//支线探索
	int battlePrepareIndex=0;
	//接收发送过来的命令：
	public void RefreshFuben()
	{
		// Entry point: hides the info panel, restarts the lead-in step counter, requests fresh
		// role data and begins PrepareBattle.
		GameObject.Find ("GamePlay_Panel").GetComponent<GamePlay_Panel> ().gameInfoPanel.SetActive (false);
		battlePrepareIndex = 0;
		RefreshUIData ();
		PrepareBattle ();
	}
	void PrepareBattle()
	{
		// Step machine: steps 0 to 3 each post a line and call themselves again after 2 seconds,
		// and step 4 starts the fight, so the lead-in lasts about 8 seconds. Step 0 adds the skip
		// and quit handlers to the buttons' onClick lists each time RefreshFuben runs.
		if (battlePrepareIndex == 0) {
			SetHitEffectPositions();
			//设置btn_skip按钮的点击函数
			EventDelegate eventDelegate = new EventDelegate (this, "ClickBtn_skip");
			btn_skip.onClick.Add (eventDelegate);
			//设置退出按钮的点击函数
			eventDelegate = new EventDelegate (this, "ClickBtn_quit");
			btn_quit.onClick.Add (eventDelegate);
			me_nameLabel.text = GameDataManager.GetUserAccount ();

			isShowBattleNews = true;
			isInFuben = true;
            isSkipBtnClicked = false;
			currentEnemyIndex = 0;
            int index_mapIndex=GameDataManager.gameData_getfuben_mapIndex;
            // gameData_getfuben_mapIndex is 1-based, hence the -1.
            mapNameSubStr = GameDataManager.gameData_getFuben[index_mapIndex - 1].name;
            enemyNameSubStr = GameDataManager.gameData_fuben.guai[currentEnemyIndex].init_guai_name;

			int indexPlus=currentEnemyIndex+1;
			enemy_nameLabel.text = enemyNameSubStr;
			mapName.text = mapNameSubStr + "-第" + indexPlus + "关-" + enemyNameSubStr;
			int textureIndex=int.Parse(GameDataManager.gameData_fuben.guai [currentEnemyIndex].init_guai_tu)-1;
			if(textureIndex<0){textureIndex=0;}
			if (textureIndex >= obj_enemy_texture.Length) {textureIndex=obj_enemy_texture.Length-1;}
			for (int i = 0; i < obj_enemy_texture.Length; i++) {
				if(i==textureIndex){obj_enemy_texture[i].SetActive(true);}else{obj_enemy_texture[i].SetActive(false);}
			}

			ShowText (GameTextManager.white+GameDataManager.GetUserAccount () + "来到了" + GameTextManager.blue + mapNameSubStr + GameTextManager.white + "...");
			battlePrepareIndex++;
			Invoke ("PrepareBattle", 2f);

		}else if (battlePrepareIndex == 1) {
			ShowText (GameTextManager.white+GameDataManager.GetUserAccount () + "在努力寻找" + GameTextManager.blue +enemyNameSubStr + GameTextManager.white + "中...");
			battlePrepareIndex++;
			Invoke ("PrepareBattle", 2f);
			
		}else if (battlePrepareIndex == 2) {
			ShowText (GameTextManager.white+GameDataManager.GetUserAccount () + "在努力寻找" + GameTextManager.blue +enemyNameSubStr + GameTextManager.white + "中...");
			battlePrepareIndex++;
			Invoke ("PrepareBattle", 2f);
			
		}else if (battlePrepareIndex == 3) {
			ShowText (GameTextManager.white+GameDataManager.GetUserAccount () + "感受到了" + GameTextManager.blue +enemyNameSubStr + GameTextManager.white + "的临近...");
			battlePrepareIndex++;
			Invoke ("PrepareBattle", 2f);
			
		}else if (battlePrepareIndex == 4) {

			battlePrepareIndex++;
			SetBattleInfo();
		}
		


	}

	//==============================================
	//显示通关后的奖励弹窗
	void ShowRewardPopUI()
	{
		string str1="";
		for (int i = 0; i < GameDataManager.gameData_fuben.jiangli.zb.Count; i++) {
			GameData_jiangli_zb temp=GameDataManager.gameData_fuben.jiangli.zb[i];
			int gearRate=GameDataManager.GetZhuangbeiRate(temp.skillStr);
			string geartypeColor=GameDataManager.GetZhuangbeiColor(gearRate);
			str1+=GameTextManager.green + "获取装备："+geartypeColor+temp.name+"("+GameTextManager.gearRateName[gearRate]+"-"+GameTextManager.gearTypeName[temp.buwei]+")";
			if(i+1<GameDataManager.gameData_fuben.jiangli.zb.Count)
			{
				// Line breaks go only between items, so the popup text has no trailing break; the
				// item count is passed along with it.
				str1+="\r\n";
			}
		}
		GamePlay_Panel.ShowPopInfo (str1,GameDataManager.gameData_fuben.jiangli.zb.Count);
	}




	//==============================================
	//战报相关的处理
	public void RefreshUI_hide()
	{
        // Only the shared isShowBattleNews flag changes here; newsLabel is left untouched.
        isShowBattleNews = false;
    }
    public void RefreshUI_show()
    {
		isShowBattleNews = true;
    }
    public void ClearText()
    {
        newsLabel.text = "";

    }

    public void AddText(string text)
    {
        if (newsLabel == null)
        {
            return;
        }
		//当内容变多的时候，文本域会产生变化--40103等等
		int maxLength=40000;
		if (newsLabel.text.Length > maxLength) {
			ClearText ();
		}


		// Each entry starts on a new line, and literal backslash-n sequences in the text become
		// real line breaks.
		string combinedText=newsLabel.text+"\n"+text;

		//将字符串中的\\n替换成\n
        newsLabel.text = combinedText.Replace("\\n", "\n");
    }



	//-------------------------------------------
	//以下是刷新面板数值的部分
	void RefreshUIData() {
        // Requests role status and experience percent for the user; RefreshExpBar displays the
        // resulting gameData_getrolestatus and gameData_getpercent values.
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());
        GameWWWManager.Order_getpercent(GameDataManager.GetUserId());
       
    }

    public void RefreshExpBar()
    {
        // gameData_getpercent is on a 0–100 scale: 45 gives a bar scale of 0.45.
        float expPercent_temp = GameDataManager.gameData_getpercent / 100f;
        Obj_expBar.transform.localScale = new Vector3(expPercent_temp, 1f, 1f);
        label_level.text = GameTextManager.white + "等级" + GameDataManager.gameData_getrolestatus.lv.ToString() + GameTextManager.white + "  " + GameDataManager.gameData_getrolestatus.name;
        label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
        label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();

    }



	/// <summary>
	/// ShowNextEnemy scales battleProcessBar_value by the cleared fraction and moves the point
	/// between the start and end markers.
	/// </summary>
	public Transform battleProcessBar_value;
	public Transform battleProcessBar_point;
	public Transform battleProcessBar_startPoint;
	public Transform battleProcessBar_endPoint;

	public GameObject Obj_expBar;
	public UILabel label_level;
	public UILabel label_coinNum;
	public UILabel label_diamondNum;
}
