/*
 * One shop row. SetInfo picks the diamond or points list by type and writes the item's name,
 * pingfen in green and price, with a currency label for that mode. It adds the item name colored
 * by rate, and the icon, falling back to the name label when no texture loads. Start takes the
 * parent as the scroll view and the grandparent's Panel_ui_1_tiejiangpu as the owner. The buy and
 * icon buttons both save the scroll state, set the static isElementBtnClicked and open the owner's
 * detail view for this row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_ui_1_tiejiangpuElement : MonoBehaviour {

    // ==== start 元宝铁匠铺，积分铁匠铺，售卖药水 element ==== \\

    private int mIndex;
    private int mType;

    public UITexture texture_icon;

    public UILabel label_name;
    public UILabel label_skill;

    public UILabel label_price_1;
    public UILabel label_price_2;

    public UILabel label_itemName;

    public UIButton btn_buy;
    public UIButton btn_icon;

    private Transform scrollView;
	private Panel_ui_1_tiejiangpu panel_ui_1_tiejiangpu;
	// ==== end 元宝铁匠铺，积分铁匠铺 ==== \\

	public static bool isElementBtnClicked = false;

    // Use this for initialization
    void Start () {
		EventDelegate onClickDelegate_;

		onClickDelegate_ = new EventDelegate (this, "ClickBtn_buy");
		btn_buy.onClick.Add (onClickDelegate_);

        onClickDelegate_ = new EventDelegate(this, "ClickBtn_buy");
        // The icon shares the buy handler, so tapping the picture also opens the detail view.
        btn_icon.onClick.Add(onClickDelegate_);

        scrollView = transform.parent;
		// The grandparent must carry Panel_ui_1_tiejiangpu, or the scroll state cannot be saved
		// when this row is clicked.
		panel_ui_1_tiejiangpu = transform.parent.parent.gameObject.GetComponent<Panel_ui_1_tiejiangpu>();
	}

    public void SetInfo(int index, int type)
    {
        mIndex = index;
        mType = type;
        // The new empty list is replaced for type 0 or 1. For any other type it stays empty, and
        // the indexing below throws ArgumentOutOfRangeException.
        List<GameData_zbshop> shopList = new List<GameData_zbshop>();
        if (mType == 0)
        {
            shopList = GameDataManager.gameData_getzbshop;
            label_price_1.text = "元宝:";
        }
        else if (mType == 1)
        {
            shopList = GameDataManager.gameData_getjifenzbShop;
            label_price_1.text = "积分:";
        }
        label_name.text = shopList[mIndex].name;
        // pingfen is shown after the green color code.
        label_skill.text = GameTextManager.green + shopList[mIndex].pingfen;
        label_price_2.text = shopList[mIndex].price.ToString();

        // The rate is worked out from the item's skill strings and turned into a color prefix for
        // the item name.
        string rateStr = GameDataManager.GetZhuangbeiColor(GameDataManager.GetZhuangbeiRate(shopList[mIndex].skillStr));

        label_itemName.text = rateStr + shopList[mIndex].name;

        string icon = shopList[mIndex].tu;

        Texture texture = Resources.Load("UI/Textures_icon/" + icon) as Texture;
        texture_icon.mainTexture = texture;
        // Without a texture, the name label takes the icon's place.
        if (texture == null)
        {
            label_name.gameObject.SetActive(true);
            texture_icon.gameObject.SetActive(false);
        }
        else
        {
            label_name.gameObject.SetActive(false);
            texture_icon.gameObject.SetActive(true);
        }
    }

    void ClickBtn_buy ()
    {
		// The scroll state is saved first, because the detail view hides the list.
		panel_ui_1_tiejiangpu.RefreshScrollViewPos (scrollView.localPosition, scrollView.GetComponent<UIPanel> ().clipOffset);
		isElementBtnClicked = true;

        GameSoundManager.playBtn();
        // This resolves the same grandparent component that is cached in panel_ui_1_tiejiangpu.
        transform.parent.parent.gameObject.GetComponent<Panel_ui_1_tiejiangpu>().ShowPackageElementDetail(mIndex, mType);
	}
}
