/*
 * Runs the switching between the game's main screens. Start binds the tab buttons and then opens
 * the battle screen. Most tab handlers only play a tab sound and send a request through
 * GameWWWManager; they do not call the matching Show method that builds the screen. Each Show
 * method follows one path: it returns early if its index already equals the static currentIndex,
 * otherwise it sets the index and destroys the other screens named in uiPanelName. It then
 * instantiates the panel_ui prefab at the same index under this object's parent and sets its
 * scale, position, SetInfo and the static battle-news flags. The static ShowPop helpers reach this
 * component through uiRoot, so Start must run before any of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlay_Panel : MonoBehaviour
{
    /// <summary>
    /// Set only in Start. The static helpers below dereference it, so before Start it is null and
    /// all of them except ShowPopScrollNews throw.
    /// </summary>
    public static GameObject uiRoot;
    /// <summary>
    /// Index of the open screen in uiPanelName and panel_ui, shared by every instance. Start sets
    /// it to -1 so the first battle click passes its check. ShowTiejiangpuInfo, ShowAuction and
    /// ShowShop read -1 and -2 as special previous values.
    /// </summary>
    public static int currentIndex = 0;

    /// <summary>
    /// Shown only by ClickBtn_1_battle; every Show method for another tab hides it.
    /// </summary>
    public GameObject gameInfoPanel;

    /// <summary>
    /// popInfoPrefab serves the one- and two-argument SetPopInfo, popInfoPrefabInTime the
    /// three-argument one, popInfoNumPrefab SetPopInfoNum, and scrollNewsPrefab
    /// ShowPopScrollNewsInfo.
    /// </summary>
    public GameObject popInfoPrefab;
    public GameObject popInfoPrefabInTime;
    public GameObject popInfoNumPrefab;
    public GameObject scrollNewsPrefab;

    //按顺序排列的prefab
    public GameObject[] panel_ui;

    /// <summary>
    /// Each entry is a prefab name plus "(Clone)", the name Unity gives an instantiated copy. The
    /// order must match panel_ui and the index each Show method sets, or DestroyOtherPanels will keep
    /// or destroy the wrong screen.
    /// </summary>
    private string[] uiPanelName;


    /// <summary>
    /// These are bound in Start, and a field's name does not always match its handler. btn_2_info
    /// opens the tiejiangpu screen, btn_6_shiLian the fuben screen and btn_12_zongmen calls
    /// ClickBtn_15_zongmen.
    /// </summary>
    public UIButton btn_1_battle;
    public UIButton btn_2_info;
    public UIButton btn_3_package;
    public UIButton btn_4_gear;
    public UIButton btn_5_skill;
    public UIButton btn_6_shiLian;
    public UIButton btn_7_auction;
    public UIButton btn_8_shop;
    public UIButton btn_9_leaderboard;
    public UIButton btn_10_reward;

    public UIButton btn_11_chouJiang;
    public UIButton btn_12_zongmen;
    public UIButton btn_13_mainMenu;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find matches an active object by name. If none is found, uiRoot stays null
        // and the Show methods fail at their first uiRoot.transform.Find.
        uiRoot = GameObject.Find("UI Root");

        // There are 18 slots, indices 0 to 17. Every index a Show or Click method assigns to
        // currentIndex must stay below 17; slot 17 only names the dungeon fight, opened from the
        // dungeon screen, so that a tab switch removes it too.
        uiPanelName = new string[18];
        // The number inside each name is not the slot number. Slot 0 holds 2_Battle, slot 1 holds
        // 1_tiejiangpu and slot 16 holds 1_mainMenu, so look up a slot by this table, not by the
        // prefab name.
        uiPanelName[0] = "Panel_ui_2_Battle(Clone)";
        uiPanelName[1] = "Panel_ui_1_tiejiangpu(Clone)";
        uiPanelName[2] = "Panel_ui_3_package(Clone)";
        uiPanelName[3] = "Panel_ui_4_gear(Clone)";
        uiPanelName[4] = "Panel_ui_5_skill(Clone)";
        uiPanelName[5] = "Panel_ui_6_fuBen(Clone)";
        uiPanelName[6] = "Panel_ui_7_auction(Clone)";
        uiPanelName[7] = "Panel_ui_8_shop(Clone)";
        uiPanelName[8] = "Panel_ui_9_leaderboard(Clone)";
        uiPanelName[9] = "Panel_ui_10_reward(Clone)";
        uiPanelName[10] = "Panel_ui_11_PVP(Clone)";
        uiPanelName[11] = "Panel_ui_12_chouJiang(Clone)";
        uiPanelName[12] = "Panel_ui_13_kuangDig(Clone)";
        uiPanelName[13] = "Panel_ui_14_kuangBattle(Clone)";
        uiPanelName[14] = "Panel_ui_15_mail(Clone)";
        uiPanelName[15] = "Panel_ui_16_zongmen(Clone)";
        uiPanelName[16] = "Panel_ui_1_mainMenu(Clone)";
        uiPanelName[17] = "Panel_ui_6_fuBen_Battle(Clone)";

        // The delay is 0.5 s times the index. For example, i = 3 waits 1.5 s and the last
        // coroutine, i = 9, waits 4.5 s.
        for (int i = 0; i < 10; i++)
        {
            StartCoroutine(BuLuoNewsUpdate(i, 0.5f * i));
        }

        // The EventDelegate takes the handler by its name string. Renaming a Click method without
        // changing this string leaves the button unbound, and the compiler does not catch it.
        EventDelegate eventD = new EventDelegate(this, "ClickBtn_1_battle");
        btn_1_battle.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_2_tiejiangpu");
        btn_2_info.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_3_package");
        btn_3_package.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_4_gear");
        btn_4_gear.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_5_skill");
        btn_5_skill.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_6_fuben");
        btn_6_shiLian.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_7_auction");
        btn_7_auction.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_8_shop");
        btn_8_shop.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_9_leaderboard");
        btn_9_leaderboard.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_10_reward");
        btn_10_reward.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_11_chouJiang");
        btn_11_chouJiang.onClick.Add(eventD);
        // The zongmen button is bound to ClickBtn_15_zongmen, whose number differs from the
        // button's. This is the only bound handler whose screen has a slot, 15, above 11.
        eventD = new EventDelegate(this, "ClickBtn_15_zongmen");
        btn_12_zongmen.onClick.Add(eventD);
        eventD = new EventDelegate(this, "ClickBtn_13_mainMenu");
        btn_13_mainMenu.onClick.Add(eventD);

        // Start overwrites the static value, which may be the initializer 0 or a leftover from an
        // earlier instance. Without this, ClickBtn_1_battle would see 0, skip building, and no
        // screen would appear.
        currentIndex = -1;
        UpdateUI();
        // Opens the battle screen as the first screen. Because currentIndex was just set to -1, it
        // is built through CreateMapBattlePrefab or refreshed if one already exists.
        ClickBtn_1_battle();
    }

    void OnEnable()
    {

    }

    private IEnumerator BuLuoNewsUpdate(int index, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    /// <summary>
    /// This destroys rather than hides every known screen except the one at
    /// index. Destroy takes effect at the end of the frame, so Find can still return the doomed
    /// objects until then.
    /// </summary>
    private void DestroyOtherPanels(int index)
    {
        // The loop covers all 18 slots, including slot 17, so any Show method also removes an open
        // dungeon fight.
        for (int i = 0; i < uiPanelName.Length; i++)
        {
            if (i != index)
            {
                // If uiRoot is null, nothing is destroyed and the method returns without error.
                if (uiRoot != null)
                {
                    // Transform.Find with a plain name searches only direct children of UI Root.
                    // Screens are found because they are instantiated under this object's parent,
                    // which the static helpers' lookup of "GamePlay_Panel" under uiRoot makes UI
                    // Root. Only the first child with a matching name is removed per slot on each
                    // call.
                    if (uiRoot.transform.Find(uiPanelName[i]) != null) Destroy(uiRoot.transform.Find(uiPanelName[i]).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Builds the battle screen at full size, with scale 1 at (0, 10, 0), the layout also used by
    /// gear, PVP and mine battle. The smaller tab screens use scale 1.4 at (380, -50). It neither
    /// changes currentIndex nor destroys other screens, so callers must do that first.
    /// </summary>
    public void CreateMapBattlePrefab()
    {
        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[0], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1, 1, 1);
        nowui.transform.localPosition = new Vector3(0, 10, 0);
    }

    public void ClickBtn_1_battle()
    {
        // The sound plays even when the battle tab is already open, while the screen logic below
        // is skipped in that case.
        GameSoundManager.playTab();
        // When already on battle, only the panel and flag updates below run; nothing is built or
        // destroyed.
        if (currentIndex != 0)
        {
            currentIndex = 0;
            DestroyOtherPanels(currentIndex);
            // DestroyOtherPanels never destroys the slot at currentIndex. An existing battle screen is
            // therefore reused and refreshed, not rebuilt.
            if (uiRoot.transform.Find(uiPanelName[currentIndex]) == null)
            {
                CreateMapBattlePrefab();
            }
            else
            {
                // Reuses the live battle screen by calling its RefreshUI_show instead of
                // instantiating a second copy.
                uiRoot.transform.Find(uiPanelName[currentIndex]).GetComponent<Panel_ui_2_Battle>().RefreshUI_show();
            }
        }

        // Runs whether or not the tab changed, so the info panel is always visible on the battle
        // tab.
        gameInfoPanel.SetActive(true);

        //显示战斗信息
        Panel_ui_2_Battle.isShowBattleNews = true;
        // The two static flags select which screen receives battle news. Battle gets it here, PVP
        // in ShowPVP, and the other Show methods clear both.
        Panel_ui_11_PVP.isShowBattleNews = false;

        // These static element flags are cleared only on a switch to battle, PVP or mine battle.
        // The other Show methods leave them as they were.
        Panel_ui_1_tiejiangpuElement.isElementBtnClicked = false;
        Panel_ui_7_auctionElement.isElementBtnClicked = false;
        Panel_ui_8_shopElement.isElementBtnClicked = false;
        Panel_ui_10_rewardElement.isElementBtnClicked = false;
    }

    /// <summary>
    /// Does not switch screens by itself; it only sends the shop request with the current user id.
    /// The screen appears once ShowTiejiangpuInfo is called.
    /// </summary>
    public void ClickBtn_2_tiejiangpu()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getzbshop(GameDataManager.GetUserId());
    }

    public void ShowTiejiangpuInfo()
    {
        if (currentIndex != 1)
        {
            // The previous index has to be saved before currentIndex is overwritten, because it
            // selects the sub-page further down.
            int preIndex = currentIndex;
            currentIndex = 1;
            DestroyOtherPanels(currentIndex);

            // DestroyOtherPanels skips this slot, so a leftover copy of the same screen is removed
            // here before a fresh one is built.
            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            // Scale 1.4 at (380, -50) is the layout shared by the smaller tab screens.
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            // A previous value of -1 opens sub-page 0, and -2 or any real screen index opens
            // sub-page 1. Coming from battle (0), the result is SetInfo(1); any other negative
            // value calls no SetInfo at all.
            if (preIndex == -1) //商品
                nowui.GetComponent<Panel_ui_1_tiejiangpu>().SetInfo(0);
            else if (preIndex == -2 || preIndex >= 0)//返回
                nowui.GetComponent<Panel_ui_1_tiejiangpu>().SetInfo(1);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            // Clears the shared news label so text from the battle or PVP feed does not stay on
            // the new screen.
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_3_package()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getbag(GameDataManager.GetUserId());
    }

    /// <summary>
    /// Opened with SetInfo(0, 0). The first argument picks the page group, as ClickCangKu passes 0
    /// and ClickZhuangbeiTable passes 1, and the second picks the entry inside it.
    /// </summary>
    public void ShowPackage()
    {
        if (currentIndex != 2)
        {
            currentIndex = 2;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_3_package>().SetInfo(0, 0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_4_gear()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getzb(GameDataManager.GetUserId());
    }

    /// <summary>
    /// Gear uses the full-size layout at scale 1 and (0, 10, 0), unlike most other tabs.
    /// </summary>
    public void ShowGear()
    {
        if (currentIndex != 3)
        {
            currentIndex = 3;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1, 1, 1);
            nowui.transform.localPosition = new Vector3(0, 10, 0);
            nowui.GetComponent<Panel_ui_4_gear>().SetInfo();

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_5_skill()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getskills(GameDataManager.GetUserId());
    }

    public void ShowSkill()
    {
        if (currentIndex != 4)
        {
            currentIndex = 4;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_5_skill>().SetInfo(0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_6_fuben()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getfuben(GameDataManager.GetUserId());
    }

    /// <summary>
    /// No SetInfo call follows, so the fuben screen starts in its prefab's default state.
    /// </summary>
    public void ShowFuben()
    {
        if (currentIndex != 5)
        {
            currentIndex = 5;
            DestroyOtherPanels(currentIndex);

            // This literal equals uiPanelName[5] and must be changed together with it if the
            // prefab is renamed.
            Transform temp = uiRoot.transform.Find("Panel_ui_6_fuBen(Clone)");
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_7_auction()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getmarket("");
    }

    /// <summary>
    /// The previous index is kept here for the same reason as in ShowTiejiangpuInfo, but the
    /// mapping is reversed for real screens.
    /// </summary>
    public void ShowAuction()
    {
        if (currentIndex != 6)
        {
            int preIndex = currentIndex;
            currentIndex = 6;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            // Here -1 or any real index opens sub-page 0 and only -2 opens sub-page 1. Coming from
            // battle (0), auction gets SetInfo(0) while shop and tiejiangpu get SetInfo(1).
            if (preIndex == -1 || preIndex >= 0)//商品
                nowui.GetComponent<Panel_ui_7_auction>().SetInfo(0);
            else if (preIndex == -2)//返回
                nowui.GetComponent<Panel_ui_7_auction>().SetInfo(1);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_8_shop()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_getShop(GameDataManager.GetUserId());
    }

    public void ShowShop()
    {
        if (currentIndex != 7)
        {
            int preIndex = currentIndex;
            currentIndex = 7;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            // Same mapping as ShowTiejiangpuInfo: -1 gives 0, and -2 or any index from 0 up gives
            // 1.
            if (preIndex == -1) //商品
                nowui.GetComponent<Panel_ui_8_shop>().SetInfo(0);
            else if (preIndex == -2 || preIndex >= 0)//返回
                nowui.GetComponent<Panel_ui_8_shop>().SetInfo(1);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void ClickBtn_9_leaderboard()
    {
        GameSoundManager.playTab();
        GameWWWManager.Order_rankpk(GameDataManager.GetUserId());
    }

    public void ShowLeaderboard()
    {
        if (currentIndex != 8)
        {
            currentIndex = 8;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_9_leaderboard>().SetInfo(0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike most tab handlers, this one plays no tab sound before sending its request.
    /// </summary>
    public void ClickBtn_10_reward()
    {
		GameWWWManager.Order_getmissions(GameDataManager.GetUserId());
    }

    public void ShowReward()
    {
        if (currentIndex != 9)
        {
            currentIndex = 9;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_10_reward>().SetInfo();

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Opens PVP directly, with no request and no tab sound. Start binds no button to it.
    /// </summary>
    public void ClickBtn_11_pvp()
    {
		ShowPVP();
    }

    /// <summary>
    /// PVP uses the full-size layout and is the one screen that sets the PVP news flag.
    /// </summary>
    public void ShowPVP()
    {
        if (currentIndex != 10)
        {
            currentIndex = 10;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1, 1, 1);
            nowui.transform.localPosition = new Vector3(0, 10, 0);

            //显示PVP战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            // Routes battle news to the PVP screen instead of the battle screen; the label is
            // still cleared, so only new text appears.
            Panel_ui_11_PVP.isShowBattleNews = true;
            Buluo_News_Label.ClearText();

            gameInfoPanel.SetActive(false);

            Panel_ui_1_tiejiangpuElement.isElementBtnClicked = false;
            Panel_ui_7_auctionElement.isElementBtnClicked = false;
            Panel_ui_8_shopElement.isElementBtnClicked = false;
            Panel_ui_10_rewardElement.isElementBtnClicked = false;
        }
    }

    /// <summary>
    /// Builds the screen at once, with no server request and no sound; its button is bound in
    /// Start.
    /// </summary>
    public void ClickBtn_11_chouJiang()
    {
        ShowChouJiang();
    }

    public void ShowChouJiang()
    {
        if (currentIndex != 11)
        {
            currentIndex = 11;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Sends a request only. Start binds no button to it, and the screen is built by ShowKuang.
    /// </summary>
    public void ClickBtn_12_kuang()
    {
        GameWWWManager.Order_getchengchis(GameDataManager.GetUserId());
    }

    public void ShowKuang()
    {
        if (currentIndex != 12)
        {
            currentIndex = 12;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Opens a mine battle directly. kuangIndex goes to Panel_ui_14_kuangBattle.SetInfo.
    /// </summary>
    public void ClickBtn_13_kuangBattle(int kuangIndex)
    {
        ShowKuangBattle(kuangIndex);
    }

    public void ShowKuangBattle(int kuangIndex)
    {
        // If a mine battle is already open, the call does nothing, so a second call with another
        // kuangIndex does not switch to that mine.
        if (currentIndex != 13)
        {
            currentIndex = 13;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1, 1, 1);
            nowui.transform.localPosition = new Vector3(0, 10, 0);
            nowui.GetComponent<Panel_ui_14_kuangBattle>().SetInfo(kuangIndex);

            Panel_ui_11_PVP.isShowBattleNews = false;
            Panel_ui_2_Battle.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);

            Panel_ui_1_tiejiangpuElement.isElementBtnClicked = false;
            Panel_ui_7_auctionElement.isElementBtnClicked = false;
            Panel_ui_8_shopElement.isElementBtnClicked = false;
            Panel_ui_10_rewardElement.isElementBtnClicked = false;
        }
    }

    public void ClickBtn_14_mail() //邮件
    {
		GameWWWManager.Order_getmails(GameDataManager.GetUserId());
    }

    public void ShowMail()
    {
        if (currentIndex != 14)
        {
            currentIndex = 14;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            // Mail is opened on its default page. ClickMail likewise calls SetInfo with no
            // arguments.
            nowui.GetComponent<Panel_ui_15_mail>().SetInfo();

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Bound to btn_12_zongmen. It sends the request, and ShowZongmen builds slot 15.
    /// </summary>
    public void ClickBtn_15_zongmen()
    {
        GameSoundManager.playTab();
		GameWWWManager.Order_getzongmens(GameDataManager.GetUserId());
    }

    public void ShowZongmen()
    {
        if (currentIndex != 15)
        {
            currentIndex = 15;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_16_zongmen>().SetInfo();

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the tab sound and builds the main menu at once, with no request first.
    /// </summary>
    public void ClickBtn_13_mainMenu()
    {
        GameSoundManager.playTab();
        ShowMainMenu();
    }

    public void ShowMainMenu()
    {
        if (currentIndex != 16)
        {
            currentIndex = 16;
            DestroyOtherPanels(currentIndex);

            Transform temp = uiRoot.transform.Find(uiPanelName[currentIndex]);
            if (temp != null) Destroy(temp.gameObject);

            GameObject nowui = UIRootManager.InstantiateUI(panel_ui[currentIndex], transform.parent.gameObject, transform.localPosition);
            nowui.SetActive(true);
            nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            nowui.transform.localPosition = new Vector3(380, -50f, 0);
            nowui.GetComponent<Panel_ui_1_mainMenu>().SetInfo();
            // The role-status request is sent only after the main menu exists and SetInfo has run,
            // and only on an actual switch.
            GameWWWManager.Order_getrolestatus(GameDataManager.GetUserId());

            //不显示战斗信息
            Panel_ui_2_Battle.isShowBattleNews = false;
            Panel_ui_11_PVP.isShowBattleNews = false;
            Buluo_News_Label.ClearText();
            gameInfoPanel.SetActive(false);
        }
    }

    public void RefreshUI(int index, int subIndex = 0)
    {

    }

    #region 界面UI更新
    public void UpdateUI()
    {
    }
    #endregion


    /// <summary>
    /// Each static helper finds the child named "GamePlay_Panel" directly under uiRoot. Calling one
    /// before Start, or when that child is missing, throws a NullReferenceException.
    /// </summary>
    public static void ShowPopInfo(string info)
    {
        uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().SetPopInfo(info);
    }

    public static void ShowPopInfo(string info, int lineNum)
    {
        uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().SetPopInfo(info, lineNum);
    }

    /// <summary>
    /// Only info and time reach the pop-up; the middle argument only selects this overload.
    /// </summary>
    public static void ShowPopInfo(string info, int noUse, int time)
    {
        uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().SetPopInfo(info, noUse, time);
    }

    /// <summary>
    /// GameObject.Find("PopUI") searches the whole scene for an active object. Each call adds a new
    /// pop-up, at (0, 100, 0), with no limit or de-duplication.
    /// </summary>
    public void SetPopInfo(string info)
    {
        GameObject go = UIRootManager.InstantiateUI(popInfoPrefab, GameObject.Find("PopUI"), transform.localPosition);
        go.SetActive(true);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 100f, 0);
        go.GetComponent<Panel_ui_popInfo>().SetInfo(info);
    }

    public void SetPopInfo(string info, int lineNum)
    {
        GameObject go = UIRootManager.InstantiateUI(popInfoPrefab, GameObject.Find("PopUI"), transform.localPosition);
        go.SetActive(true);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 100f, 0);
        go.GetComponent<Panel_ui_popInfo>().SetInfo(info, lineNum);
    }


    /// <summary>
    /// The timed pop-up uses its own prefab and sits lower, at y = 30.
    /// </summary>
    public void SetPopInfo(string info, int noUse, int time)
    {
        GameObject go = UIRootManager.InstantiateUI(popInfoPrefabInTime, GameObject.Find("PopUI"), transform.localPosition);
        go.SetActive(true);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 30f, 0);
        go.GetComponent<Panel_ui_popInfoInTime>().SetInfo(info, time);
    }


    public static void ShowPopInfoNum(string info, Vector3 pos)
    {
        uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().SetPopInfoNum(info, pos);
    }

    /// <summary>
    /// Shows a number pop-up at pos and drifts it 100 units up. For pos (50, 20, 0), the
    /// TweenPosition runs from (50, 20, 0) to (50, 120, 0).
    /// </summary>
    public void SetPopInfoNum(string info, Vector3 pos)
    {
        GameObject go = UIRootManager.InstantiateUI(popInfoNumPrefab, GameObject.Find("PopUI"), transform.localPosition);
        go.SetActive(true);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
        // The number prefab is read with the same Panel_ui_popInfo component as the plain pop-up.
        go.GetComponent<Panel_ui_popInfo>().SetInfo(info);
        go.GetComponent<TweenPosition>().from = new Vector3(pos.x, pos.y, pos.z);
        go.GetComponent<TweenPosition>().to = new Vector3(pos.x, pos.y + 100, pos.z);
    }

    /// <summary>
    /// Unlike the other static helpers, this one checks both uiRoot and the panel lookup. When
    /// either is missing, the message is dropped without an error.
    /// </summary>
    public static void ShowPopScrollNews(string info)
    {
        if (uiRoot != null)
        {
            if (uiRoot.transform.Find("GamePlay_Panel") != null)
                uiRoot.transform.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ShowPopScrollNewsInfo(info);
        }
    }

    public void ShowPopScrollNewsInfo(string info)
    {
        // Only one scroll banner can exist. A message that arrives while a banner is active is
        // dropped, not queued.
        if (GameObject.Find("Panel_ui_popScrollNews(Clone)") == null)
        {
            GameObject go = UIRootManager.InstantiateUI(scrollNewsPrefab, GameObject.Find("PopUI"), transform.localPosition);
            go.SetActive(true);
            go.transform.localScale = new Vector3(1, 1, 1);
            // y = 567 places the banner at the top of the pop-up layer, above the other pop-ups at
            // 30 and 100.
            go.transform.localPosition = new Vector3(0, 567f, 0);
            go.GetComponent<Panel_ui_popScrollNews>().SetInfo(info);
        }
    }

    /// <summary>
    /// The Click methods reopen a screen on a given sub-page. They skip the currentIndex check and
    /// DestroyOtherPanels, so they rebuild even when the tab is already open and leave other screens in
    /// place.
    /// </summary>
    public void ClickSkill(int index)
    {
        // Only a copy of this same screen is removed first; the tab that was open before stays
        // alive underneath.
        Transform temp = uiRoot.transform.Find("Panel_ui_5_skill(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[4], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // The battle-news flag is cleared, but the PVP flag, the news label and gameInfoPanel are
        // left as they were, unlike in the Show methods.
        nowui.GetComponent<Panel_ui_5_skill>().SetInfo(index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        // currentIndex is set last, so a later ShowSkill call sees 4 and does nothing. A later tab
        // switch removes both this screen and any screen left behind.
        currentIndex = 4;
    }

    public void ClickShop(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_8_shop(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[7], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // index goes straight to the shop's SetInfo, bypassing the previous-index rule in
        // ShowShop. For example, ClickShop(0) opens sub-page 0 even when coming from battle.
        nowui.GetComponent<Panel_ui_8_shop>().SetInfo(index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 7;
    }

    public void ClickTiejiangpu(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_1_tiejiangpu(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[1], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // Bypasses the previous-index rule in ShowTiejiangpuInfo; the caller picks the sub-page
        // directly.
        nowui.GetComponent<Panel_ui_1_tiejiangpu>().SetInfo(index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 1;
    }

    public void ClickAuction(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_7_auction(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[6], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // Bypasses the previous-index rule in ShowAuction; index goes unchanged to SetInfo.
        nowui.GetComponent<Panel_ui_7_auction>().SetInfo(index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 6;
    }

    public void ClickCangKu(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_3_package(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[2], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // Page group 0 with an entry index, on the same package slot that ClickZhuangbeiTable
        // rebuilds with group 1.
        nowui.GetComponent<Panel_ui_3_package>().SetInfo(0, index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 2;
    }

    public void ClickZhuangbeiTable(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_3_package(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[2], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // Page group 1 of the package screen. Both methods leave currentIndex at 2, so ShowPackage
        // does nothing afterwards.
        nowui.GetComponent<Panel_ui_3_package>().SetInfo(1, index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 2;
    }

    public void ClickLeaderboard(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_9_leaderboard(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[8], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // Opens the leaderboard on the given sub-page, while ShowLeaderboard always starts at 0.
        nowui.GetComponent<Panel_ui_9_leaderboard>().SetInfo(index);
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 8;
    }

    public void ClickRewardTable()
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_10_reward(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[9], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // The reward screen is rebuilt with no arguments, the same state ShowReward produces, but
        // without destroying other screens.
        nowui.GetComponent<Panel_ui_10_reward>().SetInfo();
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 9;
    }

    public void ClickMail(int index)
    {
        Transform temp = uiRoot.transform.Find("Panel_ui_15_mail(Clone)");
        if (temp != null) Destroy(temp.gameObject);

        GameObject nowui = UIRootManager.InstantiateUI(panel_ui[14], transform.parent.gameObject, transform.localPosition);
        nowui.SetActive(true);
        nowui.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        nowui.transform.localPosition = new Vector3(380, -50f, 0);
        // The mail screen is rebuilt with the no-argument SetInfo, the same call ShowMail makes,
        // and currentIndex becomes 14.
        nowui.GetComponent<Panel_ui_15_mail>().SetInfo();
        Panel_ui_2_Battle.isShowBattleNews = false;
        currentIndex = 14;
    }
}
