/*
 * Shows one market entry as a row: SetInfo binds the row to an index in the total list (type 0) or
 * the me list (type 1) and fills its labels and icon. The buy button and the icon both call
 * ClickBtn_buy, which saves the scroll view state into the parent panel, sets the shared click
 * flag, then opens the parent's detail view for type 0 or sends Order_xiajia for the entry's mId
 * for type 1. The parent is found two levels up, so rows must sit directly under the scroll view
 * under Panel_ui_7_auction.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ui_7_auctionElement : MonoBehaviour {


    int mIndex;
    int mType;

    public UITexture texture_icon;
    public UILabel label_name, label_info, label_price_1, label_price_2, label_number;
    public UIButton btn_buy;
    public UILabel label_buy;
    public UIButton btn_icon;

    Transform scrollView;

    Panel_ui_7_auction panel_ui_7_auction_script;

    /// <summary>
    /// Static and shared by all rows; Panel_ui_7_auction reads it when rebuilding and clears it on
    /// tab change or close.
    /// </summary>
    public static bool isElementBtnClicked;

    void Start() {
        EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_buy");
        btn_buy.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_buy");
        btn_icon.onClick.Add(eventDelegate);

        scrollView = transform.parent;
        panel_ui_7_auction_script = transform.parent.parent.gameObject.GetComponent<Panel_ui_7_auction>();
    }

    public void SetInfo(int index, int type) {
        mIndex = index;
        mType = type;

        // For any type other than 0 or 1 the list stays empty and the index lookup below throws.
        List<GameData_market> gameData_Market_List = new List<GameData_market>();
        if(mType == 0)
        {
            gameData_Market_List = GameDataManager.gameData_getmarket_total;
            label_buy.text = "购买";
        } 
        else if(mType == 1)
        {
            gameData_Market_List = GameDataManager.gameData_getmarket_me;
            label_buy.text = "下架";
        }

        label_name.text = gameData_Market_List[mIndex].name;
        label_info.text = gameData_Market_List[mIndex].des;
        label_price_2.text = gameData_Market_List[mIndex].totalPrice + "元宝";

        string iconname = gameData_Market_List[mIndex].tu;
        Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconname);
        texture_icon.mainTexture = texture;
        // A missing icon texture shows the name label in its place.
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

        label_number.text = gameData_Market_List[mIndex].num + "";
    }


    void ClickBtn_buy() {
        // Captured before acting so that a rebuilt panel can restore the same scroll position.
        panel_ui_7_auction_script.RefreshScrollViewPos(scrollView.localPosition, scrollView.GetComponent<UIPanel>().clipOffset);

        isElementBtnClicked = true;
        GameSoundManager.playBtn();



        if (mType == 0)
        {
            panel_ui_7_auction_script.ShowPackageElementDetail(mIndex, mType);
        }
        else if(mType == 1)
        {
            int mid = GameDataManager.gameData_getmarket_me[mIndex].mId;
            GameWWWManager.Order_xiajia(GameDataManager.GetUserId(), mid);
        }

    }
}
