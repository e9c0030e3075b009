/*
 * Runs the sect panel. SetInfo fills the player's own sect labels from
 * GameDataManager.gameData_zongmen_me and builds one Panel_ui_16_zongmenElement row per entry of
 * gameData_zongmen_total. Start wires every button by handler name. The create and quit sub-panels
 * hide the list parent while open, while the buff sub-panel opens without hiding it. The create,
 * quit and buff confirm handlers check local state and then pass the request to GameWWWManager.
 * The input callbacks keep the entered sect name and fee in private fields, which the create
 * confirm reads.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BestHTTP;
using UnityEngine;

public class Panel_ui_16_zongmen : MonoBehaviour {

    /// <summary>
    /// Null until SetScrollViewElements runs; OnEnable relies on that to skip rebinding.
    /// </summary>
    private Panel_ui_16_zongmenElement[] elementScripts;
    private int totalElmentAmount;

    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;

    public UIButton btn_close;
    public UIButton btn_createGroup;
    public UIButton btn_quitGroup;
    public UIButton btn_refreshBuff;

    public UIButton btn_refreshBuff_no;
    public UIButton btn_refreshBuff_yes;

    public UILabel label_mygroup_groupName;
    public UILabel label_mygroup_groupCreator;
    public UILabel label_mygroup_groupBuff;
    public UILabel label_refreshBuff_currentBuff;

    public GameObject obj_panel_refreshBuff;


    public GameObject obj_panel_createGroup;
    public GameObject obj_panel_quitGroup;

    public UIButton btn_createGroup_close;
    public UIButton btn_createGroup_yes;
    public UIButton btn_createGroup_no;

    public UILabel label_createGroup_currentYuanbao;

    public UILabel label_createGroup_name;
    public UIInput input_createGroup_name;

    private string string_createGroup_name;

    public UILabel label_createGroup_price;
    public UIInput input_createGroup_price;

    /// <summary>
    /// Parsed entry fee; it is 0 when the input is not a valid integer.
    /// </summary>
    private int int_createGroup_price;

    public UILabel label_createGroup_Totalprice;
    /// <summary>
    /// Ten times the fee. It is only shown in a label; Order_createzongmen receives the fee itself.
    /// </summary>
    private int int_createGroup_totalPrice;

    public UIButton btn_quitGroup_close;
    public UIButton btn_quitGroup_yes;
    public UIButton btn_quitGroup_no;
    /// <summary>
    /// Handlers are bound by name string, so each string must match one of the private methods
    /// below exactly.
    /// </summary>
    void Start () {

        EventDelegate ed1 = new EventDelegate (this, "ClickBtn_close");//第一参数需要响应返回函数的脚本引用,第二个参数响应函数的名字
        btn_close.onClick.Add (ed1);//添加响应

        EventDelegate ed2 = new EventDelegate (this, "ClickBtn_createGroup");//第一参数需要响应返回函数的脚本引用,第二个参数响应函数的名字
        btn_createGroup.onClick.Add (ed2);//添加响应

        EventDelegate ed3 = new EventDelegate(this, "ClickBtn_quitGroup");
        btn_quitGroup.onClick.Add(ed3);

        EventDelegate ed4 = new EventDelegate(this, "ClickBtn_refreshBuff");
        btn_refreshBuff.onClick.Add(ed4);

        EventDelegate ed5 = new EventDelegate(this, "ClickBtn_refreshBuff_no");
        btn_refreshBuff_no.onClick.Add(ed5);

        EventDelegate ed6 = new EventDelegate(this, "ClickBtn_refreshBuff_yes");
        btn_refreshBuff_yes.onClick.Add(ed6);

        ////////////////创建门派
        EventDelegate ed7 = new EventDelegate(this, "ClickBtn_createGroup_close");
        btn_createGroup_close.onClick.Add(ed7);

        EventDelegate ed8 = new EventDelegate(this, "ClickBtn_createGroup_yes");
        btn_createGroup_yes.onClick.Add(ed8);

        EventDelegate ed9 = new EventDelegate(this, "ClickBtn_createGroup_no");
        btn_createGroup_no.onClick.Add(ed9);


        //////////////退出宗门
        EventDelegate ed10 = new EventDelegate(this, "ClickBtn_quitGroup_close");
        btn_quitGroup_close.onClick.Add(ed10);

        EventDelegate ed11 = new EventDelegate(this, "ClickBtn_quitGroup_yes");
        btn_quitGroup_yes.onClick.Add(ed11);

        EventDelegate ed12 = new EventDelegate(this, "ClickBtn_quitGroup_no");
        btn_quitGroup_no.onClick.Add(ed12);

        // An empty name and a zero fee make ClickBtn_createGroup_yes refuse until the inputs have
        // been edited.
        string_createGroup_name = "";
        int_createGroup_price = 0;
    }

    void OnEnable () {
        if (elementScripts == null) {
            return;
        }
        for (int i = 0; i < elementScripts.Length; i++) {
            elementScripts[i].SetInfo (i);
        }
    }

    public void SetInfo () {
        // Each label falls back to 无 (none) when its field is an empty string. The buff text goes
        // to both the summary and the refresh-buff sub-panel.
        if (GameDataManager.gameData_zongmen_me.name != "")
        {
            label_mygroup_groupName.text = GameDataManager.gameData_zongmen_me.name;
        }
        else
        {
            label_mygroup_groupName.text = "无";
        }

        if (GameDataManager.gameData_zongmen_me.creator != "")
        {
            label_mygroup_groupCreator.text = GameDataManager.gameData_zongmen_me.creator;
        }
        else
        {
            label_mygroup_groupCreator.text = "无";
        }

        if (GameDataManager.gameData_zongmen_me.buff != "")
        {
            label_mygroup_groupBuff.text = GameDataManager.gameData_zongmen_me.buff;
        }
        else
        {
            label_mygroup_groupBuff.text = "无";
        }

        if (GameDataManager.gameData_zongmen_me.buff != "")
        {
            label_refreshBuff_currentBuff.text = GameDataManager.gameData_zongmen_me.buff;
        }
        else
        {
            label_refreshBuff_currentBuff.text = "无";
        }

        SetScrollViewElements();

    }

    private void SetScrollViewElements()
    {
        totalElmentAmount = GameDataManager.gameData_zongmen_total.Count;
        // Rows are laid out with a 100-unit template height by UIRootManager, and row i is bound
        // to index i of gameData_zongmen_total.
        int templateHeight = 100;
        GameObject[] newObjs = new GameObject[totalElmentAmount];
        newObjs = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, gameObject, totalElmentAmount, templateHeight);
        elementScripts = new Panel_ui_16_zongmenElement[totalElmentAmount];
        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = newObjs[i].GetComponent<Panel_ui_16_zongmenElement>();
            elementScripts[i].SetInfo(i);
        }
    }


    public void RefreshRoleStatus () {
        
    }




    private void ClickBtn_close () {
        GameSoundManager.playClick();
        // Destroys the panel and returns the game panel to its battle tab with currentIndex reset
        // to -1.
        Destroy (gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

    private void ClickBtn_createGroup()
    {
        GameSoundManager.playClick();

        obj_panel_createGroup.gameObject.SetActive(true);
        scroll_prefab_parent.gameObject.SetActive(false);
        // Shows the diamond balance from the role status next to the create form.
        label_createGroup_currentYuanbao.text = GameDataManager.gameData_getrolestatus.diamond + "元宝";
    }

    private void ClickBtn_quitGroup()
    {
        GameSoundManager.playClick();

        // Membership is judged by a non-empty sect name. With no name, a pop-up appears and the
        // quit panel stays hidden.
        if (GameDataManager.gameData_zongmen_me.name == null || GameDataManager.gameData_zongmen_me.name == "")
        {
            GamePlay_Panel.ShowPopInfo("尚未加入宗门");
            return;
        }

        obj_panel_quitGroup.gameObject.SetActive(true);
        scroll_prefab_parent.gameObject.SetActive(false);
    }

    private void ClickBtn_refreshBuff()
    {
        GameSoundManager.playClick();

        obj_panel_refreshBuff.gameObject.SetActive(true);
    }

    private void ClickBtn_refreshBuff_no()
    {
        GameSoundManager.playClick();

        obj_panel_refreshBuff.gameObject.SetActive(false);
    }

    private void ClickBtn_refreshBuff_yes()
    {
        GameSoundManager.playClick();

        // Only an account equal to the sect's creator may buy the buff; anyone else gets a pop-up
        // instead.
        if (GameDataManager.GetUserAccount() == GameDataManager.gameData_zongmen_me.creator)
        {
            int zid = 0;
            // The sect ID is found by matching both creator and name in the full list. If several
            // entries match, the last one wins; if none matches, zid stays 0. The cost sent is
            // fixed at 100.
            for (int i = 0; i < GameDataManager.gameData_zongmen_total.Count; i++)
            {
                if (GameDataManager.gameData_zongmen_total[i].creator == GameDataManager.GetUserAccount())
                {
                    if (GameDataManager.gameData_zongmen_total[i].name == GameDataManager.gameData_zongmen_me.name)
                    {
                        zid = GameDataManager.gameData_zongmen_total[i].zID;
                    }
                }
            }
            int price = 100;
            GameWWWManager.Order_buffzongmen(GameDataManager.GetUserId(), zid, price);
        }
        else
        {
            GamePlay_Panel.ShowPopInfo("只有宗门创始人才可以研究宗门增益");
        }

        
    }


    private void ClickBtn_createGroup_close()
    {
        GameSoundManager.playClick();

        obj_panel_createGroup.gameObject.SetActive(false);
        scroll_prefab_parent.gameObject.SetActive(true);
    }

    private void ClickBtn_createGroup_yes()
    {
        GameSoundManager.playClick();


        // Rejects an empty name and a fee of 0 or less; for example, typing abc parses to 0 and is
        // refused. After a send, the form stays as it is.
        if(string_createGroup_name == "")
        {
            GamePlay_Panel.ShowPopInfo("宗门名称不能为空");
            return;
        }
        if(int_createGroup_price <= 0)
        {
            GamePlay_Panel.ShowPopInfo("入门费不能为0元宝");
            return;
        }

        GameWWWManager.Order_createzongmen(GameDataManager.GetUserId(), string_createGroup_name, int_createGroup_price);
    }

    private void ClickBtn_createGroup_no()
    {
        GameSoundManager.playClick();

        obj_panel_createGroup.gameObject.SetActive(false);
        scroll_prefab_parent.gameObject.SetActive(true);
    }


    public void OnInputVauleChanged_name()
    {
        GameSoundManager.playClick();
        string_createGroup_name = input_createGroup_name.value;
        label_createGroup_name.text = string_createGroup_name;
    }

    public void OnInputVauleChanged_price()
    {
        GameSoundManager.playClick();
        // TryParse writes 0 on failure, so non-numeric input shows 0. A fee of 25 gives a shown
        // total of 250.
        int.TryParse(input_createGroup_price.value, out int_createGroup_price);
        label_createGroup_price.text = int_createGroup_price.ToString();

        int_createGroup_totalPrice = int_createGroup_price * 10;
        label_createGroup_Totalprice.text = int_createGroup_totalPrice + "元宝";
    }



    ///////////////退出宗门
    private void ClickBtn_quitGroup_close()
    {
        GameSoundManager.playClick();

        obj_panel_quitGroup.gameObject.SetActive(false);
        scroll_prefab_parent.gameObject.SetActive(true);
    }

    private void ClickBtn_quitGroup_yes()
    {
        GameSoundManager.playClick();
        // Sends the quit request without changing which panels are shown.
        GameWWWManager.Order_quitzongmen(GameDataManager.GetUserId());
    }

    private void ClickBtn_quitGroup_no()
    {
        GameSoundManager.playClick();

        obj_panel_quitGroup.gameObject.SetActive(false);
        scroll_prefab_parent.gameObject.SetActive(true);
    }
}
