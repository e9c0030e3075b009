/*
 * Drives a character equipment screen with NGUI. Start binds every button to a handler by method
 * name, and SetInfo fills six gear slots, the stat labels and the experience bar from the static
 * GameDataManager data. Clicking a filled slot opens a detail popup built by
 * ShowPackageElementDetail, and that popup's unequip button reuses the chosenGearIndex it stored.
 * Clicking an empty slot records gearTypeIndex and requests the bag from the server. Further
 * regions show VIP progress, a paged VIP reward viewer, a chongzhi panel that sends fixed values,
 * and a yijianfenjie confirmation. The slot handlers read gearSlotFilled, which only SetInfo
 * allocates, so SetInfo has to run before a slot is clicked.
 */
using UnityEngine;
using System;

public class Panel_ui_4_gear : MonoBehaviour {
	/// <summary>
	/// The six slot arrays are indexed by slot number 0 to 5, which is a gear entry's buwei minus
	/// one.
	/// </summary>
	public UIButton[] btn_gear;
	public UITexture[] texture_gearIcon;
	public GameObject[] obj_none;
	public UILabel[] label_gearName;
	public UILabel[] label_gearSkill_1;
	public UILabel[] label_gearSkill_2;


	public GameObject packageElementDetailUI;
	
	public UIButton btn_close;
	
	
	/// <summary>
	/// Index into the GameDataManager.gameData_getzb list, not a slot number.
	/// ShowPackageElementDetail sets it, ClickBtn_chosenGear_detail_xiezai reads it, and
	/// ShowPackageElementDetailAction writes its argument here unchanged.
	/// </summary>
	private int chosenGearIndex;
	
	public UIButton btn_chosenGear_detail_xiezai;
	public UITexture texture_chosenGear_detail_icon;
	public UILabel label_chosenGear_detail_iconName;
	public UILabel label_chosenGear_detail_name;
	public UILabel label_chosenGear_detail_type;
	public UILabel label_chosenGear_detail_level;
	public UILabel label_chosenGear_detail_needLevel;
	public UILabel[] label_chosenGear_detail_skill;
	public UILabel label_chosenGear_detail_rate;
	
	/// <summary>
	/// Three socket rows for the detail popup. Each has an icon sprite, an empty frame and a
	/// texture, and they are shown only for gear whose rate is 3.
	/// </summary>
	public GameObject obj_chosenGear_detail_sprite_kong1;
	public GameObject obj_chosenGear_detail_sprite_kong2;
	public GameObject obj_chosenGear_detail_sprite_kong3;
	public GameObject obj_chosenGear_detail_empty_kong1;
	public GameObject obj_chosenGear_detail_empty_kong2;
	public GameObject obj_chosenGear_detail_empty_kong3;
	public UITexture texture_chosenGear_detail_kong1;
	public UITexture texture_chosenGear_detail_kong2;
	public UITexture texture_chosenGear_detail_kong3;
	/// <summary>
	/// One flag per slot: 1 when an equipped entry fills the slot, 0 otherwise. SetInfo rebuilds it
	/// on every call, and the slot click handlers branch on it.
	/// </summary>
	private int[] gearSlotFilled;
	
	public UIButton btn_chosenGear_detail_close;
	
	
	
	
	
	public GameObject packageElementDetailActionUI;
	
	public UILabel label_chosenGear_detailAction_info_next_1;
	public UILabel label_chosenGear_detailAction_info_next_2;
	public UILabel label_chosenGear_detailAction_info_next_3;
	
	public UIButton btn_chosenGear_detailAction_add;
	public UIButton btn_chosenGear_detailAction_minus;
	public UIButton btn_chosenGear_detailAction_yes;
	public UIButton btn_chosenGear_detailAction_no;
	
	
	/// <summary>
	/// Preview counters for the action popup. Start sets them, the add and minus handlers step
	/// them, and UpdateUI_chosenGear_detailAction formats them.
	/// </summary>
	private int chosenGear_info_1_next;
	private float chosenGear_info_2_next;
	private float chosenGear_info_3_next;
	
	
	public UILabel label_name;
	public UILabel label_level;
	public UILabel label_zhanli;
	public UILabel label_wuli;
	public UILabel label_minjie;
	public UILabel label_dingli;
	public UILabel label_tizhi;
	public UILabel label_gongji;
	public UILabel label_mingzhong;
	public UILabel label_qixue;
	public UILabel label_fangyu;
	public UILabel label_shanbi;
	public UILabel label_baoji;
	public UILabel label_jianren;
	public UILabel label_fali;
	
	public GameObject Obj_expBar;
	
	public UILabel label_coinNum;
	public UILabel label_diamondNum;
	
	
	/// <summary>
	/// Found by name in Start. ClickBtn_close uses it to return to the battle view.
	/// </summary>
	private GameObject obj_GamePlay_Panel;
	//VIP相关
	public UIButton btn_vip;
	public UIButton btn_vip_close;
	
	public GameObject obj_vip;
	public GameObject obj_vipBar;
	public UILabel label_vip_title;
	public UILabel label_vipLevel_1;
	public UILabel label_vipLevel_2;
	public UILabel label_vip_info;
	public UILabel[] label_vip_des;
	
	public UIButton btn_vip_question;
	public UIButton btn_vip_question_close;
	public GameObject obj_vip_question;
	public UILabel[] label_vip_question_des;
	public UILabel label_vip_question_info;
	public UIButton btn_vip_question_next;
	public UIButton btn_vip_question_previous;
	
	
	/// <summary>
	/// The level currently shown in the VIP reward viewer. The next and previous handlers keep it
	/// between 1 and 10.
	/// </summary>
	private int vipQuestionIndex;
	
	
	public UIButton btn_chongzhi;
	public GameObject panel_chongzhi;
	public UIButton btn_chongzhi_1;
	public UIButton btn_chongzhi_2;
	public UIButton btn_chongzhi_3;
	public UIButton btn_chongzhi_4;
	public UIButton btn_chongzhi_5;
	public UIButton btn_chongzhi_6;
	public UIButton btn_chongzhi_close;
	
	public UIButton btn_yijianfenjie;
	public GameObject panel_yijianfenjie;
	public UIButton btn_yijianfenjie_close;
	public UIButton btn_yijianfenjie_ok;
	public UIButton btn_yijianfenjie_yes;
	public UIButton btn_yijianfenjie_no;
	
	/// <summary>
	/// Static so it outlives this panel. It holds the empty slot, 0 to 5, that was clicked just
	/// before the bag request was sent.
	/// </summary>
	public static int gearTypeIndex;
	// Use this for initialization
	void Start () {
		EventDelegate eventDelegate;
		
		
		
		// Button i is bound to "ClickBtn_gear_" + (i + 1), so btn_gear[0] calls ClickBtn_gear_1.
		// Only ClickBtn_gear_1 to ClickBtn_gear_6 are defined here, so btn_gear must not have more
		// than six entries.
		for (int i = 0; i < btn_gear.Length; i++) {
			// EventDelegate finds the handler by its string name. Renaming any handler in this
			// class means changing the matching string in Start.
			eventDelegate = new EventDelegate (this, "ClickBtn_gear_"+(i+1));
			btn_gear [i].onClick.Add (eventDelegate);
		}
		
		
		eventDelegate = new EventDelegate (this, "ClickBtn_close");
		btn_close.onClick.Add (eventDelegate);
		
		
		
		
		
		//玩家穿上与脱下武器需要用到的按钮
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detail_xiezai");
		btn_chosenGear_detail_xiezai.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detail_close");
		btn_chosenGear_detail_close.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detailAction_add");
		btn_chosenGear_detailAction_add.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detailAction_minus");
		btn_chosenGear_detailAction_minus.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detailAction_yes");
		btn_chosenGear_detailAction_yes.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chosenGear_detailAction_no");
		btn_chosenGear_detailAction_no.onClick.Add (eventDelegate);
		
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vip");
		btn_vip.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vipClose");
		btn_vip_close.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vip_question");
		btn_vip_question.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vip_question_close");
		btn_vip_question_close.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vip_question_next");
		btn_vip_question_next.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_vip_question_previous");
		btn_vip_question_previous.onClick.Add (eventDelegate);
		
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi");
		btn_chongzhi.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_1");
		btn_chongzhi_1.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_2");
		btn_chongzhi_2.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_3");
		btn_chongzhi_3.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_4");
		btn_chongzhi_4.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_5");
		btn_chongzhi_5.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_6");
		btn_chongzhi_6.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_chongzhi_close");
		btn_chongzhi_close.onClick.Add (eventDelegate);
		
		
		eventDelegate = new EventDelegate (this, "ClickBtn_yijianfenjie");
		btn_yijianfenjie.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_yijianfenjie_close");
		btn_yijianfenjie_close.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_yijianfenjie_ok");
		btn_yijianfenjie_ok.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_yijianfenjie_yes");
		btn_yijianfenjie_yes.onClick.Add (eventDelegate);
		
		eventDelegate = new EventDelegate (this, "ClickBtn_yijianfenjie_no");
		btn_yijianfenjie_no.onClick.Add (eventDelegate);
		
		
		
		
		
	
		// Starting preview values: +1, 200 and 0.13. Each add step raises them by 1, 4 and 0.13.
		chosenGear_info_1_next = 1;
		chosenGear_info_2_next = 200;
		chosenGear_info_3_next = 0.13f;
		
		
		// GameObject.Find only returns an active object with this exact name. If none exists when
		// Start runs, ClickBtn_close fails when it uses the result.
		obj_GamePlay_Panel = GameObject.Find ("GamePlay_Panel");
		
		
	}
	
	/// <summary>
	/// Unity defers Destroy to the end of the frame, so the next two lines still run on this
	/// instance. They reset GamePlay_Panel.currentIndex to -1 and switch the main panel to battle.
	/// </summary>
	void ClickBtn_close(){
		Destroy(this.gameObject);
		GamePlay_Panel.currentIndex = -1;
		obj_GamePlay_Panel.GetComponent<GamePlay_Panel>().ClickBtn_1_battle ();
	}
	

	
	
	
	
	//==========================================================================
	//==========================================================================
	public void SetInfo(){
		//全部附件设置，与被脱除附件设置为0,并隐藏label
		gearSlotFilled = new int[6];
		// Every slot starts empty. The equipped list below marks the slots it fills, and the last
		// loop turns all remaining slots into placeholders.
		for(int i=0;i<gearSlotFilled.Length;i++){
			gearSlotFilled[i] = 0;
		}
		
		
		// When gameData_getzb is null, no slot is filled and all six show the placeholder.
		if(GameDataManager.gameData_getzb != null){
			for(int i=0;i<GameDataManager.gameData_getzb.Count;i++){
				// buwei is 1-based: an entry with buwei 3 fills slot index 2. If two entries share
				// a buwei, the later one overwrites that slot's labels and icon.
				int index = GameDataManager.gameData_getzb[i].buwei - 1;
				gearSlotFilled[index] = 1;
				obj_none[index].gameObject.SetActive(false);
				texture_gearIcon[index].gameObject.SetActive(true);
				
				// The name colour depends on a rate that GetZhuangbeiRate derives from the entry's
				// skillStr array.
				string zhuangbeicolor = GameDataManager.GetZhuangbeiColor(GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzb[i].skillStr));
				
				GameTextManager.Set_gearTypeName();
				// The label reads the colour prefix, the name, "+" and the level. For example,
				// level 5 appends "+5".
				label_gearName[index].text = zhuangbeicolor + GameDataManager.gameData_getzb[i].name+"+"+GameDataManager.gameData_getzb[i].lv;
				
				
				
				//图标读取
				string tempIconStr = GameDataManager.gameData_getzb[i].tu;	
				// Resources.Load returns null when no asset exists at the path. The branch below
				// then hides the icon and shows the first two skill strings as text.
				Texture temptexture = Resources.Load<Texture>("UI/Textures_icon/"+tempIconStr);
				texture_gearIcon[index].mainTexture = temptexture;
				
				
				// skillStr must hold at least two entries, because indices 0 and 1 are read
				// unconditionally.
				label_gearSkill_1[index].text = GameDataManager.gameData_getzb[i].skillStr[0];
				label_gearSkill_2[index].text = GameDataManager.gameData_getzb[i].skillStr[1];
				if(temptexture == null){
					label_gearSkill_1[index].gameObject.SetActive(true);
					label_gearSkill_2[index].gameObject.SetActive(true);	
					texture_gearIcon[index].gameObject.SetActive(false);
				}else{
					label_gearSkill_1[index].gameObject.SetActive(false);
					label_gearSkill_2[index].gameObject.SetActive(false);	
					texture_gearIcon[index].gameObject.SetActive(true);
				}
			}
		}
		
	
		// Resets slots whose gear is gone: placeholder on, icon and both skill labels off.
		for(int i=0;i<gearSlotFilled.Length;i++){
			if(gearSlotFilled[i] == 0){
				obj_none[i].gameObject.SetActive(true);
				texture_gearIcon[i].gameObject.SetActive(false);
				label_gearSkill_1[i].gameObject.SetActive(false);
				label_gearSkill_2[i].gameObject.SetActive(false);
			}
		}
		
		//====================
		//属性
		//====================
		label_name.text = GameDataManager.gameData_getrolestatus.name;
		// The level text is the fixed prefix followed by lv. zhanli is converted with ToString,
		// while the other stats below are assigned as strings.
		label_level.text = "等级 "+GameDataManager.gameData_getrolestatus.lv.ToString();
		
		
		label_zhanli.text = GameDataManager.gameData_getrolestatus.zhanli.ToString();
		label_wuli.text = GameDataManager.gameData_getrolestatus.wulis;
		label_minjie.text = GameDataManager.gameData_getrolestatus.minjies;
		label_dingli.text = GameDataManager.gameData_getrolestatus.dinglis;
		label_tizhi.text = GameDataManager.gameData_getrolestatus.tizhis;
		label_gongji.text = GameDataManager.gameData_getrolestatus.gongjis;
		label_mingzhong.text = GameDataManager.gameData_getrolestatus.mingzhongs;
		label_qixue.text = GameDataManager.gameData_getrolestatus.qixues;
		label_fangyu.text = GameDataManager.gameData_getrolestatus.fangyus;
		label_shanbi.text = GameDataManager.gameData_getrolestatus.shanbis;
		label_baoji.text = GameDataManager.gameData_getrolestatus.baojis;
		label_jianren.text = GameDataManager.gameData_getrolestatus.jianrens;
		label_fali.text = GameDataManager.gameData_getrolestatus.falis;
		


		// guizu 0 hides the VIP button and 1 shows it. Any other value leaves the button in its
		// current state.
		if(GameDataManager.gameData_getrolestatus.guizu == 0){
			btn_vip.gameObject.SetActive(false);
		}else if(GameDataManager.gameData_getrolestatus.guizu == 1){
			btn_vip.gameObject.SetActive(true);
		}
		
		// Also refreshes the coin and diamond labels, which SetInfo does not set itself.
		RefreshExpBar();
		
	}
	
	
	
	
	
	public void RefreshExpBar(){
		// gameData_getpercent is read as a percentage and becomes the bar's x scale. For example,
		// 45 gives 0.45, and anything above 100 is capped at a full bar.
		float width = GameDataManager.gameData_getpercent/100f;
		
		if(width>1){
			width = 1;
		}
		
		Obj_expBar.transform.localScale = new Vector3 (width,1,1);
		// The currency labels are updated here, so calling RefreshExpBar alone is enough after a
		// currency change.
		label_coinNum.text = GameDataManager.gameData_getrolestatus.coin.ToString();
		label_diamondNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
	
	}
	
	
	
	
	//==========================================================================
	//==========================================================================

	void ClickBtn_gear_1(){
		GameSoundManager.playBtn ();
		// A filled slot opens its detail popup. An empty slot stores its index in gearTypeIndex
		// and asks the server for the bag. The other five handlers repeat this for slots 1 to 5.
		if(gearSlotFilled[0]==1){
			ShowPackageElementDetail(0);
		}else if(gearSlotFilled[0] == 0){
			gearTypeIndex = 0;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	void ClickBtn_gear_2(){
		GameSoundManager.playBtn ();
		if(gearSlotFilled[1]==1){
			ShowPackageElementDetail(1);
		}else if(gearSlotFilled[1] == 0){
			gearTypeIndex = 1;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	void ClickBtn_gear_3(){
		GameSoundManager.playBtn ();
		if(gearSlotFilled[2]==1){
			ShowPackageElementDetail(2);
		}else if(gearSlotFilled[2] == 0){
			gearTypeIndex = 2;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	void ClickBtn_gear_4(){
		GameSoundManager.playBtn ();
		if(gearSlotFilled[3]==1){
			ShowPackageElementDetail(3);
		}else if(gearSlotFilled[3] == 0){
			gearTypeIndex = 3;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	void ClickBtn_gear_5(){
		GameSoundManager.playBtn ();
		if(gearSlotFilled[4]==1){
			ShowPackageElementDetail(4);
		}else if(gearSlotFilled[4] == 0){
			gearTypeIndex = 4;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	void ClickBtn_gear_6(){
		GameSoundManager.playBtn ();
		if(gearSlotFilled[5]==1){
			ShowPackageElementDetail(5);
		}else if(gearSlotFilled[5] == 0){
			gearTypeIndex = 5;
			GameWWWManager.Order_getbag(GameDataManager.GetUserId());
		}
	}
	
	
	
	
		/// <summary>
		/// Finds the last list entry whose buwei equals index + 1. If none matches, chosenGearIndex
		/// keeps its previous value and the popup shows that entry.
		/// </summary>
		public void ShowPackageElementDetail(int index){
		for (int i = 0; i < GameDataManager.gameData_getzb.Count; i++) {
			 if(GameDataManager.gameData_getzb[i].buwei == index+1){
				 chosenGearIndex = i;
			 }
		}
		
		
		//类型
		label_chosenGear_detail_type.text = GameTextManager.gearTypeName[GameDataManager.gameData_getzb[chosenGearIndex].buwei];
		//需求级别
			label_chosenGear_detail_needLevel.text = GameDataManager.gameData_getzb[chosenGearIndex].needlv.ToString();

		//名字
		int zhuangbeiRate = GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzb[chosenGearIndex].skillStr);
		string zhuangbeicolor = GameDataManager.GetZhuangbeiColor(zhuangbeiRate);
		
		
		
		// The level suffix is always blue, whatever the rate colour is.
		string zhuangbeilv = GameTextManager.blue+"+"+GameDataManager.gameData_getzb[chosenGearIndex].lv;


		// The displayed name is the rate name, the gear name and the level, and the first two
		// share the rate colour.
		string zhuangbeiName =  zhuangbeicolor+GameTextManager.gearRateName[zhuangbeiRate];
		label_chosenGear_detail_name.text = zhuangbeiName+" "+zhuangbeicolor+ GameDataManager.gameData_getzb[chosenGearIndex].name+" "+zhuangbeilv;
		
		
		 // Sockets are shown only when the rate is 3. A kong value of 0 means an empty socket. Any
		 // other value is used as the icon file name, so kong1 = 12 loads "UI/Textures_icon/12".
		 // The empty frame stays visible in both cases, and the sprite is added on top when the
		 // socket is filled.
		 if(zhuangbeiRate == 3){
			 if(GameDataManager.gameData_getzb[chosenGearIndex].kong1 == 0){
				 obj_chosenGear_detail_sprite_kong1.gameObject.SetActive(false);
				 obj_chosenGear_detail_empty_kong1.gameObject.SetActive(true);
			 }else{
 
				Texture iconTexture_1 = Resources.Load<Texture>("UI/Textures_icon/"+GameDataManager.gameData_getzb[chosenGearIndex].kong1);
				texture_chosenGear_detail_kong1.mainTexture = iconTexture_1;	
				obj_chosenGear_detail_sprite_kong1.gameObject.SetActive(true);
				obj_chosenGear_detail_empty_kong1.gameObject.SetActive(true);
			 }
			 if(GameDataManager.gameData_getzb[chosenGearIndex].kong2 == 0){
				 obj_chosenGear_detail_sprite_kong2.gameObject.SetActive(false);
				 obj_chosenGear_detail_empty_kong2.gameObject.SetActive(true);
			 }else{
 
				Texture iconTexture_2 = Resources.Load<Texture>("UI/Textures_icon/"+GameDataManager.gameData_getzb[chosenGearIndex].kong2);
				texture_chosenGear_detail_kong2.mainTexture = iconTexture_2;	
				obj_chosenGear_detail_sprite_kong2.gameObject.SetActive(true);
				obj_chosenGear_detail_empty_kong2.gameObject.SetActive(true);
			 }
			 if(GameDataManager.gameData_getzb[chosenGearIndex].kong3 == 0){
				 obj_chosenGear_detail_sprite_kong3.gameObject.SetActive(false);
				 obj_chosenGear_detail_empty_kong3.gameObject.SetActive(true);
			 }else{
 
				Texture iconTexture_3 = Resources.Load<Texture>("UI/Textures_icon/"+GameDataManager.gameData_getzb[chosenGearIndex].kong3);
				texture_chosenGear_detail_kong3.mainTexture = iconTexture_3;	
				obj_chosenGear_detail_sprite_kong3.gameObject.SetActive(true);
				obj_chosenGear_detail_empty_kong3.gameObject.SetActive(true);
			 }
		 }else{
			 // Any other rate hides all six socket objects.
			 obj_chosenGear_detail_sprite_kong1.gameObject.SetActive(false);
			 obj_chosenGear_detail_empty_kong1.gameObject.SetActive(false);
			 obj_chosenGear_detail_sprite_kong2.gameObject.SetActive(false);
			 obj_chosenGear_detail_empty_kong2.gameObject.SetActive(false);
			 obj_chosenGear_detail_sprite_kong3.gameObject.SetActive(false);
			 obj_chosenGear_detail_empty_kong3.gameObject.SetActive(false);
		 }
		
				//图标读取
				string tempIconStr = GameDataManager.gameData_getzb[chosenGearIndex].tu;	
				// Same fallback as the slot list: if no texture is found, the gear name label is
				// shown in place of the icon.
				Texture temptexture = Resources.Load<Texture>("UI/Textures_icon/"+tempIconStr);
				texture_chosenGear_detail_icon.mainTexture = temptexture;
			
				
				label_chosenGear_detail_iconName.text = GameDataManager.gameData_getzb[chosenGearIndex].name;
				
				if(temptexture == null){
					label_chosenGear_detail_iconName.gameObject.SetActive(true);	
					texture_chosenGear_detail_icon.gameObject.SetActive(false);
				}else{
					label_chosenGear_detail_iconName.gameObject.SetActive(false);	
					texture_chosenGear_detail_icon.gameObject.SetActive(true);
				}
		
		//装备介绍
		for (int i = 0; i < GameDataManager.gameData_getzb[chosenGearIndex].skillStr.Length; i++) {
			label_chosenGear_detail_skill [i].text = "";
		}
		
		int k = 0;
		// Non-empty strings are packed into consecutive labels through k, so {"a","","b"} fills
		// labels 0 and 1. Colour follows the original position: 0–1 white, 2–6 yellow, 7–11 red,
		// 12 orange. Any later position gets no colour prefix.
		for (int i = 0; i < GameDataManager.gameData_getzb[chosenGearIndex].skillStr.Length; i++) {
			
			if (GameDataManager.gameData_getzb [chosenGearIndex].skillStr [i] != "") {
				
				string color = "";
				
				if (i >= 0 && i < 2) {
					color = GameTextManager.white;
				} else if (i >= 2 && i < 7) {
					color = GameTextManager.yellow;
				} else if (i >= 7 && i < 12) {
					color = GameTextManager.red;
				} else if (i == 12) {
					color = GameTextManager.orange;
				}
				
				label_chosenGear_detail_skill [k].text = color + GameDataManager.gameData_getzb [chosenGearIndex].skillStr [i];
				
				k++;
			}
		}
		
		
		packageElementDetailUI.SetActive (true);
	}
	
	
	public void HidePackageElementDetail(){
		packageElementDetailUI.SetActive (false);
	}
	/// <summary>
	/// The index is stored as given, so callers must pass a list index, not a slot number.
	/// </summary>
	public void ShowPackageElementDetailAction(int index){
		chosenGearIndex = index;
		packageElementDetailActionUI.SetActive (true);
	}
	public void HidePackageElementDetailAction(){
		packageElementDetailActionUI.SetActive (false);
	}
	
	//==========================================================================
	//==========================================================================
	void ClickBtn_chosenGear_detail_takeOff(){
		GameSoundManager.playBtn ();
		
		HidePackageElementDetail ();
	}
	void ClickBtn_chosenGear_detail_xiezai(){
		GameSoundManager.playBtn ();
		
		
		//====================
		HidePackageElementDetail ();
		// Sends the entry's buwei, which is the 1-based slot, not the list index. The range check
		// only skips the request when chosenGearIndex is past the end of the list.
		if(GameDataManager.gameData_getzb != null && chosenGearIndex < GameDataManager.gameData_getzb.Count){
			GameWWWManager.Order_tuo(GameDataManager.GetUserId(),GameDataManager.gameData_getzb[chosenGearIndex].buwei);
		}
	}
	void ClickBtn_chosenGear_detail_close(){
		// Clears the icon name so a stale name is not shown the next time the popup opens.
		label_chosenGear_detail_iconName.text = "";
		GameSoundManager.playTab ();
		HidePackageElementDetail ();
	}
	
	
	void ClickBtn_chosenGear_detailAction_add(){
		GameSoundManager.playClick ();
		
		// No upper bound. For example, two adds from the start values give +3, 208 and 0.39.
		chosenGear_info_1_next++;
		chosenGear_info_2_next += 4f;
		chosenGear_info_3_next += 0.13f;
		UpdateUI_chosenGear_detailAction ();
	}
	void ClickBtn_chosenGear_detailAction_minus(){
		GameSoundManager.playClick ();
		// The level counter never drops below 1. At 1, this handler only redraws the labels.
		if(chosenGear_info_1_next>1){
			chosenGear_info_1_next--;
			chosenGear_info_2_next -=4f;
			chosenGear_info_3_next -=0.13f;
		}
		UpdateUI_chosenGear_detailAction ();
	}
	void UpdateUI_chosenGear_detailAction(){
		label_chosenGear_detailAction_info_next_1.text ="+"+chosenGear_info_1_next;
		// The cast truncates the life value. The third value is rounded to two decimals and parsed
		// back, so trailing zeros are dropped: 0.30 prints as "0.3%".
		label_chosenGear_detailAction_info_next_2.text ="生命  "+(int)chosenGear_info_2_next;
		label_chosenGear_detailAction_info_next_3.text ="抗暴  "+ float.Parse(chosenGear_info_3_next.ToString("#0.00"))+"%";
	}
	


	void ClickBtn_chosenGear_detailAction_yes(){
		GameSoundManager.playBtn ();
		
		HidePackageElementDetailAction ();
	}
	
	void ClickBtn_chosenGear_detailAction_no(){
		GameSoundManager.playBtn ();
		
		HidePackageElementDetailAction ();
		
	}
	
	
	
	public void RefreshRoleStatus(){
		
	}
	
	#region VIP
	
	void ClickBtn_vip()
	{
		// Closes the yijianfenjie and chongzhi panels first, so only the VIP panel is visible. The
		// labels are filled before the panel is shown.
		ClickBtn_yijianfenjie_close();
		GameSoundManager.playBtn();
		panel_chongzhi.SetActive(false);
		RefresVipInfo();
		obj_vip.SetActive(true);
	}
	
	void RefresVipInfo()
	{
		// vipLevel holds a points threshold per level, and the entry at Count - 2 is treated as
		// the top level. vipReward holds ten strings per level, so level 2 uses entries 20 to 29.
		// A level above Count - 2 matches neither branch and leaves every label unchanged.
		int vip = GameDataManager.GetVipLevel();
		GameTextManager.Set_vipReward();
		if (vip == (GameTextManager.vipLevel.Count - 2))
		{
			label_vip_title.text = GameTextManager.blue+"贵族" + vip;
			label_vipLevel_1.text = GameTextManager.blue+"贵族" + vip;
			label_vipLevel_2.text = "已满级";
			label_vip_info.text = GameTextManager.yellow+"已经达到最高级别";
			obj_vipBar.transform.localScale = new Vector3(1,1,1);
			for (int i = 0; i < label_vip_des.Length; i++)
			{
				int index = vip * 10 + i;
				label_vip_des[i].text = GameTextManager.vipReward[index].ToString();
			}
		}
		else if (vip < (GameTextManager.vipLevel.Count - 2))
		{
			int chongzhiVip = vip + 1;
			label_vip_title.text = GameTextManager.blue+"贵族" + vip;
			label_vipLevel_1.text = GameTextManager.blue+"贵族" + vip;
			label_vipLevel_2.text = GameTextManager.red+"贵族" + chongzhiVip;
			// Progress toward the next level. For example, with thresholds 1000 and 3000 and
			// leichong 2000: jiange = 2000, jiange2 = 1000, and the bar is (2000 − 1000) / 2000 =
			// 0.5.
			long jiange = GameTextManager.vipLevel[chongzhiVip] - GameTextManager.vipLevel[vip];
			long jiange2 = GameTextManager.vipLevel[chongzhiVip] - GameDataManager.gameData_getrolestatus.leichong;
			float barWidth = (float)(jiange - jiange2) / jiange;
			// A leichong below the current threshold gives a negative width, and one above the
			// next threshold gives more than 1. Both are clamped to the 0–1 range.
			if (barWidth < 0)
			{
				barWidth = 0;
			}
			if (barWidth > 1)
			{
				barWidth = 1;
			}
			label_vip_info.text = "还有"+GameTextManager.red+jiange2+GameTextManager.white+"点数达到"+GameTextManager.red+"贵族" + chongzhiVip;
			obj_vipBar.transform.localScale = new Vector3(barWidth,1,1);

			for (int i = 0; i < label_vip_des.Length; i++)
			{
				int index = vip * 10 + i;
				label_vip_des[i].text = GameTextManager.vipReward[index];
			}
		}
	}
	
	void ClickBtn_vipClose()
	{
		GameSoundManager.playTab();
		panel_chongzhi.SetActive(false);
		obj_vip.SetActive(false);
		
	}
	
	void ClickBtn_vip_question()
	{
		// The viewer always opens at level 1 with the previous button hidden.
		vipQuestionIndex = 1;
		
		btn_vip_question_previous.gameObject.SetActive(false);
		btn_vip_question_next.gameObject.SetActive(true);

		ClickBtn_yijianfenjie_close();
		GameSoundManager.playBtn();
		panel_chongzhi.SetActive(false);
		RefresVipQuestionInfo();
		obj_vip_question.SetActive(true);
		
	}
	
	void ClickBtn_vip_question_close()
	{
		GameSoundManager.playTab();
		panel_chongzhi.SetActive(false);
		obj_vip_question.SetActive(false);
		
	}
	
	void RefresVipQuestionInfo()
	{
		for (int i = 0; i < label_vip_question_des.Length; i++)
		{
			// Reward rows for the shown level are entries level × 10 + i, so level 3 uses 30 to
			// 39. The info line shows that level's threshold from vipLevel.
			int index = vipQuestionIndex * 10 + i;
			label_vip_question_des[i].text = GameTextManager.vipReward[index];
			label_vip_question_info.text = "贵族"+vipQuestionIndex+"需要"+GameTextManager.vipLevel[vipQuestionIndex]+"点";
		}
	}
	
	void ClickBtn_vip_question_next()
	{
		// Below 9, this step increments and keeps both buttons. From 9, it moves to 10 and hides
		// the next button, so 10 is the highest level reachable.
		if(vipQuestionIndex<9){
			
			btn_vip_question_previous.gameObject.SetActive(true);
			btn_vip_question_next.gameObject.SetActive(true);
			
			vipQuestionIndex++;
			RefresVipQuestionInfo ();
		}else if(vipQuestionIndex==9){
			
			btn_vip_question_previous.gameObject.SetActive(true);
			btn_vip_question_next.gameObject.SetActive(false);
			
			vipQuestionIndex++;
			RefresVipQuestionInfo ();
		}
	}
	
	void ClickBtn_vip_question_previous()
	{
		// Above 2, this step decrements and keeps both buttons. From 2, it moves to 1 and hides
		// the previous button, so 1 is the lowest level reachable.
		if(vipQuestionIndex>2){
			
			btn_vip_question_previous.gameObject.SetActive(true);
			btn_vip_question_next.gameObject.SetActive(true);
			
			
			vipQuestionIndex--;
			RefresVipQuestionInfo ();
		}else if(vipQuestionIndex==2){
			
			btn_vip_question_previous.gameObject.SetActive(false);
			btn_vip_question_next.gameObject.SetActive(true);
			
			vipQuestionIndex--;
			RefresVipQuestionInfo ();
		}
	}
	
	
	#region 充值
	
	
	void ClickBtn_chongzhi()
	{
		GameSoundManager.playBtn();
		panel_chongzhi.SetActive(true);
	}
	
	void ClickBtn_chongzhi_1()
	{
		// Each of the six buttons sends the user id with its own fixed value through
		// Order_chongzhi.
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 38);
	}

	void ClickBtn_chongzhi_2()
	{
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 98);
	}
	
	void ClickBtn_chongzhi_3()
	{
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 158);
	}
	
	void ClickBtn_chongzhi_4()
	{
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 258);
	}
	
	void ClickBtn_chongzhi_5()
	{
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 398);
	}
	
	void ClickBtn_chongzhi_6()
	{
		GameSoundManager.playBtn();
		//获取订单号
		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 698);
	}
	
	
	void ClickBtn_chongzhi_close()
	{
		GameSoundManager.playTab();
		
		panel_chongzhi.SetActive(false);
		
		// Redraws the VIP labels so points gained while the panel was open are shown.
		RefresVipInfo();
	}
	
	/// <summary>
	/// Only shows a pop message for success or failure. It does not refresh the VIP panel or the
	/// currency labels.
	/// </summary>
	public void Res_chongchi(bool isChongzhiSuccessful){
		if(isChongzhiSuccessful){
			GamePlay_Panel.ShowPopInfo("充值成功");
		}else{
			GamePlay_Panel.ShowPopInfo("充值失败");
		}
	}
	

	void ClickBtn_yijianfenjie()
	{
		// Hides the VIP panel first. The confirm step shows the yes and no buttons and hides ok.
		ClickBtn_vipClose();
		btn_yijianfenjie_yes.gameObject.SetActive(true);
		btn_yijianfenjie_no.gameObject.SetActive(true);
		btn_yijianfenjie_ok.gameObject.SetActive(false);
		GameSoundManager.playBtn();
		panel_yijianfenjie.SetActive(true);
	}
	void ClickBtn_yijianfenjie_close()
	{
		GameSoundManager.playTab();
		panel_yijianfenjie.SetActive(false);
	}

	void ClickBtn_yijianfenjie_no()
	{
		GameSoundManager.playTab();
		panel_yijianfenjie.SetActive(false);
	}

	void ClickBtn_yijianfenjie_ok()
	{
		GameSoundManager.playTab();
		panel_yijianfenjie.SetActive(false);
	}

	void ClickBtn_yijianfenjie_yes()
	{
		GameSoundManager.playTab();
		panel_yijianfenjie.SetActive(false);
		// Closes the panel and sends Order_yijianfenjie with the user id and 0.
		GameWWWManager.Order_yijianfenjie(GameDataManager.GetUserId(), 0);
	}

	#endregion
	#endregion
}
