/*
 * Lists market entries in one of two modes and lets the user act on them: mode 0 reads
 * GameDataManager.gameData_getmarket_total and mode 1 reads gameData_getmarket_me. SetInfo is the
 * entry point; it stores the mode, sends a role-status request, sets the title and builds one
 * Panel_ui_7_auctionElement row per entry through UIRootManager. Rows call back into
 * ShowPackageElementDetail and RefreshScrollViewPos, and the scroll position is held in static
 * fields so a newly built panel can restore it when Panel_ui_7_auctionElement.isElementBtnClicked
 * is set. Tab and close buttons destroy this panel and hand control to GamePlay_Panel. A second
 * sub-panel sends Order_chongzhi requests with fixed amounts.
 */
using UnityEngine;

public class Panel_ui_7_auction : MonoBehaviour {

    /// <summary>
    /// One script per row, where row i shows list entry i; it stays null until
    /// SetScrollViewElements runs, which OnEnable checks for.
    /// </summary>
    Panel_ui_7_auctionElement[] elementScripts;
    int totalElmentAmount;
    public GameObject scroll_prefab, scroll_prefab_parent;
    public UIButton[] btn_item;
    public UIButton btn_close;

    /// <summary>
    /// 0 selects the total list and 1 selects the me list; it is also passed to every row as that
    /// row's type, and any other value leaves the title and the row count unchanged.
    /// </summary>
    int mIndex;

    public GameObject item_Info_Panel;
    public UILabel label_title, label_money;
    public UIButton btn_close_packageElementDetail, btn_yes_packageElementDetail, btn_no_packageElementDetail;
    public UILabel label_packageElementDetail_name, label_packageElementDetail_number, label_packageElementDetail_totalPrice, label_packageElementDetail_des, label_packageElementDetail_iconName;
    public UITexture texture_packageElementDetail_icon;
    /// <summary>
    /// Set by ShowPackageElementDetail and read by the yes button, so the confirmed entry is the
    /// one whose detail was last shown.
    /// </summary>
    int packageElementDetail_index, packageElementDetail_type;
    public GameObject packageElementDetailUI, scrollViewUI;
    /// <summary>
    /// Static so the values outlive this instance: ChangeShop and other rebuilds destroy the panel,
    /// and the next instance reads what the last row click stored here.
    /// </summary>
    static Vector3 scrollView_pos;
    static Vector2 scrollView_clipOffset;

    public GameObject noneItemObj;

    public UIButton btn_chongzhi;
    public GameObject panel_chongzhi;
    public UIButton btn_chongzhi_1;
    public UIButton btn_chongzhi_2;
    public UIButton btn_chongzhi_3;
    public UIButton btn_chongzhi_4;
    public UIButton btn_chongzhi_close;



    void Start() {
        EventDelegate eventDelegate;
        for (int i = 0; i < btn_item.Length; i++)
        {
            // Buttons are bound by method name, so btn_item[0] calls ClickBtn_item_1 and so on;
            // renaming a handler means changing this string too.
            int index = i + 1;
            eventDelegate = new EventDelegate(this, "ClickBtn_item_" + index);
            btn_item[i].onClick.Add(eventDelegate);
        }
        // Replaces any value set in the inspector, so the child path Info_1_Sprite/Close_Button
        // must exist under this object.
        btn_close = transform.Find("Info_1_Sprite").Find("Close_Button").GetComponent<UIButton>();
        eventDelegate = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(eventDelegate);

        eventDelegate = new EventDelegate(this, "ClickBtn_close_packageElementDetail");
        btn_close_packageElementDetail.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_yes_packageElementDetail");
        btn_yes_packageElementDetail.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_no_packageElementDetail");
        btn_no_packageElementDetail.onClick.Add(eventDelegate);

        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi");
        btn_chongzhi.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi_1");
        btn_chongzhi_1.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi_2");
        btn_chongzhi_2.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi_3");
        btn_chongzhi_3.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi_4");
        btn_chongzhi_4.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_chongzhi_close");
        btn_chongzhi_close.onClick.Add(eventDelegate);
    }

    /// <summary>
    /// When the panel is enabled again, existing rows re-read their entries using the row count
    /// from the last build; on the first enable no rows exist yet and SetInfo builds them.
    /// </summary>
    void OnEnable() {
        if (elementScripts != null)
        {
            for (int i = 0; i < elementScripts.Length; i++)
            {
                elementScripts[i].SetInfo(i, mIndex);
            }
        } 
    }

    public void SetInfo(int index) {
        mIndex = index;

        // The request is sent before the rows are built; the money label changes only when
        // RefreshRoleStatus is called.
        GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());

        if (mIndex == 0)
        {
            label_title.text = "总上架";
        }
        else if (mIndex == 1)
        {
            label_title.text = "我的上架";
        }
        SetScrollViewElements();
    }

    /// <summary>
    /// The row count comes from the list for the current mode, and an empty list shows noneItemObj
    /// instead of rows.
    /// </summary>
    void SetScrollViewElements() {
        if (mIndex == 0)
        {
            totalElmentAmount = GameDataManager.gameData_getmarket_total.Count;
        }
        else if (mIndex == 1)
        {
            totalElmentAmount = GameDataManager.gameData_getmarket_me.Count;
        }

        if(totalElmentAmount == 0)
        {
            noneItemObj.SetActive(true);
        }
        else
        {
            noneItemObj.SetActive(false);
        }

        int gap = 105;
        GameObject[] gameObjects = new GameObject[totalElmentAmount];
        // Rows are created from scroll_prefab under scroll_prefab_parent, spaced 105 apart; the
        // loop below reads the first totalElmentAmount entries of the returned array.
        gameObjects = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, gameObject, totalElmentAmount, gap);
        elementScripts = new Panel_ui_7_auctionElement[totalElmentAmount];
        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = gameObjects[i].GetComponent<Panel_ui_7_auctionElement>();
            elementScripts[i].SetInfo(i, mIndex);
        }
        // The scroll position is restored only when the panel is rebuilt after a row click; tab
        // changes and close clear the flag so a new tab starts at its default position.
        if(Panel_ui_7_auctionElement.isElementBtnClicked)
            SetScrollViewPos();
    }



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
    /// Clears the flag first so the next panel does not reuse this tab's scroll position. Unity
    /// defers Destroy to the end of the frame, so the following call still runs; the tabs pass 0, 1
    /// and 2.
    /// </summary>
    void ChangeShop(int index) {
        Panel_ui_7_auctionElement.isElementBtnClicked = false;
        Destroy(gameObject);
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickAuction(index);
    }

    void ClickBtn_close() {
        Panel_ui_7_auctionElement.isElementBtnClicked = false;
        GameSoundManager.playTab();
        Destroy(gameObject);
        // The index is reset before GamePlay_Panel switches to the battle view.
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }




    /// <summary>
    /// The icon-name text is cleared only on this path; the yes and no buttons leave it set.
    /// </summary>
    void ClickBtn_close_packageElementDetail() {
        label_packageElementDetail_iconName.text = "";
        GameSoundManager.playTab();
        HidePackageElementDetail();
    }

    /// <summary>
    /// Only type 0 sends an order, buying the total-list entry at the stored index by its mId; a
    /// type 1 row sends its own request from the row and never opens this view.
    /// </summary>
    void ClickBtn_yes_packageElementDetail() {
        GameSoundManager.playBtn();
        HidePackageElementDetail();
        
        if(packageElementDetail_type == 0)
        {
            GameWWWManager.Order_buymarket(GameDataManager.GetUserId(), GameDataManager.gameData_getmarket_total[packageElementDetail_index].mId);
        }
    }

    void ClickBtn_no_packageElementDetail() {
        GameSoundManager.playBtn();
        HidePackageElementDetail();
    }

    /// <summary>
    /// Swaps the scroll view for the detail view and fills it from the list chosen by type. The
    /// icon comes from Resources at UI/Textures_icon/ plus the entry's tu field, and when nothing
    /// loads, the name label is shown in its place. With any other type the view opens still
    /// showing its previous contents.
    /// </summary>
    public void ShowPackageElementDetail(int index, int type) {
        packageElementDetailUI.SetActive(true);
        scrollViewUI.SetActive(false);
        packageElementDetail_index = index;
        packageElementDetail_type = type;

        if(type == 0)
        {
            label_packageElementDetail_name.text = GameDataManager.gameData_getmarket_total[index].name;
            label_packageElementDetail_number.text = GameDataManager.gameData_getmarket_total[index].num + "";
            label_packageElementDetail_totalPrice.text = GameDataManager.gameData_getmarket_total[index].totalPrice + "";
            label_packageElementDetail_des.text = GameDataManager.gameData_getmarket_total[index].des;

            string iconname = GameDataManager.gameData_getmarket_total[index].tu;
            Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconname);
            texture_packageElementDetail_icon.mainTexture = texture;
            label_packageElementDetail_iconName.text = GameDataManager.gameData_getmarket_total[index].name;
            if (texture == null)
            {
                label_packageElementDetail_iconName.gameObject.SetActive(true);
                texture_packageElementDetail_icon.gameObject.SetActive(false);
            }
            else
            {
                label_packageElementDetail_iconName.gameObject.SetActive(false);
                texture_packageElementDetail_icon.gameObject.SetActive(true);
            }
        } 
        else if(type == 1)
        {
            label_packageElementDetail_name.text = GameDataManager.gameData_getmarket_me[index].name;
            label_packageElementDetail_number.text = GameDataManager.gameData_getmarket_me[index].num + "";
            label_packageElementDetail_totalPrice.text = GameDataManager.gameData_getmarket_me[index].totalPrice + "";
            label_packageElementDetail_des.text = GameDataManager.gameData_getmarket_me[index].des;

            string iconname = GameDataManager.gameData_getmarket_me[index].tu;
            Texture texture = Resources.Load<Texture>("UI/Textures_icon/" + iconname);
            texture_packageElementDetail_icon.mainTexture = texture;
            label_packageElementDetail_iconName.text = GameDataManager.gameData_getmarket_me[index].name;
            // Same toggle as the type 0 branch: a null texture shows the label and hides the icon.
            label_packageElementDetail_iconName.gameObject.SetActive(texture == null);
            texture_packageElementDetail_icon.gameObject.SetActive(texture != null);
        }

    }

    public void HidePackageElementDetail() {
        packageElementDetailUI.SetActive(false);
        scrollViewUI.SetActive(true);
    }


    void ClickBtn_chongzhi() {
        GameSoundManager.playBtn();
        panel_chongzhi.SetActive(true);
    }

    void ClickBtn_chongzhi_1() {
        GameSoundManager.playBtn();
        // Buttons 1 to 4 send 1000, 100, 50 and 10 in that order, each with the current user id.
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 1000);
    }

    void ClickBtn_chongzhi_2() {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 100);
    }

    void ClickBtn_chongzhi_3() {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 50);
    }

    void ClickBtn_chongzhi_4() {
        GameSoundManager.playBtn();
        GameWWWManager.Order_chongzhi(GameDataManager.GetUserId(), 10);
    }

    void ClickBtn_chongzhi_close() {
        GameSoundManager.playTab();
        panel_chongzhi.SetActive(false);
    }


    /// <summary>
    /// Shows one of two pop-up texts chosen by the flag and changes no other state.
    /// </summary>
    public void Res_chongchi(bool isChongzhiSuccessful) {
        if(isChongzhiSuccessful)
        {
            GamePlay_Panel.ShowPopInfo("充值成功");
        }
        else
        {
            GamePlay_Panel.ShowPopInfo("充值失败");
        }
    }
    
    public void RefreshRoleStatus() {
        // Reads diamond from the cached role status, so the text is only as fresh as the last
        // update to gameData_getrolestatus.
        label_money.text =  "拥有元宝: " + GameDataManager.gameData_getrolestatus.diamond;
    }




    /// <summary>
    /// Called by a row before its click action so the pair survives a rebuild of this panel.
    /// </summary>
    public void RefreshScrollViewPos(Vector3 pos, Vector2 clipOffset) {
        scrollView_pos = pos;
        scrollView_clipOffset = clipOffset;
    }

    /// <summary>
    /// Position and clip offset are written together because a row captured them as a pair from the
    /// same scroll view.
    /// </summary>
    public void SetScrollViewPos() {
        scrollViewUI.transform.localPosition = scrollView_pos;
        scrollViewUI.GetComponent<UIPanel>().clipOffset = scrollView_clipOffset;
    }
}
