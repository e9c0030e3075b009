/*
 * Drives a two-tab shop panel. SetInfo picks the shop list by mType, shows the role's balance and
 * spawns one scroll-view row per item, and each row is filled by Panel_ui_8_shopElement.SetInfo.
 * Clicking a row opens the detail sub-panel through ShowPackageElementDetail, where the quantity
 * is changed by buttons or text input and the total is recomputed as price times quantity;
 * confirming sends a buy order for the entry at mIndex. The static scroll position and the row's
 * static isElementBtnClicked flag let a rebuilt list return to where the user clicked. Switching
 * tabs or closing destroys this panel and asks GamePlay_Panel to open the next view.
 */
using UnityEngine;

public class Panel_ui_8_shop : MonoBehaviour {
	/// <summary>
	/// Row scripts from the last SetScrollViewElements; stays null until the first SetInfo, which
	/// is why OnEnable checks it before refreshing rows.
	/// </summary>
	Panel_ui_8_shopElement[] elementScripts;
	int totalElmentAmount;
	public GameObject scroll_prefab;
	public GameObject scroll_prefab_parent;


	//btns
	public UIButton[] btn_item;
	public UIButton btn_close;
	int mIndex; //代表整个item的index
	/// <summary>
	/// Set by SetInfo, ChangeShop and ShowPackageElementDetail; every list lookup and price branch
	/// reads it, and values other than 0 and 1 match no branch.
	/// </summary>
	int mType; //代表item的类型 0.元宝黑市 1.积分黑市 

	//Item_Info_Panel(for information popup window)
	public GameObject item_Info_Panel;
	public UILabel label_title; //标题文本
	public UILabel label_money;

	//======PackageElementDetailUI=====
	public UIButton btn_close_packageElementDetail;
	public UIButton btn_yes_packageElementDetail;
	public UIButton btn_no_packageElementDetail;
	public UIButton btn_packageElementDetailUI_add;
	public UIButton btn_packageElementDetailUI_minus;

	public UILabel label_packageElementDetailUI_itemName;//当前item的名字
	public UILabel label_packageElementDetailUI_itemDes;//当前item的描述
	public UILabel label_packageElementDetailUI_itemTotalPrice;//总价
	public UILabel label_packageElementDetailUI_itemNumber;//出售数量
	public UITexture texture_packageElementDetailUI_itemIcon;//当前item的Icon
	public UILabel label_packageElementDetailUI_itemIconName;//当item的Icon不能显示时的文本

	public UIInput numberInput;//用于取得输入时的数值
	/// <summary>
	/// Kept at 1 or more: reset to 1 in Start and on each detail open, minus stops at 1, and typed
	/// values below 1 are ignored.
	/// </summary>
	int packageElementDetailUI_itemNumber;//购买的数量
	public GameObject packageElementDetailUI;
	//==========

	//==================
	//ScrollView
	public GameObject scrollViewUI;
	//==================

	static Vector3 scrollView_pos;
	static Vector2 scrollView_clipOffset;


	//测试充值界面
	public UIButton btn_chongzhi;
	public GameObject panel_chongzhi;

	public UIButton btn_chongzhi_1;
	public UIButton btn_chongzhi_2;
	public UIButton btn_chongzhi_3;
	public UIButton btn_chongzhi_4;

	public UIButton btn_chongzhi_close;

	/// <summary>
	/// Buttons are bound by method name through EventDelegate, so renaming a ClickBtn_ handler
	/// breaks its button binding.
	/// </summary>
	void Start() {
		EventDelegate ed;
		// btn_item[i] is bound to ClickBtn_item_{i+1}; only three such handlers exist, so only the
		// first three buttons have a matching method.
		for (int i = 0; i < btn_item.Length; i++) {
			int index = i + 1;
			ed = new EventDelegate(this, "ClickBtn_item_" + index);
			btn_item[i].onClick.Add(ed);
		}

		ed = new EventDelegate(this, "ClickBtn_close");
		btn_close.onClick.Add(ed);

		ed = new EventDelegate(this, "ClickBtn_close_packageElementDetail");
		btn_close_packageElementDetail.onClick.Add(ed);

		ed = new EventDelegate(this, "ClickBtn_yes_packageElementDetail");
		btn_yes_packageElementDetail.onClick.Add(ed);

		ed = new EventDelegate(this, "ClickBtn_no_packageElementDetail");
		btn_no_packageElementDetail.onClick.Add(ed);

		//充值
		ed = new EventDelegate(this, "ClickBtn_chongzhi");
		btn_chongzhi.onClick.Add(ed);

		ed = new EventDelegate(this, "ClickBtn_chongzhi_1");
		btn_chongzhi_1.onClick.Add(ed);
		ed = new EventDelegate(this, "ClickBtn_chongzhi_2");
		btn_chongzhi_2.onClick.Add(ed);
		ed = new EventDelegate(this, "ClickBtn_chongzhi_3");
		btn_chongzhi_3.onClick.Add(ed);
		ed = new EventDelegate(this, "ClickBtn_chongzhi_4");
		btn_chongzhi_4.onClick.Add(ed);
		ed = new EventDelegate(this, "ClickBtn_chongzhi_close");
		btn_chongzhi_close.onClick.Add(ed);

		//packageElementDetailUI
		ed = new EventDelegate(this, "ClickBtn_packageElementDetailUI_add");
		btn_packageElementDetailUI_add.onClick.Add(ed);
		ed = new EventDelegate(this, "ClickBtn_packageElementDetailUI_minus");
		btn_packageElementDetailUI_minus.onClick.Add(ed);

		// Starting at 1 keeps the quantity label from showing 0 before the first detail open.
		packageElementDetailUI_itemNumber = 1;
		label_packageElementDetailUI_itemNumber.text = (packageElementDetailUI_itemNumber).ToString();
	}

	/// <summary>
	/// On re-enable, refills the existing rows from the current lists with mType, so changed item
	/// data is redrawn without spawning rows; the row count stays as it was.
	/// </summary>
	void OnEnable() {
		if (elementScripts != null) {
			for (int i = 0; i < elementScripts.Length; i++) {
				elementScripts[i].SetInfo(i, mType);
			}
		}
	}

	/// <summary>
	/// Entry point: stores the shop type, requests role status, writes the title and balance, then
	/// builds the rows.
	/// </summary>
	public void SetInfo(int type) {
		mType = type;

		// Role status is requested before the balance is read; RefreshRoleStatus can redraw the
		// same labels later from GameDataManager.
		GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());

		if (mType == 0)
		{
			label_title.text = "元宝黑市";

			label_money.text = "拥有元宝: " + GameDataManager.gameData_getrolestatus.diamond;
		}
		else if (mType == 1)
		{
			label_title.text = "积分黑市";

			label_money.text = "拥有积分: " + GameDataManager.gameData_getrolestatus.points;
		}

		SetScrollViewElements();
	}

	void SetScrollViewElements() {

		if (mType == 0)
		{
			// The row count equals the chosen list's length; an empty list gives zero rows.
			totalElmentAmount = GameDataManager.gameData_getShop.Count;
		}
		else if (mType == 1)
		{
			totalElmentAmount = GameDataManager.gameData_getjifenShop.Count;
		}

		int elmentDistance = 105;
		GameObject[] scrollViewElements = new GameObject[totalElmentAmount];
		// Rows are spaced by elmentDistance; each returned row must carry a Panel_ui_8_shopElement
		// for the loop below.
		scrollViewElements = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, gameObject, totalElmentAmount, elmentDistance);

		elementScripts = new Panel_ui_8_shopElement[totalElmentAmount];
		for (int i = 0; i < totalElmentAmount; i++) {
			elementScripts[i] = scrollViewElements[i].GetComponent<Panel_ui_8_shopElement>();
			elementScripts[i].SetInfo(i, mType);
		}


		// The scroll position is restored only when a row was clicked since the flag was last
		// cleared; a fresh open, a tab switch or a close clears it, so those start at the default
		// position.
		if (Panel_ui_8_shopElement.isElementBtnClicked) {
			SetScrollViewPos();
		}
	}

	
	/// <summary>
	/// The tab buttons map to types 0, 1 and 2 in order.
	/// </summary>
	void ClickBtn_item_1() {
		GameSoundManager.playTab();
		ChangeShop(0);
	}

	void ClickBtn_item_2() {
		GameSoundManager.playTab();
		ChangeShop(1);
	}

	void ClickBtn_item_3() {
		GameSoundManager.playTab();
		ChangeShop(2);
	}

	/// <summary>
	/// Clears the restore flag so the next shop opens unscrolled, destroys this panel and lets
	/// GamePlay_Panel.ClickShop build a new one for the type; Destroy takes effect at frame end, so
	/// the Find and call below still run.
	/// </summary>
	void ChangeShop(int type)
	{
		mType = type;

		Panel_ui_8_shopElement.isElementBtnClicked = false;

		Destroy(gameObject);

		GameObject.Find ("GamePlay_Panel").GetComponent<GamePlay_Panel> ().ClickShop (mType);
	}

	/// <summary>
	/// Closing also clears the restore flag and resets GamePlay_Panel.currentIndex to -1 before
	/// switching to the battle view.
	/// </summary>
	void ClickBtn_close() {
		Panel_ui_8_shopElement.isElementBtnClicked = false;

		Destroy(gameObject);

		GamePlay_Panel.currentIndex = -1;  
		GameObject.Find ("GamePlay_Panel").GetComponent<GamePlay_Panel> ().ClickBtn_1_battle();
	}
	
	/// <summary>
	/// Clears the fallback name label before hiding; ShowPackageElementDetail fills it again on the
	/// next open.
	/// </summary>
	void ClickBtn_close_packageElementDetail() {
		label_packageElementDetailUI_itemIconName.text = "";

		GameSoundManager.playTab();

		HidePackageElementDetail();
	}
	
	/// <summary>
	/// Buys the entry at mIndex in the list matching mType with the current quantity; the order
	/// carries the entry's id, not the index.
	/// </summary>
	void ClickBtn_yes_packageElementDetail() {
		GameSoundManager.playBtn();

		HidePackageElementDetail();

		if (mType == 0)
		{
			GameWWWManager.Order_buyItem(GameDataManager.GetUserId(), GameDataManager.gameData_getShop[mIndex].id, packageElementDetailUI_itemNumber);
		}
		else if (mType == 1)
		{
			GameWWWManager.Order_buyItemjifen(GameDataManager.GetUserId(), GameDataManager.gameData_getjifenShop[mIndex].id, packageElementDetailUI_itemNumber);
		}
	}
	
	void ClickBtn_no_packageElementDetail() {
		GameSoundManager.playBtn();

		HidePackageElementDetail();
	}
	
	/// <summary>
	/// Called by a row's buy or icon button; swaps the scroll view for the detail view, records
	/// which entry is shown and resets the quantity to 1, so the total starts equal to the unit
	/// price. The icon is loaded from Resources under UI/Textures_icon/ by the entry's tu, and when
	/// none is found the item name is shown in its place.
	/// </summary>
	public void ShowPackageElementDetail(int index, int type) {
		packageElementDetailUI.SetActive(true);
		scrollViewUI.SetActive(false);

		mIndex = index;
		mType = type;

		packageElementDetailUI_itemNumber = 1;

		if (mType == 0)
		{
			string iconName = GameDataManager.gameData_getShop[mIndex].tu;

			Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconName);
			texture_packageElementDetailUI_itemIcon.mainTexture = texture;

			label_packageElementDetailUI_itemIconName.text = GameDataManager.gameData_getShop[mIndex].name;

			if (texture == null)
			{
				label_packageElementDetailUI_itemIconName.gameObject.SetActive(true);
				texture_packageElementDetailUI_itemIcon.gameObject.SetActive(false);
			}
			else
			{
				label_packageElementDetailUI_itemIconName.gameObject.SetActive(false);
				texture_packageElementDetailUI_itemIcon.gameObject.SetActive(true);
			}

			label_packageElementDetailUI_itemName.text = GameDataManager.gameData_getShop[mIndex].name;
			label_packageElementDetailUI_itemDes.text = GameDataManager.gameData_getShop[mIndex].des;

			// Example: price 30 and quantity 1 give a total of 30.
			int totalPrice = GameDataManager.gameData_getShop[mIndex].price * packageElementDetailUI_itemNumber;
			label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();

			label_packageElementDetailUI_itemNumber.text = packageElementDetailUI_itemNumber.ToString();
		}
		else if (mType == 1)
		{
			// Same steps as above, reading the points list instead.
			string iconName = GameDataManager.gameData_getjifenShop[mIndex].tu;

			Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconName);
			texture_packageElementDetailUI_itemIcon.mainTexture = texture;

			label_packageElementDetailUI_itemIconName.text = GameDataManager.gameData_getjifenShop[mIndex].name;

			if (texture == null)
			{
				label_packageElementDetailUI_itemIconName.gameObject.SetActive(true);
				texture_packageElementDetailUI_itemIcon.gameObject.SetActive(false);
			}
			else
			{
				label_packageElementDetailUI_itemIconName.gameObject.SetActive(false);
				texture_packageElementDetailUI_itemIcon.gameObject.SetActive(true);
			}

			label_packageElementDetailUI_itemName.text = GameDataManager.gameData_getjifenShop[mIndex].name;
			label_packageElementDetailUI_itemDes.text = GameDataManager.gameData_getjifenShop[mIndex].des;

			int totalPrice = GameDataManager.gameData_getjifenShop[mIndex].price * packageElementDetailUI_itemNumber;
			label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();

			label_packageElementDetailUI_itemNumber.text = packageElementDetailUI_itemNumber.ToString();
		}

	}
	
	/// <summary>
	/// Only toggles visibility; mIndex and the quantity stay until the next
	/// ShowPackageElementDetail.
	/// </summary>
	public void HidePackageElementDetail() {
		packageElementDetailUI.SetActive(false);
		scrollViewUI.SetActive(true);
	}
	
	/// <summary>
	/// No upper bound; each press raises the quantity by one and recomputes the total, e.g. price
	/// 30 and quantity 3 give 90.
	/// </summary>
	void ClickBtn_packageElementDetailUI_add() {
		GameSoundManager.playClick();

		packageElementDetailUI_itemNumber++;

		label_packageElementDetailUI_itemNumber.text = packageElementDetailUI_itemNumber.ToString();

		if (mType == 0)
		{
			int totalPrice = GameDataManager.gameData_getShop[mIndex].price * packageElementDetailUI_itemNumber;
			label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
		}
		else if (mType == 1)
		{
			int totalPrice = GameDataManager.gameData_getjifenShop[mIndex].price * packageElementDetailUI_itemNumber;
			label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
		}

	}
	
	void ClickBtn_packageElementDetailUI_minus() {
		GameSoundManager.playClick();

		// Stops at 1: from 2 it drops to 1, and at 1 nothing changes, not even the labels.
		if (packageElementDetailUI_itemNumber >= 2) {
			packageElementDetailUI_itemNumber--;

			label_packageElementDetailUI_itemNumber.text = packageElementDetailUI_itemNumber.ToString();

			if (mType == 0)
			{
				int totalPrice = GameDataManager.gameData_getShop[mIndex].price * packageElementDetailUI_itemNumber;
				label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
			}
			else if (mType == 1)
			{
				int totalPrice = GameDataManager.gameData_getjifenShop[mIndex].price * packageElementDetailUI_itemNumber;
				label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
			}

		}
	}
	
	/// <summary>
	/// Handler for numberInput changes; text that is not an integer counts as 0, and 0 or below
	/// leaves quantity and labels unchanged. Example: "5" with price 30 sets quantity 5 and total
	/// 150, while "abc" or "-2" does nothing.
	/// </summary>
	public void OnInputVauleChanged_account() {

		int tempInputNumber;
		if (!int.TryParse (numberInput.value, out tempInputNumber)) {
			tempInputNumber = 0;
		}

		if (tempInputNumber > 0) {
			GameSoundManager.playClick();

			packageElementDetailUI_itemNumber = tempInputNumber;

			label_packageElementDetailUI_itemNumber.text = packageElementDetailUI_itemNumber.ToString();

			if (mType == 0)
			{
				int totalPrice = GameDataManager.gameData_getShop[mIndex].price * packageElementDetailUI_itemNumber;
				label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
			}
			else if (mType == 1)
			{
				int totalPrice = GameDataManager.gameData_getjifenShop[mIndex].price * packageElementDetailUI_itemNumber;
				label_packageElementDetailUI_itemTotalPrice.text = totalPrice.ToString();
			}
		}
	}

	/// <summary>
	/// Only shows the recharge sub-panel; the four buttons inside it each send a fixed amount.
	/// </summary>
	void ClickBtn_chongzhi()
	{
		GameSoundManager.playBtn();

		panel_chongzhi.SetActive(true);
	}

	/// <summary>
	/// Each of the four recharge handlers sends a different fixed amount for the current user.
	/// </summary>
	void ClickBtn_chongzhi_1()
	{
		GameSoundManager.playBtn();

		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 1000);
	}

	void ClickBtn_chongzhi_2()
	{
		GameSoundManager.playBtn();

		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 100);
	}

	void ClickBtn_chongzhi_3()
	{
		GameSoundManager.playBtn();

		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 50);
	}

	void ClickBtn_chongzhi_4()
	{
		GameSoundManager.playBtn();

		GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 10);
	}

	void ClickBtn_chongzhi_close()
	{
		GameSoundManager.playTab();

		panel_chongzhi.SetActive(false);
	}

	/// <summary>
	/// Shows a popup for the recharge result; the balance labels are not redrawn here.
	/// </summary>
	public void Res_chongchi(bool isChongzhiSuccessful)
	{
		if (isChongzhiSuccessful) {
			//充值成功
			GamePlay_Panel.ShowPopInfo("充值成功");

		} else {
			//充值失败
			GamePlay_Panel.ShowPopInfo("充值失败");
		}
	}

	/// <summary>
	/// Redraws the title and balance from the current GameDataManager role data without rebuilding
	/// the rows.
	/// </summary>
	public void RefreshRoleStatus()
	{
		if (mType == 0)
		{
			label_title.text = "元宝黑市";

			label_money.text = "拥有元宝: " + GameDataManager.gameData_getrolestatus.diamond;
		}
		else if (mType == 1)
		{
			label_title.text = "积分黑市";

			label_money.text = "拥有积分: " + GameDataManager.gameData_getrolestatus.points;
		}
	}

	/// <summary>
	/// Stores a row's scroll view position and clip offset in the statics; a row calls this before
	/// it opens the detail view.
	/// </summary>
	public void RefreshScrollViewPos(Vector3 pos, Vector2 clipOffset)
	{
		scrollView_pos = pos;
		scrollView_clipOffset = clipOffset;
	}

	/// <summary>
	/// Writes both values back; the clip offset goes to the UIPanel on scrollViewUI, which must
	/// carry one.
	/// </summary>
	public void SetScrollViewPos()
	{
		scrollViewUI.transform.localPosition = scrollView_pos;
		scrollViewUI.GetComponent<UIPanel> ().clipOffset = scrollView_clipOffset;
	}

}
