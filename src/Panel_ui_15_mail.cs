/*
 * Runs the mail panel. After a caller invokes SetInfo, it builds one row per entry of
 * GameDataManager.gameData_getmails through UIRootManager and keeps each row's
 * Panel_ui_15_mailElement, so OnEnable can rebind the rows to the same indices. Start wires the
 * NGUI buttons by method name. That includes a team sub-dialog that hides the scroll view while a
 * name is entered, then sends Order_zudui; the quit-team button sends Order_quitteam directly.
 * Scroll position and clip offset are held in static fields, so they outlive this panel being
 * destroyed on close. They are reapplied on the next build when
 * Panel_ui_15_mailElement.isElementBtnClicked is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BestHTTP;
using UnityEngine;

public class Panel_ui_15_mail : MonoBehaviour {

    /// <summary>
    /// Row scripts in list order; null until SetScrollViewElements first runs, which OnEnable
    /// checks for.
    /// </summary>
    private Panel_ui_15_mailElement[] elementScripts;
    private int totalElmentAmount;
    private GameObject[] newObjs;

    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;

    public UIButton btn_close;

    //mail
    public static int mailItemIndex;
    public GameObject scrollViewUI;
    /// <summary>
    /// Static so the saved scroll state survives the panel being destroyed; written by
    /// RefreshScrollViewPos and read by SetScrollViewPos.
    /// </summary>
    private static Vector3 scrollView_pos;
    private static Vector2 scrollView_clipOffset;

    //createTeam
    public GameObject obj_createTeam;
    public UIButton btn_createTeam;
    public UIButton btn_quitTeam;
    public UIButton btn_createTeam_close;
    public UIButton btn_createTeam_yes;
    public UIButton btn_createTeam_no;
    public UIInput nameInput;
    private string nameInputStr;
    public UILabel label_nameInput;
    void Start () {

        // Each string must match a handler's name exactly, so renaming any ClickBtn_ method
        // requires changing its string here as well.
        EventDelegate ed1 = new EventDelegate (this, "ClickBtn_close");//第一参数需要响应返回函数的脚本引用,第二个参数响应函数的名字
        btn_close.onClick.Add (ed1);//添加响应

        EventDelegate ed2 = new EventDelegate(this, "ClickBtn_createTeam");  
        btn_createTeam.onClick.Add(ed2);

        EventDelegate ed3 = new EventDelegate(this, "ClickBtn_quitTeam");
        btn_quitTeam.onClick.Add(ed3);

        EventDelegate ed4 = new EventDelegate(this, "ClickBtn_createTeam_close");
        btn_createTeam_close.onClick.Add(ed4);

        EventDelegate ed5 = new EventDelegate(this, "ClickBtn_createTeam_yes");
        btn_createTeam_yes.onClick.Add(ed5);

        EventDelegate ed6 = new EventDelegate(this, "ClickBtn_createTeam_no");
        btn_createTeam_no.onClick.Add(ed6);

        // Starts empty, so the yes handler refuses to send until OnInputVauleChanged_name has
        // stored some text.
        nameInputStr = "";
        label_nameInput.text = nameInputStr;

    }

    void OnEnable(){
        // OnEnable also fires on first activation, before SetInfo has built any rows, so there is
        // nothing to rebind then.
        if (elementScripts == null){
            return;
        }
        for (int i=0;i<elementScripts.Length;i++){
            elementScripts[i].SetInfo(i);
        }
    }


    private void ClickBtn_close () {
        // Clears the shared flag so the next mail panel opened does not reapply the old scroll
        // position, then destroys this panel and returns the game panel to battle view with
        // currentIndex reset to -1.
        Panel_ui_15_mailElement.isElementBtnClicked = false;
        Destroy (gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

    private void ClickBtn_createTeam()
    {
        obj_createTeam.gameObject.SetActive(true);
        scrollViewUI.gameObject.SetActive(false);
    }

    private void ClickBtn_createTeam_close()
    {
        nameInputStr = "";
        label_nameInput.text = nameInputStr;
        obj_createTeam.gameObject.SetActive(false);
        scrollViewUI.gameObject.SetActive(true);
    }

    private void ClickBtn_createTeam_yes()
    {
        // A null or empty name shows a pop-up saying the invited player's name cannot be blank,
        // and leaves the dialog open.
        if (nameInputStr == null || nameInputStr == "")
        {
            GamePlay_Panel.ShowPopInfo("邀请玩家的名字不能为空白");
            return;
        }

        GameWWWManager.Order_zudui(GameDataManager.GetUserId(),nameInputStr);
        obj_createTeam.gameObject.SetActive(false);
        scrollViewUI.gameObject.SetActive(true);
    }

    private void ClickBtn_createTeam_no()
    {
        nameInputStr = "";
        label_nameInput.text = nameInputStr;
        obj_createTeam.gameObject.SetActive(false);
        scrollViewUI.gameObject.SetActive(true);
    }

    private void ClickBtn_quitTeam()
    {
        GameWWWManager.Order_quitteam(GameDataManager.GetUserId());
    }

    public void RefreshRoleStatus () {
        
    }


    public void SetInfo () {
        SetScrollViewElements ();

    }

    private void SetScrollViewElements () {
        // The row count is the mail list count at call time. Rows are created with an 85-unit
        // template height, and row i is bound to index i, so it shows mail i.
        totalElmentAmount = GameDataManager.gameData_getmails.Count;
        int templateHeight = 85;
        newObjs = new GameObject[totalElmentAmount];
        newObjs = UIRootManager.GetInstance ().SetScrollViewElements (scroll_prefab, scroll_prefab_parent, gameObject, totalElmentAmount, templateHeight);
        elementScripts = new Panel_ui_15_mailElement[totalElmentAmount];
        for (int i = 0; i < totalElmentAmount; i++) {

            elementScripts[i] = newObjs[i].GetComponent<Panel_ui_15_mailElement>();
            elementScripts[i].SetInfo(i);

        }

        if (Panel_ui_15_mailElement.isElementBtnClicked)
        {
            SetScrollViewPos();
        }
    }

    public void RefreshScrollViewElements()
    {
        GameSoundManager.playReward1();
    }

    /// <summary>
    /// Only stores the values; they take effect at the next SetScrollViewPos call.
    /// </summary>
    public void RefreshScrollViewPos(Vector3 pos,Vector2 clipOffset)
    {
        scrollView_pos = pos;
        scrollView_clipOffset = clipOffset;
    }

    public void SetScrollViewPos()
    {
        scrollViewUI.transform.localPosition = scrollView_pos;
        scrollViewUI.GetComponent<UIPanel>().clipOffset = scrollView_clipOffset;
    }

    /// <summary>
    /// Copies the NGUI input into nameInputStr, the value that ClickBtn_createTeam_yes checks and
    /// sends.
    /// </summary>
    public void OnInputVauleChanged_name()
    {
        GameSoundManager.playClick();
        nameInputStr = nameInput.value;
        label_nameInput.text = nameInputStr;
    }
}
