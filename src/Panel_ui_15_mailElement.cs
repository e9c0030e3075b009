/*
 * Drives one row of the mail list. SetInfo binds the row to an index into
 * GameDataManager.gameData_getmails and picks a layout from that mail's leibie. The yes and no
 * buttons send Order_donemails for that mail's ID, with select set to 1 or 0. Start also caches
 * the parent transform and the Panel_ui_15_mail on the grandparent object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BestHTTP;
using UnityEngine;

public class Panel_ui_15_mailElement : MonoBehaviour {
    private int mIndex;
    private int mType;//邮件类别

    //ui
    public UILabel label_des_1;
    public UILabel label_des_2;
    public UIButton btn_yes;
    public UIButton btn_no;
    private Transform scrollView;

    private Panel_ui_15_mail panel_ui_15_mail_script;

    public static bool isElementBtnClicked;

    void Start () {
        EventDelegate ed1 = new EventDelegate (this, "ClickBtn_yes");//第一参数需要响应返回函数的脚本引用,第二个参数响应函数的名字
        btn_yes.onClick.Add (ed1);//添加响应

        EventDelegate ed2 = new EventDelegate(this, "ClickBtn_no");
        btn_no.onClick.Add(ed2);

        scrollView = transform.parent;
        panel_ui_15_mail_script = transform.parent.parent.gameObject.GetComponent<Panel_ui_15_mail>();
    }


    public void SetInfo (int index) {
        // Only the index is kept. Each click reads the list again, so the row acts on whatever
        // mail sits at that position at click time.
        mIndex = index;

        label_des_1.text = GameDataManager.gameData_getmails[mIndex].des;
        label_des_2.text = GameDataManager.gameData_getmails[mIndex].des;
        // Both labels carry the same text. leibie 0 shows label_des_2 with no buttons; any other
        // value shows label_des_1 together with the yes and no buttons.
        if (GameDataManager.gameData_getmails[mIndex].leibie == 0)
        {
            btn_yes.gameObject.SetActive(false);
            btn_no.gameObject.SetActive(false);

            label_des_1.gameObject.SetActive(false);
            label_des_2.gameObject.SetActive(true);
        }
        else
        {
            btn_yes.gameObject.SetActive(true);
            btn_no.gameObject.SetActive(true);

            label_des_1.gameObject.SetActive(true);
            label_des_2.gameObject.SetActive(false);
        }
    }

    private void ClickBtn_yes () {
        GameSoundManager.playBtn();
        // The index is written to the panel's static mailItemIndex before the request goes out.
        Panel_ui_15_mail.mailItemIndex = mIndex;
        int select = 1;
        int mailId = GameDataManager.gameData_getmails[mIndex].ID;
        GameWWWManager.Order_donemails(GameDataManager.GetUserId(),mailId,select);
    }

    private void ClickBtn_no () {
        GameSoundManager.playBtn();
        Panel_ui_15_mail.mailItemIndex = mIndex;
        int select = 0;
        int mailId = GameDataManager.gameData_getmails[mIndex].ID;
        GameWWWManager.Order_donemails(GameDataManager.GetUserId(), mailId, select);
    }
}
