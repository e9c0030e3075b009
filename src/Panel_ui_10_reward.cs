/*
 * Builds a scrollable list of missions from GameDataManager.gameData_getmissions and sends its
 * buttons back to GamePlay_Panel. SetInfo must be called after the panel is created; it makes one
 * Panel_ui_10_rewardElement per mission, and OnEnable re-reads those rows each time the panel is
 * shown again. When a row is clicked, it writes its index into the static tijiaoItemIndex and the
 * list's scroll state into static fields. RefreshScrollViewElements can then update just that row,
 * and a rebuilt panel can return to the same scroll spot. Closing or choosing a daoju button hands
 * control to GamePlay_Panel.
 */
using UnityEngine;

public class Panel_ui_10_reward : MonoBehaviour {

    // ==== start 元宝铁匠铺，积分铁匠铺 ==== \\

    private Panel_ui_10_rewardElement[] elementScripts;
    /// <summary>
    /// Number of rows built, taken from the mission count; it is also the length of newObjs and
    /// elementScripts.
    /// </summary>
    private int totalElmentAmount = 0;
    private GameObject[] newObjs = null;
    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;


    public UIButton btn_close;


    /// <summary>
    /// Static so that it outlives the click that sets it and is still there when
    /// RefreshScrollViewElements reads it; it defaults to 0 until a row is clicked.
    /// </summary>
    public static int tijiaoItemIndex;

    public GameObject scrollViewUI;

    /// <summary>
    /// Static scroll state, shared by every instance, so a panel that is destroyed and created
    /// again can restore the position saved by the last clicked row.
    /// </summary>
    private static Vector3 scrollView_pos;
    private static Vector2 scrollView_clipOffset;


    //抽奖道具
    public UIButton[] btn_group;
    //丰厚奖励
    public UILabel label_title;
    // ==== end 打造铺 ==== \\
    // Use this for initialization
    void Start () {

        EventDelegate onClickDelegate_;

        // EventDelegate binds by method name, so the string must match a method of this class
        // exactly.
        onClickDelegate_ = new EventDelegate (this, "ClickBtn_close");
        btn_close.onClick.Add (onClickDelegate_);

        for (int i = 0; i < btn_group.Length; i++)
        {
            // Button i binds to ClickBtn_daoju_(i+1): btn_group[0] binds to ClickBtn_daoju_1,
            // btn_group[2] to ClickBtn_daoju_3. Handlers exist only for 1 to 3.
            onClickDelegate_ = new EventDelegate(this, "ClickBtn_daoju_" + (i + 1));
            btn_group[i].onClick.Add(onClickDelegate_);

        }
    }

    void OnEnable ()
    {
        // elementScripts stays null until SetInfo has built the list, so an enable before that
        // does nothing.
        if(elementScripts != null)
        {
            for (int i = 0; i < elementScripts.Length; i++)
            {
                elementScripts[i].SetInfo(i);
            }
        }
    }

    void ClickBtn_close ()
    {
        // Clearing the flag means the next build of this panel keeps its default scroll position
        // instead of the saved one.
        Panel_ui_10_rewardElement.isElementBtnClicked = false;

        // Destroy takes effect at the end of the frame, so the lines after it still run on this
        // object.
        Destroy(this.gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();

    }


    public void RefreshRoleStatus ()
    {
    }

    public void SetInfo ()
    {
        SetScrollViewElements ();
    }

    /// <summary>
    /// ScrollView
    /// </summary>
    void SetScrollViewElements()
    {
        label_title.text = "任务";
        // With zero missions both arrays are empty and the loop below never runs.
        totalElmentAmount = GameDataManager.gameData_getmissions.Count;

        int totalHeightOfElement = 85;
        newObjs = new GameObject[totalElmentAmount];
        // UIRootManager creates the rows and returns them, and this replaces the array made above.
        // Row i, newObjs[i] and mission i all share the same index.
        newObjs = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, totalHeightOfElement);

        elementScripts = new Panel_ui_10_rewardElement[totalElmentAmount];

        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = newObjs[i].GetComponent<Panel_ui_10_rewardElement>();
            elementScripts[i].SetInfo(i);
        }

        // The saved position is restored only when a row was clicked since the panel was last
        // closed.
        if (Panel_ui_10_rewardElement.isElementBtnClicked)
        {
            SetScrollViewPos();
        }
    }
    /// <summary>
    /// ScrollView
    /// </summary>

    public void RefreshScrollViewElements ()
    {
            GameSoundManager.playReward1();
        // Only the row stored by the last click is refreshed, so tijiaoItemIndex must still be a
        // valid index into elementScripts.
        elementScripts[tijiaoItemIndex].RefreshInfo();
    }

    public void RefreshScrollViewPos (Vector3 pos, Vector2 clipOffset)
    {
        // Called by a row just before it sends its request, so these values match the moment of
        // the click.
        scrollView_pos = pos;
        scrollView_clipOffset = clipOffset;
    }

    public void SetScrollViewPos()
    {
        // Position and clipOffset are restored together so that the clip region matches the moved
        // panel.
        scrollViewUI.transform.localPosition = scrollView_pos;
        scrollViewUI.GetComponent<UIPanel>().clipOffset = scrollView_clipOffset;
    }

    void ClickBtn_daoju_1 ()
    {
        GameSoundManager.playTab();

        // Only this handler destroys the panel before opening the reward table; daoju_2 and
        // daoju_3 leave it in place.
        Destroy(this.gameObject);
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel> ().ClickRewardTable ();
    }

    void ClickBtn_daoju_2()
    {
        GameSoundManager.playTab();

        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickRewardTable();
    }

    void ClickBtn_daoju_3()
    {
        GameSoundManager.playTab();

        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickRewardTable();
    }
}
