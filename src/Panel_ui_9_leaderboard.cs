/*
 * Shows a ranking list of players, either by combat power (type 0) or by level (type 1), with a
 * detail view of one player's stats and gear and a further popup for a single gear item. SetInfo
 * picks the list, calls GameWWWManager.Order_getrolestatus for the current user and builds one
 * scroll row per ranked player. Each row calls back into ShowPlayerDetail with its index. The
 * index and type stored there drive the six gear-slot buttons, which open ShowWeaponDetail.
 * Switching the list type or closing destroys this panel and hands control back to the object
 * named GamePlay_Panel.
 */
using UnityEngine;


public class Panel_ui_9_leaderboard : MonoBehaviour
{
	/// <summary>
	/// One script per scroll row, filled by SetScrollViewElements. It stays null until the first
	/// list is built, which is why OnEnable checks it.
	/// </summary>
	private Panel_ui_9_leaderboardElement[] elementScripts;

	/// <summary>
	/// Row count of the current list, taken from the player list of whichever ranking mType
	/// selects.
	/// </summary>
	private int totalElmentAmount;


	/// <summary>
	/// Template cloned once per ranked player. Each clone must carry a
	/// Panel_ui_9_leaderboardElement component, because SetScrollViewElements fetches that
	/// component from every clone.
	/// </summary>
	public GameObject scroll_prefab;
	/// <summary>
	/// Receives the row clones. It is hidden while the player detail view is open and shown again
	/// when that view closes.
	/// </summary>
	public GameObject scroll_prefab_parent;
    public UIButton btn_close;
	public UIButton btn_zhanli;
	public UIButton btn_level;
	private int mIndex;//当前选择的请求排名角色index
	
	private int mType;//[0:战力排名] [1:等级排名]

	public UILabel label_title;

	public GameObject obj_playerDetail;
	public UIButton btn_playerDetail_close;
	/// <summary>
	/// Gear-slot buttons in slot order. Start wires the button at array position i to
	/// ClickBtn_playerDetail_weapon_(i+1), and that handler opens slot i.
	/// </summary>
	public UIButton[] btn_playerDetail_weapon;
	
	/// <summary>
	/// These per-slot arrays share the slot number used in the player's zb array, so each needs at
	/// least as many entries as zb has.
	/// </summary>
	public UITexture[] texture_playerDetail_weaponIcon;
	public GameObject[] obj_playerDetail_noneTexture;
	public UILabel[] label_playerDetail_gearName;
	public UILabel[] label_playerDetail_gearSkill_1;
	public UILabel[] label_playerDetail_gearSkill_2;
	
	//对方数据
	public UILabel label_playerDetail_name;
	public UILabel label_playerDetail_level;
	public UILabel label_playerDetail_zhanli;
	
	public UILabel label_playerDetail_wuli;
	public UILabel label_playerDetail_minjie;
	public UILabel label_playerDetail_dingli;
	public UILabel label_playerDetail_tizhi;
	public UILabel label_playerDetail_gongji;
	public UILabel label_playerDetail_mingzhong;
	public UILabel label_playerDetail_qixue;
	public UILabel label_playerDetail_fangyu;
	public UILabel label_playerDetail_shanbi;
	public UILabel label_playerDetail_baoji;
	public UILabel label_playerDetail_jianren;
	public UILabel label_playerDetail_fali;
	
	/// <summary>
	/// Socket icon holders for the gear popup, shown only when the matching socket value is
	/// nonzero.
	/// </summary>
	public GameObject obj_playerDetail_sprite_kong1;
	public GameObject obj_playerDetail_sprite_kong2;
	public GameObject obj_playerDetail_sprite_kong3;
	
	/// <summary>
	/// Socket frames, shown for all three sockets of a rate-3 item and hidden for every other item.
	/// </summary>
	public GameObject obj_playerDetail_empty_kong1;
	public GameObject obj_playerDetail_empty_kong2;
	public GameObject obj_playerDetail_empty_kong3;
	
	public UITexture texture_playerDetail_kong1;
	public UITexture texture_playerDetail_kong2;
	public UITexture texture_playerDetail_kong3;

	//gearDetail
	public GameObject obj_gearDetail;
	public UIButton btn_gearDetail_close;
	public UITexture texture_gearDetail_weaponIcon;
	public UILabel label_gearDetail_iconName;
	public UILabel label_gearDetail_name;
	public UILabel label_gearDetail_level;
	public UILabel label_gearDetail_type;
	public UILabel label_gearDetail_needLevel;
	public UILabel label_gearDetail_rate;
	public UILabel[] label_gearDetail_skill;


	/// <summary>
	/// Exactly one of these two is active in the detail view, chosen by whether the ranked name
	/// equals the logged-in account.
	/// </summary>
	public GameObject obj_me;
	public GameObject obj_enemy;

	/// <summary>
	/// Every button is bound to a handler by method name through NGUI's EventDelegate, so each
	/// string here must match an existing method name of this class.
	/// </summary>
	void Start()
	{
        EventDelegate click_close = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(click_close);

		EventDelegate click_zhanli = new EventDelegate(this, "ClickBtn_zhanli");
		btn_zhanli.onClick.Add(click_zhanli);
		
		EventDelegate click_level = new EventDelegate(this, "ClickBtn_level");
		btn_level.onClick.Add(click_level);

		EventDelegate click_playerDetail_close = new EventDelegate(this, "ClickBtn_playerDetail_close");
		btn_playerDetail_close.onClick.Add(click_playerDetail_close);
		
		for (int i = 0; i < btn_playerDetail_weapon.Length; i++) 
		{
			int j = i + 1;
			// Handler names count from 1 while the array counts from 0; handlers exist for _1
			// through _6.
			EventDelegate click_playerDetail_weapon = new EventDelegate(this, "ClickBtn_playerDetail_weapon_" + j);
			btn_playerDetail_weapon[i].onClick.Add(click_playerDetail_weapon);
		}

		EventDelegate click_gearDetail_close = new EventDelegate(this, "ClickBtn_gearDetail_close");
		btn_gearDetail_close.onClick.Add(click_gearDetail_close);
	}

	/// <summary>
	/// Relabels the existing rows with the current mType whenever the panel is re-enabled. Before
	/// the first SetScrollViewElements call there are no rows, so nothing happens.
	/// </summary>
	void OnEnable()
	{
		if (elementScripts != null)
		{
			for (int i = 0; i < elementScripts.Length; i++)
			{
				elementScripts[i].SetInfo(i,mType);
			}
		}
	}

	/// <summary>
	/// Entry point for showing a list. type must be 0 or 1: any other value leaves the title and
	/// the row count as they were before.
	/// </summary>
	public void SetInfo(int type)
	{
		mType = type;
        // The rows below are built from whatever GameDataManager.gameData_rankpk or
        // gameData_ranklv hold at the moment of this call.
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());

		if (mType == 0)
		{
			label_title.text = "战力排行榜";
		}
		else if (mType == 1)
		{
			label_title.text = "等级排行榜";
		}
		SetScrollViewElements();
	}

	/// <summary>
	/// Builds the rows. The count comes from the selected ranking's player list. UIRootManager
	/// creates that many clones under scroll_prefab_parent, with 90 passed as distance_y, and each
	/// row script then gets its index and the type. Example: 20 players in gameData_ranklv with
	/// mType 1 gives rows 0 to 19, each showing a level.
	/// </summary>
	private void SetScrollViewElements()
	{
		if (mType == 0)
		{
			totalElmentAmount = GameDataManager.gameData_rankpk.player.Count;
		}
		else if (mType == 1)
		{
			totalElmentAmount = GameDataManager.gameData_ranklv.player.Count;
		}
		

		int distance_y = 90;
		// The array returned on the next line replaces this one, and the loop below needs it to
		// hold at least totalElmentAmount clones.
		GameObject[] elements = new GameObject[totalElmentAmount];
		elements = UIRootManager.GetInstance().SetScrollViewElements(this.scroll_prefab, this.scroll_prefab_parent, this.gameObject, this.totalElmentAmount, distance_y);
        // Reallocated on every build, so a later OnEnable refreshes only the rows of the most
        // recent list.
        elementScripts = new Panel_ui_9_leaderboardElement[totalElmentAmount];
		for (int i = 0; i < this.totalElmentAmount; i++)
		{
			//保存脚本引用
			elementScripts[i] = elements[i].GetComponent<Panel_ui_9_leaderboardElement>();
			
			elementScripts[i].SetInfo(i,mType);
		}

	
	}
	
	void ClickBtn_zhanli()
	{
		GameSoundManager.playTab();
		// Combat-power tab, type 0; the level tab below passes 1.
		ChangeLeaderboard(0);
	}
	
	void ClickBtn_level()
	{
		GameSoundManager.playTab();
		ChangeLeaderboard(1);
	}

	/// <summary>
	/// Switching tabs rebuilds the panel instead of refreshing it. This panel is destroyed and
	/// GamePlay_Panel.ClickLeaderboard is asked to open the list of the new type.
	/// </summary>
	void ChangeLeaderboard(int type)
	{
		mType = type;
		Object.Destroy(this.gameObject);
		// Unity defers Destroy until the end of the frame, so this lookup and call still run from
		// the panel being removed.
		GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickLeaderboard(mType);
	}
	
	/// <summary>
	/// Closing resets GamePlay_Panel.currentIndex to -1 and returns to the battle view through
	/// ClickBtn_1_battle. The lookup by name needs an active GameObject called GamePlay_Panel.
	/// </summary>
	void ClickBtn_close()
	{
        Object.Destroy(this.gameObject);
        GamePlay_Panel.currentIndex = -1;
		GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
	}

	public void RefreshRoleStatus()
	{
		
	}

	/// <summary>
	/// Returns from the player detail to the list by reversing the two SetActive calls made in
	/// ShowPlayerDetail.
	/// </summary>
	public void ClickBtn_playerDetail_close()
	{
		GameSoundManager.playTab();
		obj_playerDetail.SetActive (false);
		scroll_prefab_parent.SetActive (true);
	}

	/// <summary>
	/// Called by a row's button with its index and list type. Both values are stored in mIndex and
	/// mType so that the gear-slot handlers and ShowWeaponDetail later read the same player. index
	/// must be a valid position in the chosen ranking's player list. The two branches are parallel:
	/// type 0 reads gameData_rankpk and type 1 reads gameData_ranklv.
	/// </summary>
	public void ShowPlayerDetail(int index ,int type)
	{
		obj_playerDetail.SetActive (true);
		scroll_prefab_parent.SetActive (false);
		mIndex = index;
		mType = type;
		
		if (mType == 0)
		{
			label_playerDetail_name.text = GameDataManager.gameData_rankpk.player[mIndex].name;
			label_playerDetail_level.text = "等级"+GameDataManager.gameData_rankpk.player[mIndex].lv.ToString();
			label_playerDetail_zhanli.text = GameDataManager.gameData_rankpk.player[mIndex].zhanli.ToString();
			
			label_playerDetail_wuli.text = GameDataManager.gameData_rankpk.player[mIndex].wulis.ToString();
			label_playerDetail_minjie.text = GameDataManager.gameData_rankpk.player[mIndex].minjies.ToString();
			label_playerDetail_dingli.text = GameDataManager.gameData_rankpk.player[mIndex].dinglis.ToString();
			label_playerDetail_tizhi.text = GameDataManager.gameData_rankpk.player[mIndex].tizhis.ToString();
			label_playerDetail_gongji.text = GameDataManager.gameData_rankpk.player[mIndex].gongjis.ToString();
			label_playerDetail_mingzhong.text = GameDataManager.gameData_rankpk.player[mIndex].mingzhongs.ToString();
			label_playerDetail_qixue.text = GameDataManager.gameData_rankpk.player[mIndex].qixues.ToString();
			label_playerDetail_fangyu.text = GameDataManager.gameData_rankpk.player[mIndex].fangyus.ToString();
			label_playerDetail_shanbi.text = GameDataManager.gameData_rankpk.player[mIndex].shanbis.ToString();
			label_playerDetail_baoji.text = GameDataManager.gameData_rankpk.player[mIndex].baojis.ToString();
			label_playerDetail_jianren.text = GameDataManager.gameData_rankpk.player[mIndex].jianrens.ToString();
			label_playerDetail_fali.text = GameDataManager.gameData_rankpk.player[mIndex].falis.ToString();
			// The self marker compares the logged-in account with the ranked player's name, so any
			// ranked entry whose name matches the account is shown as the local player.
			if(GameDataManager.GetUserAccount() == GameDataManager.gameData_rankpk.player[mIndex].name)
			{
				obj_me.SetActive (true);
				obj_enemy.SetActive (false);
			}
			else
			{
				obj_me.SetActive (false);
				obj_enemy.SetActive (true);
			}
			
			// One pass per gear slot the player has. A slot whose name is null or empty counts as
			// unequipped and gets the placeholder instead of an icon and labels.
			for (int i = 0; i < GameDataManager.gameData_rankpk.player[mIndex].zb.Length; i++) 
			{
				
				if(!string.IsNullOrEmpty(GameDataManager.gameData_rankpk.player[mIndex].zb[i].name))
				{
					// The name colour comes from the item's rate, which GameDataManager derives
					// from its skill strings. The label then reads colour + name + "+" + level, so
					// a level-5 item ends in +5.
					string tu_color_gear = GameDataManager.GetZhuangbeiColor(GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_rankpk.player[mIndex].zb[i].skillStr));
					label_playerDetail_gearName[i].text = tu_color_gear +GameDataManager.gameData_rankpk.player[mIndex].zb[i].name+"+"+GameDataManager.gameData_rankpk.player[mIndex].zb[i].lv;
					label_playerDetail_gearName[i].gameObject.SetActive(true);
					
					string tu = GameDataManager.gameData_rankpk.player[mIndex].zb[i].tu;
					// Resources.Load returns null when no texture with that name exists under
					// UI/Textures_icon, and that case is handled a few lines below.
					Texture weaponIcon = Resources.Load <Texture>("UI/Textures_icon/"+tu);
					texture_playerDetail_weaponIcon[i].mainTexture = weaponIcon;
					texture_playerDetail_weaponIcon[i].gameObject.SetActive(true);
					obj_playerDetail_noneTexture[i].SetActive(false);
					
					// skillStr needs at least two entries, because entries 0 and 1 are read
					// without a check.
					label_playerDetail_gearSkill_1[i].text=GameDataManager.gameData_rankpk.player[mIndex].zb[i].skillStr[0];
					label_playerDetail_gearSkill_2[i].text=GameDataManager.gameData_rankpk.player[mIndex].zb[i].skillStr[1];
					
					// Without an icon, the two skill lines take the icon's place. With an icon,
					// they are hidden so only the picture shows.
					if(weaponIcon == null)
					{
						label_playerDetail_gearSkill_1[i].gameObject.SetActive(true);
						label_playerDetail_gearSkill_2[i].gameObject.SetActive(true);
						texture_playerDetail_weaponIcon[i].gameObject.SetActive(false);
					}
					else
					{
						label_playerDetail_gearSkill_1[i].gameObject.SetActive(false);
						label_playerDetail_gearSkill_2[i].gameObject.SetActive(false);
						texture_playerDetail_weaponIcon[i].gameObject.SetActive(true);
					}
					
				}
				else
				{
					texture_playerDetail_weaponIcon[i].gameObject.SetActive(false);
					obj_playerDetail_noneTexture[i].SetActive(true);
					label_playerDetail_gearName[i].gameObject.SetActive(false);
					label_playerDetail_gearSkill_1[i].gameObject.SetActive(false);
					label_playerDetail_gearSkill_2[i].gameObject.SetActive(false);
				}
			}
		}
		else if (mType == 1)
		{
			label_playerDetail_name.text = GameDataManager.gameData_ranklv.player[mIndex].name;
			label_playerDetail_level.text = "等级"+GameDataManager.gameData_ranklv.player[mIndex].lv.ToString();
			label_playerDetail_zhanli.text = GameDataManager.gameData_ranklv.player[mIndex].zhanli.ToString();
			
			label_playerDetail_wuli.text = GameDataManager.gameData_ranklv.player[mIndex].wulis.ToString();
			label_playerDetail_minjie.text = GameDataManager.gameData_ranklv.player[mIndex].minjies.ToString();
			label_playerDetail_dingli.text = GameDataManager.gameData_ranklv.player[mIndex].dinglis.ToString();
			label_playerDetail_tizhi.text = GameDataManager.gameData_ranklv.player[mIndex].tizhis.ToString();
			label_playerDetail_gongji.text = GameDataManager.gameData_ranklv.player[mIndex].gongjis.ToString();
			label_playerDetail_mingzhong.text = GameDataManager.gameData_ranklv.player[mIndex].mingzhongs.ToString();
			label_playerDetail_qixue.text = GameDataManager.gameData_ranklv.player[mIndex].qixues.ToString();
			label_playerDetail_fangyu.text = GameDataManager.gameData_ranklv.player[mIndex].fangyus.ToString();
			label_playerDetail_shanbi.text = GameDataManager.gameData_ranklv.player[mIndex].shanbis.ToString();
			label_playerDetail_baoji.text = GameDataManager.gameData_ranklv.player[mIndex].baojis.ToString();
			label_playerDetail_jianren.text = GameDataManager.gameData_ranklv.player[mIndex].jianrens.ToString();
			label_playerDetail_fali.text = GameDataManager.gameData_ranklv.player[mIndex].falis.ToString();

			if(GameDataManager.GetUserAccount() == GameDataManager.gameData_ranklv.player[mIndex].name)
			{
				obj_me.SetActive (true);
				obj_enemy.SetActive (false);
			}
			else
			{
				obj_me.SetActive (false);
				obj_enemy.SetActive (true);
			}
			
			// Same slot handling as the combat-power branch, with every value read from
			// gameData_ranklv.
			for (int i = 0; i < GameDataManager.gameData_ranklv.player[mIndex].zb.Length; i++) 
			{
				
				if(!string.IsNullOrEmpty(GameDataManager.gameData_ranklv.player[mIndex].zb[i].name))
				{
					string tu_color_gear = GameDataManager.GetZhuangbeiColor(GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_ranklv.player[mIndex].zb[i].skillStr));
					label_playerDetail_gearName[i].text = tu_color_gear +GameDataManager.gameData_ranklv.player[mIndex].zb[i].name+"+"+GameDataManager.gameData_ranklv.player[mIndex].zb[i].lv;
					label_playerDetail_gearName[i].gameObject.SetActive(true);
					
					string tu = GameDataManager.gameData_ranklv.player[mIndex].zb[i].tu;
					Texture weaponIcon = Resources.Load <Texture>("UI/Textures_icon/"+tu);
					texture_playerDetail_weaponIcon[i].mainTexture = weaponIcon;
					texture_playerDetail_weaponIcon[i].gameObject.SetActive(true);
					obj_playerDetail_noneTexture[i].SetActive(false);
					
					label_playerDetail_gearSkill_1[i].text=GameDataManager.gameData_ranklv.player[mIndex].zb[i].skillStr[0];
					label_playerDetail_gearSkill_2[i].text=GameDataManager.gameData_ranklv.player[mIndex].zb[i].skillStr[1];
					
					if(weaponIcon == null)
					{
						label_playerDetail_gearSkill_1[i].gameObject.SetActive(true);
						label_playerDetail_gearSkill_2[i].gameObject.SetActive(true);
						texture_playerDetail_weaponIcon[i].gameObject.SetActive(false);
					}
					else
					{
						label_playerDetail_gearSkill_1[i].gameObject.SetActive(false);
						label_playerDetail_gearSkill_2[i].gameObject.SetActive(false);
						texture_playerDetail_weaponIcon[i].gameObject.SetActive(true);
					}
					
				}
				else
				{
					texture_playerDetail_weaponIcon[i].gameObject.SetActive(false);
					obj_playerDetail_noneTexture[i].SetActive(true);
					label_playerDetail_gearName[i].text =GameTextManager.white + GameTextManager.gearTypeName[i+1];
					label_playerDetail_gearName[i].gameObject.SetActive(false);
					label_playerDetail_gearSkill_1[i].gameObject.SetActive(false);
					label_playerDetail_gearSkill_2[i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Clears the icon-name text before hiding the popup. ShowWeaponDetail writes it again on the
	/// next open.
	/// </summary>
	public void ClickBtn_gearDetail_close()
	{
		label_gearDetail_iconName.text = "";
		GameSoundManager.playTab();
		obj_gearDetail.SetActive (false);
	}
	
	/// <summary>
	/// Each slot handler looks up the stored player in the list chosen by mType and opens the gear
	/// popup only if that slot is equipped. The slot number is fixed per handler, so weapon_1 uses
	/// slot 0 and weapon_6 uses slot 5.
	/// </summary>
	public void ClickBtn_playerDetail_weapon_1()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[0].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (0);
		}
		
	}
	
	public void ClickBtn_playerDetail_weapon_2()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[1].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (1);
		}
		
	}
	
	public void ClickBtn_playerDetail_weapon_3()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[2].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (2);
		}
		
	}
	
	public void ClickBtn_playerDetail_weapon_4()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[3].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (3);
		}
		
	}
	
	public void ClickBtn_playerDetail_weapon_5()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[4].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (4);
		}
		
	}
	
	public void ClickBtn_playerDetail_weapon_6()
	{
		GameSoundManager.playBtn();
		if (!string.IsNullOrEmpty ((mType == 0 ? GameDataManager.gameData_rankpk : GameDataManager.gameData_ranklv).player[mIndex].zb[5].name)) 
		{
			obj_gearDetail .SetActive (true);
			ShowWeaponDetail (5);
		}
		
	}

	//显示武器详情
	public void ShowWeaponDetail(int weaponIndex)
	{
		// Fills the gear popup for slot weaponIndex of the player stored by ShowPlayerDetail.
		// mType picks the ranking, and the two branches do the same work. When no icon texture
		// loads, the item name text is shown in its place.
		if (mType == 0)
		{
			string tu = GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].tu;
			Texture weaponIcon = Resources.Load <Texture>("UI/Textures_icon/"+tu);
			texture_gearDetail_weaponIcon.mainTexture = weaponIcon;
			
			label_gearDetail_iconName.text = GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].name;
			if(weaponIcon == null)
			{	
				label_gearDetail_iconName.gameObject.SetActive(true);
				texture_gearDetail_weaponIcon.gameObject.SetActive(false);
			}
			else
			{
				label_gearDetail_iconName.gameObject.SetActive(false);
				texture_gearDetail_weaponIcon.gameObject.SetActive(true);
			}
			
			// buwei is used directly as an index into gearTypeName, and rate is used below as an
			// index into gearRateName, so both values must fall within those arrays.
			label_gearDetail_type.text = GameTextManager.gearTypeName[GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].buwei ];
			label_gearDetail_needLevel.text = GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].needlv.ToString();
			
			// A rate of 3 is the only value that shows the three socket rows; any other rate hides
			// all six socket objects.
			int rate = GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].skillStr);
			string color = GameDataManager.GetZhuangbeiColor(rate);
			//--可开槽装备
			if(rate == 3)
			{
				// A socket value of 0 shows the frame without an icon. Any other value becomes a
				// texture name under UI/Textures_icon; for example, 12 loads UI/Textures_icon/12.
				if(GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong1 == 0)
				{
					obj_playerDetail_sprite_kong1.gameObject.SetActive(false);
					obj_playerDetail_empty_kong1.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon1 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong1);
					texture_playerDetail_kong1.mainTexture = kongIcon1;
					obj_playerDetail_sprite_kong1.gameObject.SetActive(true);
					obj_playerDetail_empty_kong1.gameObject.SetActive(true);
				}
				
				if(GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong2 == 0)
				{
					obj_playerDetail_sprite_kong2.gameObject.SetActive(false);
					obj_playerDetail_empty_kong2.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon2 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong2);
					texture_playerDetail_kong2.mainTexture = kongIcon2;
					obj_playerDetail_sprite_kong2.gameObject.SetActive(true);
					obj_playerDetail_empty_kong2.gameObject.SetActive(true);
				}
				
				if(GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong3 == 0)
				{
					obj_playerDetail_sprite_kong3.gameObject.SetActive(false);
					obj_playerDetail_empty_kong3.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon3 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].kong3);
					texture_playerDetail_kong3.mainTexture = kongIcon3;
					obj_playerDetail_sprite_kong3.gameObject.SetActive(true);
					obj_playerDetail_empty_kong3.gameObject.SetActive(true);
				}
				
			}
			//--普通装备
			else
			{
				obj_playerDetail_sprite_kong1.gameObject.SetActive(false);
				obj_playerDetail_empty_kong1.gameObject.SetActive(false);
				obj_playerDetail_sprite_kong2.gameObject.SetActive(false);
				obj_playerDetail_empty_kong2.gameObject.SetActive(false);
				obj_playerDetail_sprite_kong3.gameObject.SetActive(false);
				obj_playerDetail_empty_kong3.gameObject.SetActive(false);
			}
			
			// Title line: the rate name and the item name in the rate colour, then the level in
			// blue, for example rate name, item name, +3.
			string levelText = GameTextManager.blue + "+" + GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].lv.ToString();
			string rateName = color + GameTextManager.gearRateName[rate];
			label_gearDetail_name.text = rateName + " " +color + GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].name + " " + levelText;
			
			// Every skill label is cleared first so that lines from a previously shown item never
			// remain.
			for (int i = 0; i < label_gearDetail_skill.Length; i++) 
			{
				label_gearDetail_skill[i].text = "";
			}
			// j counts only non-empty skills, so the filled labels are packed from the top while
			// the colour still follows the original position i.
			int j = 0;
			
			for (int i = 0; i < GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].skillStr.Length; i++) 
			{
				if(GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].skillStr[i] != "")
				{
					
					// Colour by position: 0–1 white, 2–6 yellow, 7–11 red, 12 orange, and no
					// colour prefix past 12. Example: skillStr {"a", "", "b"} fills label 0 with a
					// white a and label 1 with a yellow b.
					string strColor = "";
					if (i >= 0 && i < 2)
					{
						strColor = GameTextManager.white;
					}
					else if (i >= 2 && i < 7)
					{
						strColor = GameTextManager.yellow;
					}
					else if (i >= 7 && i < 12)
					{
						strColor = GameTextManager.red;
					}
					else if (i == 12)
					{
						strColor = GameTextManager.orange;
					}
					
					// label_gearDetail_skill needs at least as many entries as the item has
					// non-empty skill strings.
					label_gearDetail_skill[j].text = strColor + GameDataManager.gameData_rankpk.player[mIndex].zb[weaponIndex].skillStr[i];
					j++;
				}	
				
			}
		}
		else if (mType == 1)
		{
			string tu = GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].tu;
			Texture weaponIcon = Resources.Load <Texture>("UI/Textures_icon/"+tu);
			texture_gearDetail_weaponIcon.mainTexture = weaponIcon;
			label_gearDetail_iconName.text = GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].name;
			// Same icon-or-name fallback as the type-0 branch, written as two boolean toggles.
			label_gearDetail_iconName.gameObject.SetActive(weaponIcon == null);
			texture_gearDetail_weaponIcon.gameObject.SetActive(weaponIcon != null);
			
			label_gearDetail_type.text = GameTextManager.gearTypeName[GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].buwei ];
			label_gearDetail_needLevel.text = GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].needlv.ToString();
			
			int rate = GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].skillStr);
			string color = GameDataManager.GetZhuangbeiColor(rate);
			//--可开槽装备
			if(rate == 3)
			{
				if(GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong1 == 0)
				{
					obj_playerDetail_sprite_kong1.gameObject.SetActive(false);
					obj_playerDetail_empty_kong1.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon1 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong1);
					texture_playerDetail_kong1.mainTexture = kongIcon1;
					obj_playerDetail_sprite_kong1.gameObject.SetActive(true);
					obj_playerDetail_empty_kong1.gameObject.SetActive(true);
				}
				
				if(GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong2 == 0)
				{
					obj_playerDetail_sprite_kong2.gameObject.SetActive(false);
					obj_playerDetail_empty_kong2.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon2 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong2);
					texture_playerDetail_kong2.mainTexture = kongIcon2;
					obj_playerDetail_sprite_kong2.gameObject.SetActive(true);
					obj_playerDetail_empty_kong2.gameObject.SetActive(true);
				}
				
				if(GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong3 == 0)
				{
					obj_playerDetail_sprite_kong3.gameObject.SetActive(false);
					obj_playerDetail_empty_kong3.gameObject.SetActive(true);
				}
				else
				{
					Texture kongIcon3 = Resources.Load <Texture>("UI/Textures_icon/"+GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].kong3);
					texture_playerDetail_kong3.mainTexture = kongIcon3;
					obj_playerDetail_sprite_kong3.gameObject.SetActive(true);
					obj_playerDetail_empty_kong3.gameObject.SetActive(true);
				}
				
			}
			//--普通装备
			else
			{
				obj_playerDetail_sprite_kong1.gameObject.SetActive(false);
				obj_playerDetail_empty_kong1.gameObject.SetActive(false);
				obj_playerDetail_sprite_kong2.gameObject.SetActive(false);
				obj_playerDetail_empty_kong2.gameObject.SetActive(false);
				obj_playerDetail_sprite_kong3.gameObject.SetActive(false);
				obj_playerDetail_empty_kong3.gameObject.SetActive(false);
			}
			
			// Builds the title exactly as the type-0 branch does, reading from gameData_ranklv.
			string levelText = GameTextManager.blue + "+" + GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].lv.ToString();
			string rateName = color + GameTextManager.gearRateName[rate];
			label_gearDetail_name.text = rateName + " " +color + GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].name + " " + levelText;
			
			for (int i = 0; i < label_gearDetail_skill.Length; i++) 
			{
				label_gearDetail_skill[i].text = "";
			}
			int j = 0;
			
			for (int i = 0; i < GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].skillStr.Length; i++) 
			{
				if(GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].skillStr[i] != "")
				{
					
					string strColor = "";
					if (i >= 0 && i < 2)
					{
						strColor = GameTextManager.white;
					}
					else if (i >= 2 && i < 7)
					{
						strColor = GameTextManager.yellow;
					}
					else if (i >= 7 && i < 12)
					{
						strColor = GameTextManager.red;
					}
					else if (i == 12)
					{
						strColor = GameTextManager.orange;
					}
					
					label_gearDetail_skill[j].text = strColor + GameDataManager.gameData_ranklv.player[mIndex].zb[weaponIndex].skillStr[i];
					j++;
				}	
				
			}
		}
	}
}
