/*
 * One mission row. It shows the mission's icon, or its name when no icon texture loads, along with
 * the title and description. Its done flag decides whether the submit button or the finished
 * marker is shown. Start finds the owning Panel_ui_10_reward two levels up, so each row must sit
 * under the scroll view, which sits under the panel. A click stores the scroll state and the row's
 * index in the panel's static fields and sets isElementBtnClicked before it sends the done
 * request.
 */
using UnityEngine;

public class Panel_ui_10_rewardElement : MonoBehaviour {

    // ==== start 元宝铁匠铺，积分铁匠铺，售卖药水 element ==== \\

    private int mIndex;
    private int mType;

    public UITexture texture_icon;

    public UILabel label_name;

    public UILabel label_title;

    public UILabel label_des;

    public UIButton btn_tijiao;
    public UIButton btn_name;

    public GameObject obj_finished;


    private Transform scrollView;
    private Panel_ui_10_reward panel_ui_10_reward_script;
    // ==== end 元宝铁匠铺，积分铁匠铺 ==== \\

    public static bool isElementBtnClicked = false;

    // Use this for initialization
    void Start () {
        EventDelegate onClickDelegate_;

        onClickDelegate_ = new EventDelegate (this, "ClickBtn_tijiao");
        // The submit button and the name button share one handler, so pressing the name acts the
        // same as submitting.
        btn_tijiao.onClick.Add (onClickDelegate_);

        onClickDelegate_ = new EventDelegate(this, "ClickBtn_tijiao");
        btn_name.onClick.Add(onClickDelegate_);

        // The parent is the scroll view whose localPosition and UIPanel clipOffset are saved when
        // this row is clicked.
        scrollView = transform.parent;
        // The grandparent must carry Panel_ui_10_reward; if it doesn't, this field stays null and
        // the click handler fails on its first line.
        panel_ui_10_reward_script = transform.parent.parent.gameObject.GetComponent<Panel_ui_10_reward>();
    }

    public void SetInfo (int index)
    {
        // mIndex is the position in gameData_getmissions and is used again by RefreshInfo and the
        // click handler, so it is valid only while that list is unchanged.
        mIndex = index;

        string icon = GameDataManager.gameData_getmissions[mIndex].tu;

        // Resources.Load returns null when no asset exists at the path, and the cast keeps that
        // null for the check below.
        Texture texture = Resources.Load("UI/Textures_icon/" + icon) as Texture;
        texture_icon.mainTexture = texture;

        label_name.text = GameDataManager.gameData_getmissions[mIndex].name;

        // Without a texture, the name label takes the icon's place. With one, only the icon is
        // shown.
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

        label_title.text = GameDataManager.gameData_getmissions[mIndex].title;

        label_des.text = GameDataManager.gameData_getmissions[mIndex].des;

        // Shows the submit button or the finished marker for the mission's current done state.
        RefreshInfo();
    }

    void ClickBtn_tijiao ()
    {
        // The scroll state is saved before the request is sent, so a later rebuild can return to
        // this spot.
        panel_ui_10_reward_script.RefreshScrollViewPos(scrollView.localPosition, scrollView.GetComponent<UIPanel>().clipOffset);
        isElementBtnClicked = true;

        GameSoundManager.playBtn();
        // The panel reads this static index later to refresh only this row.
        Panel_ui_10_reward.tijiaoItemIndex = mIndex;
        GameWWWManager.Order_donemissionRes (GameDataManager.GetUserId (), GameDataManager.gameData_getmissions [mIndex].ID);
    }

    public void RefreshInfo ()
    {
        // A done mission hides the button so it cannot be submitted again. The else-if covers
        // exactly the other case.
        if (GameDataManager.gameData_getmissions[mIndex].done)
        {
            btn_tijiao.gameObject.SetActive (false);
            obj_finished.SetActive (true);
             
        }
        else if (!GameDataManager.gameData_getmissions[mIndex].done)
        {
            btn_tijiao.gameObject.SetActive (true);
            obj_finished.SetActive (false);
        }

    }

}
