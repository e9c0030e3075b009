/*
 * Shows a building panel: six build buttons each open one shared detail popup whose title is
 * chosen by index 0 to 5. SetInfo stores the mode and writes the literal value 1000 into both
 * currency labels. OnEnable rebinds any row scripts held in elementScripts to the current mode.
 * Closing destroys the panel and asks GamePlay_Panel to switch to the battle view.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ui_7_land : MonoBehaviour {

    Panel_ui_7_landElement[] elementScripts;
    int totalElmentAmount;
    public UIButton btn_close;

    int mIndex;

    public UILabel label_title, label_gold, label_diamond;

    public static List<Item> itemList;



    public UIButton btn_close_packageElementDetail, btn_build_packageElementDetail;
    public GameObject packageElementDetailUI;

    public UIButton btn_build_1, btn_build_2, btn_build_3, btn_build_4, btn_build_5, btn_build_6;
    public UILabel  label_detail_title, label_detail_gold_need, label_detail_time;



    void Start() {
        EventDelegate eventDelegate;
        eventDelegate = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(eventDelegate);

        eventDelegate = new EventDelegate(this, "ClickBtn_close_packageElementDetail");
        btn_close_packageElementDetail.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_packageElementDetail");
        btn_build_packageElementDetail.onClick.Add(eventDelegate);

        eventDelegate = new EventDelegate(this, "ClickBtn_build_1");
        btn_build_1.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_2");
        btn_build_2.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_3");
        btn_build_3.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_4");
        btn_build_4.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_5");
        btn_build_5.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "ClickBtn_build_6");
        btn_build_6.onClick.Add(eventDelegate);
    }

    /// <summary>
    /// A null array is skipped; otherwise row i is rebound to index i with the current mode.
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

    /// <summary>
    /// Unlike the auction panel, this builds no rows and sends no request; it only stores the mode
    /// and fills both labels, which read 1000.
    /// </summary>
    public void SetInfo(int index) {
        mIndex = index;

        label_gold.text = "拥有金币: " + 1000;
        label_diamond.text = "拥有元宝: " + 1000;
    }

    void ClickBtn_close() {
        GameSoundManager.playTab();
        // Unity defers Destroy to the end of the frame, so the index reset and the view switch
        // below still run.
        Destroy(gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

    void ClickBtn_close_packageElementDetail() {
        GameSoundManager.playTab();
    }

    void ClickBtn_build_packageElementDetail() {
        GameSoundManager.playBtn();
    }

    /// <summary>
    /// Indexes 0 to 5 each pick one title; any other index keeps the previous title and still opens
    /// the popup.
    /// </summary>
    public void ShowPackageElementDetail(int index) {
        if(index == 0)
        {
            label_detail_title.text = "建造[神庙]";
        }
        else if (index == 1)
        {
            label_detail_title.text = "建造[金矿]";
        }
        else if (index == 2)
        {
            label_detail_title.text = "建造[炼丹房]";
        }
        else if (index == 3)
        {
            label_detail_title.text = "建造[练功房]";
        }
        else if (index == 4)
        {
            label_detail_title.text = "建造[锻造房]";
        }
        else if (index == 5)
        {
            label_detail_title.text = "建造[藏经阁]";
        }

        packageElementDetailUI.SetActive(true);
    }

    /// <summary>
    /// Only hides the popup; the title set by the last ShowPackageElementDetail call stays until
    /// the next one.
    /// </summary>
    public void HidePackageElementDetail() {
        packageElementDetailUI.SetActive(false);
    }

    /// <summary>
    /// Each build button n opens the popup with index n minus 1, so button 1 maps to index 0.
    /// </summary>
    void ClickBtn_build_1() {
        GameSoundManager.playBtn();

        ShowPackageElementDetail(0);
    }
    void ClickBtn_build_2() {
        GameSoundManager.playBtn();

        ShowPackageElementDetail(1);
    }
    void ClickBtn_build_3() {
        GameSoundManager.playBtn();

        ShowPackageElementDetail(2);
    }
    void ClickBtn_build_4() {
        GameSoundManager.playBtn();

        ShowPackageElementDetail(3);
    }
    void ClickBtn_build_5() {
        GameSoundManager.playBtn();

        ShowPackageElementDetail(4);
    }
    void ClickBtn_build_6() {
        GameSoundManager.playBtn();
        ShowPackageElementDetail(5);
    }

}
