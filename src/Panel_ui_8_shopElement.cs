/*
 * Fills one shop row from the list chosen by type and forwards clicks on its buy or icon button to
 * the parent shop panel. A click first saves the scroll view's position and clip offset through
 * RefreshScrollViewPos and sets the static isElementBtnClicked flag, then opens the detail view
 * for this row's index and type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_ui_8_shopElement : MonoBehaviour {
	int mIndex;
	int mType;

	public UITexture texture_icon;
	public UILabel label_name;
	public UILabel label_info;
	public UILabel label_price_1;
	public UILabel label_price_2;
	public UIButton btn_buy;
    public UIButton btn_icon;

	Transform scrollView;

	Panel_ui_8_shop panel_ui_8_shop_script;
	/// <summary>
	/// Static and shared by all rows; set by any row click and cleared by the shop panel's tab
	/// switch and close.
	/// </summary>
	public static bool isElementBtnClicked;

	void Start() {
		EventDelegate ed = new EventDelegate(this, "ClickBtn_buy");
		btn_buy.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_buy");
        btn_icon.onClick.Add(ed);

		// Relies on the row sitting directly under the scroll view, which sits directly under the
		// shop panel.
		scrollView = transform.parent;

		panel_ui_8_shop_script = transform.parent.parent.gameObject.GetComponent<Panel_ui_8_shop>();
	}

	public void SetInfo(int index, int type) {
		mIndex = index;
		mType = type;

		// Types other than 0 and 1 leave this list empty, so the index lookups below throw.
		List<GameData_shop> gsList = new List<GameData_shop>();

		if (mType == 0)
		{
			gsList = GameDataManager.gameData_getShop;

			label_price_1.text = "元宝:";
		}
		else if (mType == 1)
		{
			gsList = GameDataManager.gameData_getjifenShop;

			label_price_1.text = "积分:";
		}
				
		label_name.text = gsList[mIndex].name;
		label_info.text = gsList[mIndex].des;
		label_price_2.text = gsList[mIndex].price.ToString ();

		string iconName = gsList[mIndex].tu;

		Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconName);
		texture_icon.mainTexture = texture;

		// Without an icon texture the name label stands in for it; with one, the name is hidden.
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

	void ClickBtn_buy() {		
		panel_ui_8_shop_script.RefreshScrollViewPos(scrollView.localPosition, scrollView.GetComponent<UIPanel> ().clipOffset);
		isElementBtnClicked = true;

		GameSoundManager.playBtn();

		transform.parent.parent.gameObject.GetComponent<Panel_ui_8_shop>().ShowPackageElementDetail(mIndex, mType);
	}

}
