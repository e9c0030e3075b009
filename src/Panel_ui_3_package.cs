/*
 * Runs the bag screen as an object that is destroyed and rebuilt on every page or slot change,
 * with two detail dialogs drawn over the list. Player actions are checked locally and sent as
 * GameWWWManager Order_* requests. Replies come back through Res_zhuangbei and the RefreshInfo_
 * and Refresh callbacks, which patch the open piece in the GameDataManager list and redraw it. The
 * open piece is tracked by zbbagid rather than by row, because the gear lists can be refilled
 * while a detail is open. State that must survive a rebuild is kept in static fields.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bag screen (背包). Page 0 lists the bag items, totalElmentAmount_beibao cells a page
/// (Panel_ui_3_packageElement); page 1 lists the bag gear of one slot, table 0..5 = buwei 1..6
/// (Panel_ui_3_zhuangbeiElement). Both cells reach this panel three parents up, so
/// scroll_prefab_parent must sit inside "Scroll View". Pages and tables are switched by rebuilding
/// the screen through GamePlay_Panel.ClickCangKu / ClickZhuangbeiTable.
/// </summary>
public class Panel_ui_3_package : MonoBehaviour {
	/// <summary>
	/// Cells per bag page; a cell's item index is slot + totalElmentAmount_beibao * page.
	/// </summary>
	public static int totalElmentAmount_beibao = 3;
	/// <summary>
	/// True while a gear detail is open: GameWWWManager then leaves the gear list alone on
	/// "getzbbagRes" (the detail reads the new data by zbbagid); the list is redrawn when it closes.
	/// </summary>
	public static bool isScrollViewStay;
	/// <summary>
	/// The gear lists can be out of date once the bag tab is opened (fight drops, smithy, draw), so
	/// the first gear table shown after an item page asks the server again.
	/// </summary>
	static bool isZbbagOutdated = true;

	public GameObject scroll_prefab;            //道具格子 Panel_ui_3_packageElement
	public GameObject scroll_prefab_zhuangbei;  //装备行 Panel_ui_3_zhuangbeiElement
	public GameObject scroll_prefab_parent, scrollViewUI, noneItemObj;
	/// <summary>
	/// The row instances currently shown. They are destroyed before each redraw and replaced by
	/// what UIRootManager returns.
	/// </summary>
	GameObject[] scrollViewElements = new GameObject[0];
	/// <summary>
	/// Row spacing passed to UIRootManager.
	/// </summary>
	const int elmentDistance = 105;

	int mPage;        //0 道具 1 装备
	int mBagPage;     //道具页码
	int mTable = -1;  //装备部位 0..5 (buwei-1), -1 = first slot holding gear

	//btns
	public UIButton btn_close, btn_daoju, btn_prePage, btn_nextPage;
	public UIButton[] btn_zhuangbei;  //length 6: one per gear slot, ClickBtn_zhuangbei_1..6
	public UILabel label_title, label_page;
	public UILabel label_result;      //last action's result, e.g. 分解获得N金币

	//======道具详情=====
	public GameObject packageElementDetailUI_daoju;
	public UITexture texture_daojuDetail_icon;
	public UILabel label_daojuDetail_iconName, label_daojuDetail_name, label_daojuDetail_des;
	public UILabel label_daojuDetail_number;     //拥有数量
	public UILabel label_daojuDetail_useNumber;  //使用/上架数量
	public UILabel label_daojuDetail_price;      //上架单价
	public UIInput numberInput, priceInput;
	public UIButton btn_close_daojuDetail, btn_daojuDetail_add, btn_daojuDetail_minus, btn_daojuDetail_use, btn_daojuDetail_shangjia;
	/// <summary>
	/// daojuIndex points into GameDataManager.gameData_getbag at the open item. daojuNumber is the
	/// chosen count, which the buttons keep between 1 and the owned count. A daojuPrice of 0 means
	/// no price has been entered.
	/// </summary>
	int daojuIndex;
	int daojuNumber = 1;
	int daojuPrice;

	//======装备详情=====
	public GameObject packageElementDetailUI_zhuangbei;
	public UITexture texture_zhuangbeiDetail_icon;
	public UILabel label_zhuangbeiDetail_iconName, label_zhuangbeiDetail_name, label_zhuangbeiDetail_type, label_zhuangbeiDetail_level, label_zhuangbeiDetail_needLevel;
	public UILabel label_zhuangbeiDetail_chuandai;  //穿戴条件
	public UILabel label_zhuangbeiDetail_lock, label_zhuangbeiDetail_lockBtn;
	public UILabel[] label_zhuangbeiDetail_skill;     //length 13: ss1..ss13
	public GameObject[] obj_zhuangbeiDetail_kong;     //length 3: sockets kong1..kong3 (rate 3 gear only)
	public UITexture[] texture_zhuangbeiDetail_kong;  //length 3
	public UILabel[] label_zhuangbeiDetail_kong;      //length 3
	public UIButton[] btn_zhuangbeiDetail_xiangqian;  //length 3: ClickBtn_zhuangbeiDetail_xiangqian_1..3
	public UIButton btn_close_zhuangbeiDetail, btn_zhuangbeiDetail_chuan, btn_zhuangbeiDetail_duanzao, btn_zhuangbeiDetail_chongzhu;
	public UIButton btn_zhuangbeiDetail_coinfumo, btn_zhuangbeiDetail_diamondfumo, btn_zhuangbeiDetail_qianghua, btn_zhuangbeiDetail_fenjie, btn_zhuangbeiDetail_lock;
	int zhuangbeiId = -1;  //zbbagid of the open gear detail, -1 = none open

	void Start() {
		// Handlers are bound by method name, so each string must match a method below. Array
		// buttons bind element i to the method ending in i+1.
		btn_close.onClick.Add(new EventDelegate(this, "ClickBtn_close"));
		btn_daoju.onClick.Add(new EventDelegate(this, "ClickBtn_daoju"));
		for (int i = 0; i < btn_zhuangbei.Length; i++) {
			btn_zhuangbei[i].onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbei_" + (i + 1)));
		}
		btn_prePage.onClick.Add(new EventDelegate(this, "ClickBtn_prePage"));
		btn_nextPage.onClick.Add(new EventDelegate(this, "ClickBtn_nextPage"));

		btn_close_daojuDetail.onClick.Add(new EventDelegate(this, "ClickBtn_close_daojuDetail"));
		btn_daojuDetail_add.onClick.Add(new EventDelegate(this, "ClickBtn_daojuDetail_add"));
		btn_daojuDetail_minus.onClick.Add(new EventDelegate(this, "ClickBtn_daojuDetail_minus"));
		btn_daojuDetail_use.onClick.Add(new EventDelegate(this, "ClickBtn_daojuDetail_use"));
		btn_daojuDetail_shangjia.onClick.Add(new EventDelegate(this, "ClickBtn_daojuDetail_shangjia"));

		btn_close_zhuangbeiDetail.onClick.Add(new EventDelegate(this, "ClickBtn_close_zhuangbeiDetail"));
		btn_zhuangbeiDetail_chuan.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_chuan"));
		btn_zhuangbeiDetail_duanzao.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_duanzao"));
		btn_zhuangbeiDetail_chongzhu.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_chongzhu"));
		btn_zhuangbeiDetail_coinfumo.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_coinfumo"));
		btn_zhuangbeiDetail_diamondfumo.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_diamondfumo"));
		btn_zhuangbeiDetail_qianghua.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_qianghua"));
		btn_zhuangbeiDetail_fenjie.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_fenjie"));
		btn_zhuangbeiDetail_lock.onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_lock"));
		for (int i = 0; i < btn_zhuangbeiDetail_xiangqian.Length; i++) {
			btn_zhuangbeiDetail_xiangqian[i].onClick.Add(new EventDelegate(this, "ClickBtn_zhuangbeiDetail_xiangqian_" + (i + 1)));
		}
	}

	/// <summary>
	/// page 0: bag items, page number index. page 1: gear table index (buwei index+1); a table out
	/// of 0..5 shows the first slot holding gear once the list arrives.
	/// </summary>
	public void SetInfo(int page, int index) {
		// Every call starts with both dialogs closed and no piece open.
		mPage = page;
		isScrollViewStay = false;
		zhuangbeiId = -1;
		packageElementDetailUI_daoju.SetActive(false);
		packageElementDetailUI_zhuangbei.SetActive(false);
		scrollViewUI.SetActive(true);
		label_result.text = "";

		if (mPage == 0) {
			// Going to the item page marks the gear lists as stale, so the next gear tab asks the
			// server again.
			isZbbagOutdated = true;
			mBagPage = index;
			SetScrollViewElements_daoju();
		} else if (mPage == 1) {
			// For example, SetInfo(1, 9) sets mTable to -1.
			mTable = (index >= 0 && index < 6) ? index : -1;
			// GetZhuangbeiList(-1) is null, so a -1 table always triggers a request. The list is
			// drawn at once from the data already held, which may be empty and show noneItemObj.
			// It is drawn again when RefreshZhuangbeiUI gets the reply.
			if (isZbbagOutdated || GetZhuangbeiList(mTable) == null) {
				isZbbagOutdated = false;
				GameWWWManager.Order_getzbbag(GameDataManager.GetUserId());
			}
			SetScrollViewElements_zhuangbei();
		}
	}

	/// <summary>
	/// "getzbbagRes" arrived (GameDataManager.gameData_getzbbag_1..6 refilled); indexGear is the
	/// first slot holding gear.
	/// </summary>
	public void RefreshZhuangbeiUI(int indexGear) {
		isZbbagOutdated = false;
		// On the item page the reply only clears the stale mark. A chosen table is kept as it is,
		// while -1 takes the first slot holding gear.
		if (mPage != 1) return;
		if (mTable < 0) mTable = indexGear;
		SetScrollViewElements_zhuangbei();
	}

	void SetScrollViewElements_daoju() {
		int total = GameDataManager.gameData_getbag == null ? 0 : GameDataManager.gameData_getbag.Count;
		// Ceiling division with at least one page. For example, 7 items at 3 per page give 3
		// pages, page 2 shows 7 − 6 = 1 cell, and a request for page 5 is clamped to page 2. An
		// empty bag shows page 1/1 with no cells.
		int pageCount = (total + totalElmentAmount_beibao - 1) / totalElmentAmount_beibao;
		if (pageCount < 1) pageCount = 1;
		if (mBagPage > pageCount - 1) mBagPage = pageCount - 1;
		if (mBagPage < 0) mBagPage = 0;

		label_title.text = "背包";
		label_page.text = "第" + (mBagPage + 1) + "/" + pageCount + "页";
		label_page.gameObject.SetActive(true);
		// Each page button shows only where a neighbouring page exists.
		btn_prePage.gameObject.SetActive(mBagPage > 0);
		btn_nextPage.gameObject.SetActive(mBagPage < pageCount - 1);

		int amount = total - totalElmentAmount_beibao * mBagPage;
		if (amount > totalElmentAmount_beibao) amount = totalElmentAmount_beibao;
		SetScrollViewElements(scroll_prefab, amount);
		for (int i = 0; i < amount; i++) {
			scrollViewElements[i].GetComponent<Panel_ui_3_packageElement>().SetInfo(i, mBagPage);
		}
	}

	void SetScrollViewElements_zhuangbei() {
		List<GameData_zbbag> list = GetZhuangbeiList(mTable);
		// Table 0 is buwei 1, hence the +1 into gearTypeName; a table of -1 shows the plain title.
		label_title.text = mTable < 0 ? "装备" : "装备-" + GameTextManager.gearTypeName[mTable + 1];
		label_page.gameObject.SetActive(false);
		btn_prePage.gameObject.SetActive(false);
		btn_nextPage.gameObject.SetActive(false);

		int amount = list == null ? 0 : list.Count;
		SetScrollViewElements(scroll_prefab_zhuangbei, amount);
		for (int i = 0; i < amount; i++) {
			// Each row gets its list index and table, and reads its own data from them.
			scrollViewElements[i].GetComponent<Panel_ui_3_zhuangbeiElement>().SetInfo(i, mTable);
		}
	}

	void SetScrollViewElements(GameObject prefab, int amount) {
		for (int i = 0; i < scrollViewElements.Length; i++) {
			// Old rows are destroyed before the new ones are made. noneItemObj shows only for an
			// empty list.
			Destroy(scrollViewElements[i]);
		}
		noneItemObj.SetActive(amount == 0);
		scrollViewElements = UIRootManager.GetInstance().SetScrollViewElements(prefab, scroll_prefab_parent, gameObject, amount, elmentDistance);
	}

	static List<GameData_zbbag> GetZhuangbeiList(int table) {
		// Any table outside 0 to 5, including -1, gives null, which callers treat as having no
		// list.
		switch (table) {
			case 0: return GameDataManager.gameData_getzbbag_1;
			case 1: return GameDataManager.gameData_getzbbag_2;
			case 2: return GameDataManager.gameData_getzbbag_3;
			case 3: return GameDataManager.gameData_getzbbag_4;
			case 4: return GameDataManager.gameData_getzbbag_5;
			case 5: return GameDataManager.gameData_getzbbag_6;
		}
		return null;
	}

	void ClickBtn_close() {
		GameSoundManager.playTab();
		Destroy(gameObject);
		// Clears GamePlay_Panel.currentIndex before the battle screen is opened through
		// GamePlay_Panel.
		GamePlay_Panel.currentIndex = -1;
		GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
	}

	void ClickBtn_daoju() {
		GameSoundManager.playTab();
		ChangePage(0, 0);
	}

	void ClickBtn_prePage() {
		GameSoundManager.playTab();
		ChangePage(0, mBagPage - 1);
	}

	void ClickBtn_nextPage() {
		GameSoundManager.playTab();
		ChangePage(0, mBagPage + 1);
	}

	void ClickBtn_zhuangbei_1() {
		GameSoundManager.playTab();
		ChangePage(1, 0);
	}

	void ClickBtn_zhuangbei_2() {
		GameSoundManager.playTab();
		ChangePage(1, 1);
	}

	void ClickBtn_zhuangbei_3() {
		GameSoundManager.playTab();
		ChangePage(1, 2);
	}

	void ClickBtn_zhuangbei_4() {
		GameSoundManager.playTab();
		ChangePage(1, 3);
	}

	void ClickBtn_zhuangbei_5() {
		GameSoundManager.playTab();
		ChangePage(1, 4);
	}

	void ClickBtn_zhuangbei_6() {
		GameSoundManager.playTab();
		ChangePage(1, 5);
	}

	void ChangePage(int page, int index) {
		// The screen is destroyed and GamePlay_Panel builds a new one, so instance fields such as
		// mBagPage and mTable do not carry over. The wanted page or table travels on as index
		// instead.
		Destroy(gameObject);
		if (page == 0) {
			GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickCangKu(index);
		} else {
			GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickZhuangbeiTable(index);
		}
	}

	/// <summary>
	/// The texture shows when the icon loads, else the name stands in for it.
	/// </summary>
	static void ShowIcon(UITexture texture, UILabel iconName, string tu, string name) {
		Texture t = Resources.Load<Texture>("UI/Textures_icon/" + tu);
		texture.mainTexture = t;
		iconName.text = name;
		iconName.gameObject.SetActive(t == null);
		texture.gameObject.SetActive(t != null);
	}

	//==========================================================================
	//道具详情: 使用 / 上架
	//==========================================================================
	public void ShowPackageElementDetail_Daoju(int itemIndex) {
		// With no bag or an index out of range, nothing opens.
		if (GameDataManager.gameData_getbag == null || itemIndex < 0 || itemIndex >= GameDataManager.gameData_getbag.Count) return;
		daojuIndex = itemIndex;
		GameData_bag item = GameDataManager.gameData_getbag[daojuIndex];

		ShowIcon(texture_daojuDetail_icon, label_daojuDetail_iconName, item.tu, item.name);
		label_daojuDetail_name.text = item.name;
		label_daojuDetail_des.text = item.des;
		label_daojuDetail_number.text = "拥有: " + item.num;

		// Clearing the inputs runs their onChange handlers: the price becomes 0 and a number of 0
		// is ignored. The counters are reset afterwards, so they override whatever the handlers
		// set.
		numberInput.value = "";
		priceInput.value = "";
		daojuNumber = 1;
		daojuPrice = 0;
		RefreshDaojuNumber();

		packageElementDetailUI_daoju.SetActive(true);
		scrollViewUI.SetActive(false);
	}

	void RefreshDaojuNumber() {
		label_daojuDetail_useNumber.text = daojuNumber.ToString();
		label_daojuDetail_price.text = daojuPrice > 0 ? daojuPrice + " 元宝/个" : "";
	}

	void HidePackageElementDetail_Daoju() {
		packageElementDetailUI_daoju.SetActive(false);
		scrollViewUI.SetActive(true);
	}

	void ClickBtn_close_daojuDetail() {
		GameSoundManager.playTab();
		HidePackageElementDetail_Daoju();
	}

	void ClickBtn_daojuDetail_add() {
		GameSoundManager.playClick();
		// Capped at the owned count; the minus button stops at 1.
		if (daojuNumber < GameDataManager.gameData_getbag[daojuIndex].num) {
			daojuNumber++;
		}
		RefreshDaojuNumber();
	}

	void ClickBtn_daojuDetail_minus() {
		GameSoundManager.playClick();
		if (daojuNumber >= 2) {
			daojuNumber--;
		}
		RefreshDaojuNumber();
	}

	public void OnInputVauleChanged_number() {
		int tempInputNumber;
		// A non-number reads as 0. Only a positive number replaces the count, and it may exceed
		// the owned count until CheckDaojuNumber rejects it.
		if (!int.TryParse(numberInput.value, out tempInputNumber)) {
			tempInputNumber = 0;
		}
		if (tempInputNumber > 0) {
			GameSoundManager.playClick();
			daojuNumber = tempInputNumber;
			RefreshDaojuNumber();
		}
	}

	public void OnInputVauleChanged_price() {
		// A non-number becomes 0. A price of 0 or less shows no price text, and listing at that
		// price is refused.
		if (!int.TryParse(priceInput.value, out daojuPrice)) {
			daojuPrice = 0;
		}
		if (daojuPrice > 0) {
			GameSoundManager.playClick();
		}
		RefreshDaojuNumber();
	}

	/// <summary>
	/// Pops up and returns false when the chosen number is not between 1 and the number owned.
	/// </summary>
	bool CheckDaojuNumber() {
		GameData_bag item = GameDataManager.gameData_getbag[daojuIndex];
		if (daojuNumber <= 0) {
			GamePlay_Panel.ShowPopInfo("数量必须大于0");
			return false;
		}
		if (daojuNumber > item.num) {
			GamePlay_Panel.ShowPopInfo("数量超过拥有的" + item.name + "数量(" + item.num + ")");
			return false;
		}
		return true;
	}

	void ClickBtn_daojuDetail_use() {
		GameSoundManager.playBtn();
		if (!CheckDaojuNumber()) return;
		// The dialog closes before the request is sent.
		HidePackageElementDetail_Daoju();
		GameWWWManager.Order_useitem(GameDataManager.GetUserId(), GameDataManager.gameData_getbag[daojuIndex].id, daojuNumber);
	}

	void ClickBtn_daojuDetail_shangjia() {
		GameSoundManager.playBtn();
		if (!CheckDaojuNumber()) return;
		if (daojuPrice <= 0) {
			GamePlay_Panel.ShowPopInfo("请输入大于0的上架价格");
			return;
		}
		HidePackageElementDetail_Daoju();
		GameWWWManager.Order_shangjia(GameDataManager.GetUserId(), GameDataManager.gameData_getbag[daojuIndex].id, daojuNumber, daojuPrice);
	}

	//==========================================================================
	//装备详情
	//==========================================================================
	public void ShowPackageElementDetail_Zhuangbei(int index) {
		List<GameData_zbbag> list = GetZhuangbeiList(mTable);
		if (list == null || index < 0 || index >= list.Count) return;
		// Stores zbbagid rather than the row index, so the piece is found again after the list is
		// refilled or reordered.
		zhuangbeiId = list[index].zbbagid;
		isScrollViewStay = true;
		RefreshZhuangbeiDetail();
		// The reply ("updateroleinfo") redraws the wear condition with the current level.
		GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());

		packageElementDetailUI_zhuangbei.SetActive(true);
		scrollViewUI.SetActive(false);
	}

	/// <summary>
	/// Closes the gear detail and redraws the list, which may have been refilled while it was open.
	/// </summary>
	void HidePackageElementDetail_Zhuangbei() {
		zhuangbeiId = -1;
		isScrollViewStay = false;
		packageElementDetailUI_zhuangbei.SetActive(false);
		scrollViewUI.SetActive(true);
		SetScrollViewElements_zhuangbei();
	}

	void ClickBtn_close_zhuangbeiDetail() {
		GameSoundManager.playTab();
		HidePackageElementDetail_Zhuangbei();
	}

	/// <summary>
	/// Index of the open detail's gear in the current table, -1 if no detail is open or it is gone.
	/// </summary>
	int FindZhuangbei() {
		List<GameData_zbbag> list = GetZhuangbeiList(mTable);
		if (zhuangbeiId < 0 || list == null) return -1;
		for (int i = 0; i < list.Count; i++) {
			if (list[i].zbbagid == zhuangbeiId) return i;
		}
		return -1;
	}

	bool GetCurrentZhuangbei(out GameData_zbbag zb) {
		int index = FindZhuangbei();
		// When the piece is not found, zb is a default struct, so callers check the return value
		// before using it.
		zb = index < 0 ? default(GameData_zbbag) : GetZhuangbeiList(mTable)[index];
		return index >= 0;
	}

	/// <summary>
	/// The lists hold structs, so a changed copy is written back in place.
	/// </summary>
	void SetCurrentZhuangbei(GameData_zbbag zb) {
		int index = FindZhuangbei();
		if (index >= 0) {
			// Skipped when the piece has left the current table.
			GetZhuangbeiList(mTable)[index] = zb;
		}
	}

	void RefreshZhuangbeiDetail() {
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// rate (0 to 3) is derived from skillStr. It indexes gearRateName and decides whether
		// sockets are shown.
		int rate = GameDataManager.GetZhuangbeiRate(zb.skillStr);
		string rateColor = GameDataManager.GetZhuangbeiColor(rate);

		ShowIcon(texture_zhuangbeiDetail_icon, label_zhuangbeiDetail_iconName, zb.tu, rateColor + zb.name);
		label_zhuangbeiDetail_name.text = rateColor + GameTextManager.gearRateName[rate] + " " + rateColor + zb.name + " " + GameTextManager.blue + "+" + zb.lv;
		// buwei indexes gearTypeName directly.
		label_zhuangbeiDetail_type.text = GameTextManager.gearTypeName[zb.buwei];
		label_zhuangbeiDetail_level.text = "强化 +" + zb.lv + "  附魔 " + zb.fumo;
		label_zhuangbeiDetail_needLevel.text = zb.needlv.ToString();

		// Non-empty skill lines are packed into consecutive labels, coloured by position: 0-1
		// white, 2-6 yellow, 7-11 red, 12 orange (as the smithy and gear screens do).
		for (int i = 0; i < label_zhuangbeiDetail_skill.Length; i++) {
			label_zhuangbeiDetail_skill[i].text = "";
		}
		int k = 0;
		// For example, non-empty lines at positions 0, 3 and 12 fill labels 0, 1 and 2 in white,
		// yellow and orange. At most as many lines as there are labels are shown.
		for (int i = 0; i < zb.skillStr.Length && k < label_zhuangbeiDetail_skill.Length; i++) {
			if (!string.IsNullOrEmpty(zb.skillStr[i])) {
				string color = GameTextManager.orange;
				if (i < 2) {
					color = GameTextManager.white;
				} else if (i < 7) {
					color = GameTextManager.yellow;
				} else if (i < 12) {
					color = GameTextManager.red;
				}
				label_zhuangbeiDetail_skill[k].text = color + zb.skillStr[i];
				k++;
			}
		}

		// Sockets exist on rate 3 gear only; an empty one offers its inlay button.
		for (int i = 0; i < obj_zhuangbeiDetail_kong.Length; i++) {
			// A socket value of 0 means empty. Any other value is a gem id, used as the icon's
			// texture name with 宝石 as fallback text.
			int baoshi = GetKong(zb, i + 1);
			obj_zhuangbeiDetail_kong[i].SetActive(rate == 3);
			btn_zhuangbeiDetail_xiangqian[i].gameObject.SetActive(rate == 3 && baoshi == 0);
			if (rate == 3 && baoshi != 0) {
				ShowIcon(texture_zhuangbeiDetail_kong[i], label_zhuangbeiDetail_kong[i], baoshi.ToString(), "宝石");
			} else {
				// With no texture, the 空 label shows only on rate 3 gear.
				texture_zhuangbeiDetail_kong[i].gameObject.SetActive(false);
				label_zhuangbeiDetail_kong[i].gameObject.SetActive(rate == 3);
				label_zhuangbeiDetail_kong[i].text = "空";
			}
		}

		label_zhuangbeiDetail_lock.text = zb.lockStatus == 1 ? GameTextManager.red + "已锁定" : GameTextManager.green + "未锁定";
		label_zhuangbeiDetail_lockBtn.text = zb.lockStatus == 1 ? "解锁" : "锁定";
		RefreshChuandai(zb);
	}

	void RefreshChuandai(GameData_zbbag zb) {
		// Uses the cached role level, which the getrolestatus reply refreshes. For example, needlv
		// 30 at level 25 shows 需要等级30 (当前25级).
		int lv = GameDataManager.gameData_getrolestatus.lv;
		if (lv >= zb.needlv) {
			label_zhuangbeiDetail_chuandai.text = GameTextManager.green + "可以穿戴";
		} else {
			label_zhuangbeiDetail_chuandai.text = GameTextManager.red + "需要等级" + zb.needlv + " (当前" + lv + "级)";
		}
	}

	static int GetKong(GameData_zbbag zb, int kong) {
		if (kong == 1) return zb.kong1;
		if (kong == 2) return zb.kong2;
		// Any kong value other than 1 or 2 reads kong3.
		return zb.kong3;
	}

	/// <summary>
	/// Id of the first gem in the bag, -1 if none. Bag rows carry no item type, so a gem is told by
	/// "宝石" in its name.
	/// </summary>
	static int FindBaoshiId() {
		if (GameDataManager.gameData_getbag == null) return -1;
		foreach (GameData_bag item in GameDataManager.gameData_getbag) {
			if (item.num > 0 && item.name != null && item.name.Contains("宝石")) return item.id;
		}
		return -1;
	}

	void ClickBtn_zhuangbeiDetail_chuan() {
		GameSoundManager.playBtn();
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// The level is checked locally before sending, and Res_zhuangbei handles the reply.
		if (zb.needlv > GameDataManager.gameData_getrolestatus.lv) {
			GamePlay_Panel.ShowPopInfo("等级不足，需要" + zb.needlv + "级才能穿戴");
			return;
		}
		GameWWWManager.Order_chuan(GameDataManager.GetUserId(), zb.zbbagid);
	}

	void ClickBtn_zhuangbeiDetail_duanzao() {
		GameSoundManager.playBtn();
		// Sends the open piece's stored id. The result is applied by the matching
		// RefreshInfo_packageElementDetailUI_Zhuangbei_ callback below.
		GameWWWManager.Order_shenqi(GameDataManager.GetUserId(), zhuangbeiId);
	}

	void ClickBtn_zhuangbeiDetail_chongzhu() {
		GameSoundManager.playBtn();
		GameWWWManager.Order_chongzhu(GameDataManager.GetUserId(), zhuangbeiId);
	}

	void ClickBtn_zhuangbeiDetail_coinfumo() {
		GameSoundManager.playBtn();
		GameWWWManager.Order_coinfumo(GameDataManager.GetUserId(), zhuangbeiId);
	}

	void ClickBtn_zhuangbeiDetail_diamondfumo() {
		GameSoundManager.playBtn();
		GameWWWManager.Order_diamondfumo(GameDataManager.GetUserId(), zhuangbeiId);
	}

	void ClickBtn_zhuangbeiDetail_qianghua() {
		GameSoundManager.playBtn();
		GameWWWManager.Order_qianghua(GameDataManager.GetUserId(), zhuangbeiId);
	}

	void ClickBtn_zhuangbeiDetail_fenjie() {
		GameSoundManager.playBtn();
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// Locked gear is refused here, before any request is sent.
		if (zb.lockStatus == 1) {
			GamePlay_Panel.ShowPopInfo("装备已锁定，请先解锁再分解");
			return;
		}
		GameWWWManager.Order_fenjie(GameDataManager.GetUserId(), zb.zbbagid);
	}

	void ClickBtn_zhuangbeiDetail_lock() {
		GameSoundManager.playBtn();
		GameData_zbbag zb;
		if (GetCurrentZhuangbei(out zb)) {
			// Requests the opposite state: 0 when locked, otherwise 1. RefreshLockUI applies the
			// reply.
			GameWWWManager.Order_lock(GameDataManager.GetUserId(), zb.zbbagid, zb.lockStatus == 1 ? 0 : 1);
		}
	}

	void ClickBtn_zhuangbeiDetail_xiangqian_1() {
		GameSoundManager.playBtn();
		XiangQian(1);
	}

	void ClickBtn_zhuangbeiDetail_xiangqian_2() {
		GameSoundManager.playBtn();
		XiangQian(2);
	}

	void ClickBtn_zhuangbeiDetail_xiangqian_3() {
		GameSoundManager.playBtn();
		XiangQian(3);
	}

	void XiangQian(int kong) {
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// An occupied socket or a bag without gems is refused before any request. The gem sent is
		// the first one FindBaoshiId returns.
		if (GetKong(zb, kong) != 0) {
			GamePlay_Panel.ShowPopInfo("该孔已镶嵌宝石");
			return;
		}
		int baoshi = FindBaoshiId();
		if (baoshi < 0) {
			GamePlay_Panel.ShowPopInfo("背包中没有宝石");
			return;
		}
		GameWWWManager.Order_xiangqian(GameDataManager.GetUserId(), zb.zbbagid, baoshi, kong);
	}

	//==========================================================================
	//GameWWWManager 回调
	//==========================================================================

	/// <summary>
	/// "chuanRes": the error pop-up is already shown; on success the worn piece leaves the bag.
	/// </summary>
	public void Res_zhuangbei(int success) {
		if (success != 1) return;
		label_result.text = "穿戴成功";
		// The detail closes only while the gear page is shown, and the list is then requested
		// again.
		if (mPage == 1) HidePackageElementDetail_Zhuangbei();
		GameWWWManager.Order_getzbbag(GameDataManager.GetUserId());
	}

	/// <summary>
	/// Copies a forge/reforge/enchant/strengthen reply into the open piece, redraws its detail and
	/// asks for the gear list again (its score changes too).
	/// </summary>
	void RefreshZhuangbeiResult(GameData_zbbag result, string info) {
		// The result text is shown even when a different piece is open, or none is.
		label_result.text = info + ": " + result.name + " +" + result.lv;
		GameData_zbbag zb;
		// Applies only when the reply's zbbagid matches the open piece. The id, buwei, lock state
		// and sockets stay as in the local copy; the fields listed below are taken from the reply.
		if (GetCurrentZhuangbei(out zb) && zb.zbbagid == result.zbbagid) {
			zb.type = result.type;
			zb.name = result.name;
			zb.lv = result.lv;
			zb.fumo = result.fumo;
			zb.needlv = result.needlv;
			zb.tu = result.tu;
			zb.skillStr = result.skillStr;
			SetCurrentZhuangbei(zb);
			RefreshZhuangbeiDetail();
		}
		GameWWWManager.Order_getzbbag(GameDataManager.GetUserId());
	}

	public void RefreshInfo_packageElementDetailUI_Zhuangbei_1_duanzao() {
		RefreshZhuangbeiResult(GameDataManager.gameData_duanzao.zhuangbei, "锻造成功");
	}

	public void RefreshInfo_packageElementDetailUI_Zhuangbei_2_chongzhu() {
		RefreshZhuangbeiResult(GameDataManager.gameData_chongzhu.zhuangbei, "重铸成功");
	}

	/// <summary>
	/// type 0 = coin (gameData_coinfumo), 1 = diamond (gameData_diamondfumo).
	/// </summary>
	public void RefreshInfo_packageElementDetailUI_Zhuangbei_3_fumo(int type) {
		if (type == 0) {
			RefreshZhuangbeiResult(GameDataManager.gameData_coinfumo.zhuangbei, "金币附魔成功");
		} else {
			RefreshZhuangbeiResult(GameDataManager.gameData_diamondfumo.zhuangbei, "元宝附魔成功");
		}
	}

	/// <summary>
	/// The piece is gone: it leaves the list at once, and the "getzbbagRes" already asked for
	/// redraws the list.
	/// </summary>
	public void RefreshInfo_packageElementDetailUI_Zhuangbei_4_fenjie() {
		label_result.text = "分解获得" + GameDataManager.gameData_fenjie.coinsEarn + "金币";
		List<GameData_zbbag> list = GetZhuangbeiList(mTable);
		// Removed only from the current table, by the id carried in the reply.
		if (list != null) list.RemoveAll(zb => zb.zbbagid == GameDataManager.gameData_fenjie.zbbagid);
		if (mPage == 1) HidePackageElementDetail_Zhuangbei();
	}

	/// <summary>
	/// Role status arrived while the bag is open: redraw the open detail's wear condition.
	/// </summary>
	public void RefreshInfo_packageElementDetailUI_Zhuangbei_5_chuandai() {
		GameData_zbbag zb;
		if (GetCurrentZhuangbei(out zb)) {
			RefreshChuandai(zb);
		}
	}

	public void RefreshInfo_packageElementDetailUI_Zhuangbei_6_qianghua() {
		RefreshZhuangbeiResult(GameDataManager.gameData_qianghua.zhuangbei, "强化成功");
	}

	public void RefreshLockUI(int lockStatus) {
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// Applied to the local copy at once, without waiting for a new list.
		zb.lockStatus = lockStatus;
		SetCurrentZhuangbei(zb);
		label_result.text = lockStatus == 1 ? "装备已锁定" : "装备已解锁";
		RefreshZhuangbeiDetail();
	}

	public void RefreshGemXiangQianResultUI(int kong, int baoshi) {
		GameData_zbbag zb;
		if (!GetCurrentZhuangbei(out zb)) return;
		// kong selects which socket field receives the gem id.
		if (kong == 1) zb.kong1 = baoshi;
		else if (kong == 2) zb.kong2 = baoshi;
		else if (kong == 3) zb.kong3 = baoshi;
		SetCurrentZhuangbei(zb);
		label_result.text = "第" + kong + "孔镶嵌宝石成功";
		RefreshZhuangbeiDetail();
	}
}
