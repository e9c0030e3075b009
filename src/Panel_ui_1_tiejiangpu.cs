/*
 * Equipment shop panel with two modes chosen by mType: 0 lists gameData_getzbshop priced in
 * diamond, and 1 lists gameData_getjifenzbShop priced in points. SetInfo sets the mode, asks for
 * role status, writes the title and balance, and builds one Panel_ui_1_tiejiangpuElement per item.
 * A row click calls ShowPackageElementDetail, which hides the list and fills a detail view.
 * Confirming there sends a buy request for entry mIndex of the current mode's list. A chongzhi
 * sub-panel sends fixed amounts, and Res_chongchi reports the result. Rows save the scroll state
 * into static fields, which are restored on rebuild.
 */
using UnityEngine;

public class Panel_ui_1_tiejiangpu : MonoBehaviour {

    // ==== start 元宝铁匠铺，积分铁匠铺 ==== \\

    private Panel_ui_1_tiejiangpuElement[] elementScripts;
    /// <summary>
    /// Row count for the current mode. It stays 0 when mType is neither 0 nor 1.
    /// </summary>
    private int totalElmentAmount = 0;

    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;

    public UIButton[] btn_item;

    public UIButton btn_close;
    /// <summary>
    /// Index of the item whose detail view is open, set by ShowPackageElementDetail and read by the
    /// yes handler.
    /// </summary>
    private int mIndex;
    /// <summary>
    /// Only 0 and 1 are handled; any other value leaves the title and balance labels as they were
    /// and builds no rows.
    /// </summary>
    private int mType;

    public GameObject item_Info_Panel;
	public UILabel label_title;
	public UILabel label_money;

	// packageElementDetailUI start
	public UIButton btn_close_packageElementDetail;
	public UIButton btn_yes_packageElementDetail;
	public UIButton btn_no_packageElementDetail;

	public UITexture texture_packageElementDetailUI_icon;

	public UILabel label_packageElementDetailUI_iconName;

	public UILabel label_packageElementDetailUI_name;

	public UILabel label_packageElementDetailUI_rate;

	public UILabel label_packageElementDetailUI_needLevel;

	public UILabel label_packageElementDetailUI_price;
	/// <summary>
	/// Filled in the order of the non-empty skill strings, so it needs at least as many labels as
	/// an item has non-empty entries.
	/// </summary>
	public UILabel[] label_packageElementDetailUI_skill;
	public GameObject packageElementDetailUI;
	// packageElementDetailUI end

	public GameObject scrollViewUI;

	/// <summary>
	/// Static so that the scroll state saved by a row is still there for the next panel built after
	/// this one is destroyed.
	/// </summary>
	private static Vector3 scrollView_pos;
	private static Vector2 scrollView_clipOffset;


    // ==== end 打造铺 ==== \\

    // ==== start 充值界面 ==== \\

    public UIButton btn_chongzhi;
    public GameObject panel_chongzhi;
    public UIButton btn_chongzhi_1;
    public UIButton btn_chongzhi_2;
    public UIButton btn_chongzhi_3;
    public UIButton btn_chongzhi_4;
    public UIButton btn_chongzhi_close;

    // ==== end 充值界面 ==== \\



    // Use this for initialization
    void Start () {

        EventDelegate onClickDelegate_;

        for (int i = 0; i < btn_item.Length; i++)
        {
            // Handler names start at 1: btn_item[0] binds to ClickBtn_item_1. Handlers exist only
            // for 1 to 3.
            int j = i + 1;
            onClickDelegate_ = new EventDelegate (this, "ClickBtn_item_" + j);
            btn_item [i].onClick.Add (onClickDelegate_);

        }

        onClickDelegate_ = new EventDelegate (this, "ClickBtn_close");
        btn_close.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_close_packageElementDetail");
		btn_close_packageElementDetail.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_yes_packageElementDetail");
		btn_yes_packageElementDetail.onClick.Add (onClickDelegate_);

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_no_packageElementDetail");
		btn_no_packageElementDetail.onClick.Add (onClickDelegate_);

        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi");
        btn_chongzhi.onClick.Add(onClickDelegate_);

        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi_1");
        btn_chongzhi_1.onClick.Add(onClickDelegate_);
        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi_2");
        btn_chongzhi_2.onClick.Add(onClickDelegate_);
        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi_3");
        btn_chongzhi_3.onClick.Add(onClickDelegate_);
        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi_4");
        btn_chongzhi_4.onClick.Add(onClickDelegate_);

        onClickDelegate_ = new EventDelegate(this, "ClickBtn_chongzhi_close");
        btn_chongzhi_close.onClick.Add(onClickDelegate_);

    }

    void OnEnable ()
    {
        if(elementScripts != null)
        {
            for (int i = 0; i < elementScripts.Length; i++)
            {
                // Rows are re-read with the current mType each time the panel becomes active
                // again.
                elementScripts[i].SetInfo(i, mType);
            }
        }
    }

    public void SetInfo(int type)
    {
        mType = type;

		// The labels below read gameData_getrolestatus as it is now; RefreshRoleStatus writes the
		// same two labels again when a newer balance is shown.
		GameWWWManager.Order_getrolestatus (GameDataManager.GetUserId ());

        if (mType == 0)
        {
            label_title.text = "元宝铁匠铺";
            // The label is the title text followed by the number, for example a diamond of 250
            // shows the prefix then 250.
            label_money.text = "拥有元宝: " + GameDataManager.gameData_getrolestatus.diamond;
        }
        else if (mType == 1)
        {
            label_title.text = "积分铁匠铺";
            label_money.text = "拥有积分: " + GameDataManager.gameData_getrolestatus.points;
        }

        SetScrollViewElements();
    }
    /// <summary>
    /// ScrollView
    /// </summary>
    void SetScrollViewElements ()
    {

        // The count comes from the list that belongs to the mode, and the rows index that same
        // list.
        if (mType == 0)
        {
            totalElmentAmount = GameDataManager.gameData_getzbshop.Count;
        }
        else if (mType == 1)
        {
            totalElmentAmount = GameDataManager.gameData_getjifenzbShop.Count;
        }


        // 105 is passed to UIRootManager as each row's height.
        int totalHeightOfElement = 105;
        GameObject[] newObjs = new GameObject[totalElmentAmount];
        // The returned array replaces the one allocated above. Row i matches entry i of the mode's
        // list.
        newObjs = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, totalHeightOfElement);

        elementScripts = new Panel_ui_1_tiejiangpuElement[totalElmentAmount];
        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = newObjs[i].GetComponent<Panel_ui_1_tiejiangpuElement>();
            elementScripts[i].SetInfo (i, mType);
        }

        // The saved position is restored only when a row was clicked since the panel was last
        // closed or switched.
        if(Panel_ui_1_tiejiangpuElement.isElementBtnClicked)
        {
            SetScrollViewPos();
        }
    }

    void ClickBtn_item_1 ()
    {
        GameSoundManager.playTab();
        ChangeShop(0);
    }
    void ClickBtn_item_2 ()
    {
        GameSoundManager.playTab();
        ChangeShop(1);
    }
    void ClickBtn_item_3 ()
    {
        GameSoundManager.playTab();
        ChangeShop(2);
    }
    /// <summary>
    /// The panel is destroyed and GamePlay_Panel opens the shop again with the new type, so the
    /// replacement builds from scratch. Clearing the flag makes it start at the default scroll
    /// position.
    /// </summary>
    void ChangeShop (int type)
    {
        mType = type;
         Panel_ui_1_tiejiangpuElement.isElementBtnClicked = false;

        Destroy(this.gameObject);
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickTiejiangpu(mType);
    }

    void ClickBtn_close ()
    {
        GameSoundManager.playTab();

        // Clearing the flag keeps a later shop panel from jumping to this one's saved position.
        Panel_ui_1_tiejiangpuElement.isElementBtnClicked = false;

        Destroy(this.gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

	void ClickBtn_close_packageElementDetail()
	{
		// Only the close path clears the icon name label; the yes and no paths keep its text.
		label_packageElementDetailUI_iconName.text = "";
		GameSoundManager.playTab();

		HidePackageElementDetail();
	}
	void ClickBtn_yes_packageElementDetail()
	{
		GameSoundManager.playBtn();
        // The detail view is hidden first, and the buy request then uses the mIndex and mType left
        // by the last ShowPackageElementDetail call.
        HidePackageElementDetail();

        if (mType == 0)
        {
            GameWWWManager.Order_buyzb(GameDataManager.GetUserId(), GameDataManager.gameData_getzbshop[mIndex].zbbagid);
        }
        else if (mType == 1)
        {
            GameWWWManager.Order_buyzbjifen(GameDataManager.GetUserId(), GameDataManager.gameData_getjifenzbShop[mIndex].zbbagid);
        }

	}
	void ClickBtn_no_packageElementDetail()
	{
		GameSoundManager.playBtn();
		HidePackageElementDetail();
	}

	public void ShowPackageElementDetail (int index, int type)
	{
		// The list is hidden while the detail is shown; HidePackageElementDetail reverses both
		// changes.
		packageElementDetailUI.SetActive(true);
        scrollViewUI.SetActive(false);

        mIndex = index;
        mType = type;

        if (mType == 0)
        {
			label_packageElementDetailUI_needLevel.text = GameDataManager.gameData_getzbshop[mIndex].needlv.ToString();
			label_packageElementDetailUI_price.text = GameDataManager.gameData_getzbshop[mIndex].price.ToString() + " 元宝";
            // The rate is worked out from the skill strings, then used both to pick a color prefix
            // and as an index into gearRateName.
            int rateType = GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbshop[mIndex].skillStr);
            string rateStr = GameDataManager.GetZhuangbeiColor (rateType);
            label_packageElementDetailUI_rate.text = rateStr + GameTextManager.gearRateName [rateType];

            string rateStr2 = rateStr + GameTextManager.gearRateName[rateType];
            // The name reads color, rate name, a space, color, item name. A rate name R and an
            // item named N give colorR then a space then colorN.
            label_packageElementDetailUI_name.text = rateStr2 + " " + rateStr + GameDataManager.gameData_getzbshop[mIndex].name;

            string icon = GameDataManager.gameData_getzbshop[mIndex].tu;

            Texture texture = Resources.Load("UI/Textures_icon/" + icon) as Texture;
            texture_packageElementDetailUI_icon.mainTexture = texture;
            label_packageElementDetailUI_iconName.text = rateStr2 + " " + rateStr + GameDataManager.gameData_getzbshop[mIndex].name;
            if (texture == null)
            {
                label_packageElementDetailUI_iconName.gameObject.SetActive(true);
                texture_packageElementDetailUI_icon.gameObject.SetActive(false);
            }
            else
            {
                label_packageElementDetailUI_iconName.gameObject.SetActive(false);
                texture_packageElementDetailUI_icon.gameObject.SetActive(true);
            }
            
            // All skill labels are cleared first, so text from a previously viewed item with more
            // skills does not remain.
            for(int i=0; i< label_packageElementDetailUI_skill.Length; i++)
            {
                label_packageElementDetailUI_skill[i].text = "";
            }

            // i walks skillStr and j counts the labels filled; empty strings are skipped so the
            // labels stay packed. For example, skill strings of a, empty, b put a in label 0
            // (white) and b in label 1 (yellow, because i is 2).
            int j = 0;
            for (int i = 0; i < GameDataManager.gameData_getzbshop[mIndex].skillStr.Length; i++)
            {
                if (GameDataManager.gameData_getzbshop[mIndex].skillStr[i] != "")
                {
                    string colorStr = "";
                    // The color depends on the slot: 0 to 1 are white, 2 to 6 yellow, 7 to 11 red
                    // and 12 orange. Slots past 12 get no color prefix.
                    if (i >= 0 && i < 2)
                    {
                        colorStr = GameTextManager.white;
                    }
                    else if (i >= 2 && i < 7)
                    {
                        colorStr = GameTextManager.yellow;
                    }
                    else if (i >= 7 && i < 12)
                    {
                        colorStr = GameTextManager.red;
                    }
                    else if (i == 12)
                    {
                        colorStr = GameTextManager.orange;
                    }

					label_packageElementDetailUI_skill[j].text = GameTextManager.white ?? "";
					// In this mode each skill line ends with the white code, so color does not
					// carry on after the text.
					label_packageElementDetailUI_skill[j].text = colorStr + GameDataManager.gameData_getzbshop[mIndex].skillStr[i] + GameTextManager.white;
                    j++;
                }
            }
        }
        else if (mType == 1)
        {
			
			// In this mode the icon and name label visibility are not toggled, and the icon name
			// label is not set, so they keep the state from the previous call.
			string icon = GameDataManager.gameData_getjifenzbShop[mIndex].tu;

			Texture texture = Resources.Load("UI/Textures_icon/" + icon) as Texture;
			texture_packageElementDetailUI_icon.mainTexture = texture;

			label_packageElementDetailUI_needLevel.text = GameDataManager.gameData_getjifenzbShop[mIndex].needlv.ToString();
			// The price suffix differs from the diamond mode so the currency can be told apart.
			label_packageElementDetailUI_price.text = GameDataManager.gameData_getjifenzbShop[mIndex].price.ToString() + " 积分";
			int rateType = GameDataManager.GetZhuangbeiRate (GameDataManager.gameData_getjifenzbShop[mIndex].skillStr);
			string rateStr = GameDataManager.GetZhuangbeiColor (rateType);
			label_packageElementDetailUI_rate.text = rateStr + GameTextManager.gearRateName [rateType];

			string rateStr2 = rateStr + GameTextManager.gearRateName [rateType];
			label_packageElementDetailUI_name.text = rateStr2 + " " + rateStr + GameDataManager.gameData_getjifenzbShop[mIndex].name;

			for(int i=0; i< label_packageElementDetailUI_skill.Length; i++)
			{
				label_packageElementDetailUI_skill[i].text = "";
			}

			int j = 0;
			for (int i = 0; i < GameDataManager.gameData_getjifenzbShop[mIndex].skillStr.Length; i++)
			{
				if (GameDataManager.gameData_getjifenzbShop[mIndex].skillStr[i] != "")
				{
					string colorStr = "";
					if (i >= 0 && i < 2)
					{
						colorStr = GameTextManager.white;
					}
					else if (i >= 2 && i < 7)
					{
						colorStr = GameTextManager.yellow;
					}
					else if (i >= 7 && i < 12)
					{
						colorStr = GameTextManager.red;
					}
					else if (i == 12)
					{
						colorStr = GameTextManager.orange;
					}

					// In this mode the skill line has no trailing white code.
					label_packageElementDetailUI_skill[j].text = colorStr + GameDataManager.gameData_getjifenzbShop[mIndex].skillStr[i];
					j++;
				}
			}
        }
    }

	public void HidePackageElementDetail ()
	{
		// Brings the list back, which restores the state ShowPackageElementDetail changed.
		packageElementDetailUI.SetActive(false);
        scrollViewUI.SetActive(true);
	}

    /// <summary>
    /// 充值界面
    /// </summary>

    void ClickBtn_chongzhi ()
    {
        GameSoundManager.playBtn();
        panel_chongzhi.SetActive(true);
    }
    void ClickBtn_chongzhi_1 ()
    {
        GameSoundManager.playBtn();
        // The four buttons send fixed amounts: 1000, 100, 50 and 10, for buttons 1 to 4 in order.
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 1000);
    }
    void ClickBtn_chongzhi_2 ()
    {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 100);
    }
    void ClickBtn_chongzhi_3 ()
    {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 50);
    }
    void ClickBtn_chongzhi_4 ()
    {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 10);
    }
    void ClickBtn_chongzhi_close ()
    {
        GameSoundManager.playTab();
        panel_chongzhi.SetActive(false);
    }
    public void Res_chongchi (bool isChongzhiSuccessful)
    {
        // true shows the success text and false shows the failure text, both through
        // GamePlay_Panel.ShowPopInfo.
        if(isChongzhiSuccessful)
        {
            GamePlay_Panel.ShowPopInfo("充值成功");
        }
        else
        {
            GamePlay_Panel.ShowPopInfo("充值失败");
        }
    }

    public void RefreshRoleStatus()
    {
        // Repeats the header logic of SetInfo without rebuilding the rows, so the two must be kept
        // in step.
        if (mType == 0)
        {
            label_title.text = "元宝铁匠铺";
            label_money.text = "拥有元宝: " + GameDataManager.gameData_getrolestatus.diamond;
        }
        else if (mType == 1)
        {
            label_title.text = "积分铁匠铺";
            label_money.text = "拥有积分: " + GameDataManager.gameData_getrolestatus.points;
        }
    }


    public void RefreshScrollViewPos (Vector3 pos, Vector2 clipOffset)
    {
        // Rows call this before the detail view hides the list, so the values reflect the list as
        // it was shown.
        scrollView_pos = pos;
        scrollView_clipOffset = clipOffset;
    }

    public void SetScrollViewPos()
    {
        // Position and clipOffset are restored together so the clip region matches the moved
        // panel.
        scrollViewUI.transform.localPosition = scrollView_pos;
        scrollViewUI.GetComponent<UIPanel>().clipOffset = scrollView_clipOffset;
    }
}
