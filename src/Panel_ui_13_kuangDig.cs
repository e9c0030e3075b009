/*
 * Shows six selectable entries from GameDataManager.gameData_getchengchis and, for the chosen one,
 * opens either a dig panel or a battle panel. Start binds each NGUI button to a handler by method
 * name and fills each name label from the list. Picking an entry stores its index in kuangIndex,
 * which the yes handlers and RefreshKuangInfoUI read later. Confirming a battle destroys this
 * panel and passes a negative type code to GamePlay_Panel. Confirming a dig sends a server order
 * and leaves the panel open, and DigFinished and RefreshKuangInfoUI can re-request the list and
 * redraw the chosen entry.
 */
using UnityEngine;

public class Panel_ui_13_kuangDig : MonoBehaviour
{
    public UIButton btn_close;

    /// <summary>
    /// Button i is bound to ClickBtn_kuang_(i+1), and handlers exist only for 1 through 6, so this
    /// array lines up with indices 0 to 5 of gameData_getchengchis.
    /// </summary>
    public UIButton[] btn_kuang;
    /// <summary>
    /// Start reads gameData_getchengchis[i] for each label, so the list must already hold at least
    /// this many entries when Start runs.
    /// </summary>
    public UILabel[] label_kuang_playerName;

    public GameObject panel_kuangBattle;
    public UIButton btn_kuangBattle_close;
    public UIButton btn_kuangBattle_no, btn_kuangBattle_yes;
    public UILabel label_kuangBattle_chanchu, label_kuangBattle_num, label_kuangBattle_name;
    public UITexture texture_kuangBattle_icon;


    public GameObject panel_kuangDig;
    public UIButton btn_kuangDig_close;
    public UIButton btn_kuangDig_no, btn_kuangDig_yes;
    public UILabel label_kuangDig_chanchu, label_kuangDig_num;
    public UITexture texture_kuangDig_icon;


    /// <summary>
    /// Index of the entry last opened by ShowKuangInfoUI; it stays 0 until a pick is made.
    /// </summary>
    private int kuangIndex;

    // Use this for initialization
    void Start()
    {
        EventDelegate ed;

        ed = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(ed);


        ed = new EventDelegate(this, "ClickBtn_kuangBattle_close");
        btn_kuangBattle_close.onClick.Add(ed);
        ed = new EventDelegate(this, "ClickBtn_kuangBattle_no");
        btn_kuangBattle_no.onClick.Add(ed);
        ed = new EventDelegate(this, "ClickBtn_kuangBattle_yes");
        btn_kuangBattle_yes.onClick.Add(ed);


        ed = new EventDelegate(this, "ClickBtn_kuangDig_close");
        btn_kuangDig_close.onClick.Add(ed);
        ed = new EventDelegate(this, "ClickBtn_kuangDig_no");
        btn_kuangDig_no.onClick.Add(ed);
        ed = new EventDelegate(this, "ClickBtn_kuangDig_yes");
        btn_kuangDig_yes.onClick.Add(ed);

        for (int i = 0; i < btn_kuang.Length; i++)
        {
            // EventDelegate resolves the handler by name, so for i = 2 this binds
            // ClickBtn_kuang_3, which opens entry 2.
            ed = new EventDelegate(this, "ClickBtn_kuang_" + (i + 1));
            btn_kuang[i].onClick.Add(ed);
        }


        for (int i = 0; i < label_kuang_playerName.Length; i++)
        {
            label_kuang_playerName[i].text = GameDataManager.gameData_getchengchis[i].name;
        }
    }

    void ClickBtn_close()
    {
        // Destroy takes effect at the end of the frame, so the two lines after it still run on
        // this component.
        Destroy(gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

    void ShowKuangInfoUI(int index)
    {

        // Textures are numbered from 1, so index 0 loads UI/Textures_bg/kuang_1.
        int textureNumber = index + 1;
        kuangIndex = index;
        // An entry whose name equals the current account gets the dig panel. Any other name gets
        // the battle panel, which also shows that name. Afterwards only one of the two panels is
        // active.
        if (GameDataManager.GetUserAccount() == GameDataManager.gameData_getchengchis[index].name)
        {
            label_kuangDig_chanchu.text = "该矿区可以产出" + GameDataManager.gameData_getchengchis[index].ziyuanname;
            label_kuangDig_num.text = GameDataManager.gameData_getchengchis[index].num.ToString();
            texture_kuangDig_icon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/kuang_" + textureNumber);

            panel_kuangDig.SetActive(true);
            panel_kuangBattle.SetActive(false);
        }

        else
        {
            label_kuangBattle_chanchu.text = "该矿区可以产出" + GameDataManager.gameData_getchengchis[index].ziyuanname;
            label_kuangBattle_num.text = GameDataManager.gameData_getchengchis[index].num.ToString();
            label_kuangBattle_name.text = GameDataManager.gameData_getchengchis[index].name + "";
            texture_kuangBattle_icon.mainTexture = Resources.Load<Texture>("UI/Textures_bg/kuang_" + textureNumber);

            panel_kuangDig.SetActive(false);
            panel_kuangBattle.SetActive(true);
        }
    }
    void ClickBtn_kuang_1()
    {
        ShowKuangInfoUI(0);
    }

    void ClickBtn_kuang_2()
    {
        ShowKuangInfoUI(1);
    }
    void ClickBtn_kuang_3()
    {
        ShowKuangInfoUI(2);
    }
    void ClickBtn_kuang_4()
    {
        ShowKuangInfoUI(3);
    }
    void ClickBtn_kuang_5()
    {
        ShowKuangInfoUI(4);
    }
    void ClickBtn_kuang_6()
    {
        ShowKuangInfoUI(5);
    }

    void ClickBtn_kuangBattle_close()
    {
        panel_kuangBattle.SetActive(false);
    }
    void ClickBtn_kuangBattle_no()
    {
        panel_kuangBattle.SetActive(false);
    }
    void ClickBtn_kuangBattle_yes()
    {
        // Indices 0 to 5 map to -3 through -8, that is -(kuangIndex + 3); any other index keeps
        // the default -3.
        int type = -3;
        if (kuangIndex == 0)
        {
            type = -3;
        }
        else if (kuangIndex == 1)
        {
            type = -4;
        }
        else if (kuangIndex == 2)
        {
            type = -5;
        }
        else if (kuangIndex == 3)
        {
            type = -6;
        }
        else if (kuangIndex == 4)
        {
            type = -7;
        }
        else if (kuangIndex == 5)
        {
            type = -8;
        }

        // The panel is destroyed before GamePlay_Panel opens the battle view with the type code.
        Destroy(gameObject);
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_13_kuangBattle(type);
    }

    void ClickBtn_kuangDig_close()
    {
        panel_kuangDig.SetActive(false);
    }
    void ClickBtn_kuangDig_no()
    {
        panel_kuangDig.SetActive(false);
    }
    void ClickBtn_kuangDig_yes()
    {
        // This only sends the order; the panel stays open, and its labels change only when
        // RefreshKuangInfoUI is called.
        GameWWWManager.Order_wakuang(GameDataManager.GetUserId());

    }

    public void DigFinished()
    {
        // Requests the list again after a dig so the produced amount can be redrawn.
        GameWWWManager.Order_getchengchis(GameDataManager.GetUserId());
    }

    public void RefreshKuangInfoUI()
    {
        // Redraws using the stored index. Because the owner check runs again, the panel shown may
        // switch between dig and battle if the entry's name has changed.
        ShowKuangInfoUI(kuangIndex);
    }

}
