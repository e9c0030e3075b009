/*
 * Lets the player pick a diamond amount, send it with the draw request and see the equipment
 * returned. The amount in priceNum changes through the add and minus buttons or by typing into
 * priceInput. ClickBtn_chouzb checks it against the 1–1000 range and the diamond balance before
 * sending. RefreshChouJiangInfo fills the equipment panel when gameData_chouzb reports success,
 * and closing destroys the panel and returns to the battle panel.
 */
using UnityEngine;

public class Panel_ui_12_chouJiang : MonoBehaviour {

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btn_close;
    /// <summary>
    /// 抽奖按钮
    /// </summary>
    public UIButton btn_chouzb;

    public UIButton btn_add;

    public UIButton btnn_minus;

    public UILabel label_yuanBaoNum;

    /// <summary>
    /// 内容输入栏
    /// </summary>
    public UIInput priceInput;

    public UILabel label_priceNum;

    /// <summary>
    /// Starts at 0, so the draw is refused until the amount is raised or typed in.
    /// </summary>
    private int priceNum;

    public UITexture label_zhuangbei_icon;
    public UILabel label_zhuangbei_iconName;
    public UILabel label_zhuangbei_name;
    public UILabel label_zhuangbei_needLevel;
    public UILabel[] label_zhuangbei_skill;

    public GameObject obj_zhuangbei;

    public UILabel label_story;

    public GameObject obj_zbInfo;
    // Use this for initialization
    void Start () {
        //点击按钮触发的事件
        EventDelegate ed = new EventDelegate(this, "ClickBtn_chouzb");
        btn_chouzb.onClick.Add(ed);
        ed = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_add");
        btn_add.onClick.Add(ed);

        ed = new EventDelegate(this, "ClickBtn_minus");
        btnn_minus.onClick.Add(ed);


        obj_zbInfo.SetActive(true);

        label_yuanBaoNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
    }
    private void ClickBtn_chouzb()
    {
        if (priceNum <= 0)
        {
            GamePlay_Panel.ShowPopInfo("准备盘缠的元宝数量不能为0");
        }
        else if(priceNum > 1000)
        {
            GamePlay_Panel.ShowPopInfo("准备盘缠最高只能为1000元宝");
        }
        else if (priceNum > 0 && priceNum <= 1000)
        {
            // The balance check uses the cached role status, which this panel only reads.
            if (GameDataManager.gameData_getrolestatus.diamond < priceNum)
            {
                GamePlay_Panel.ShowPopInfo("拥有的元宝不足，无法游历");
            }
            else
            {
                GameWWWManager.Order_chouzb(GameDataManager.GetUserId(), priceNum);
            }
        }
    }

    private void ClickBtn_add()
    {
        GameSoundManager.playClick();
        // Add stops at the diamond balance: with 5 diamonds the amount can reach 5 but not 6. It
        // does not apply the 1000 cap.
        if (priceNum < GameDataManager.gameData_getrolestatus.diamond)
        {
            priceNum++;
            label_priceNum.text = priceNum.ToString();
        }
    }

    private void ClickBtn_minus()
    {
        GameSoundManager.playClick();
        // Minus stops at 1, so it never brings the amount back down to 0.
        if (priceNum > 1)
        {
            priceNum--;
            label_priceNum.text = priceNum.ToString();
        }
    }

    private void ClickBtn_close()
    {
        // Destroy takes effect at the end of the frame, so the two lines after it still run.
        Destroy(gameObject);
        GamePlay_Panel.currentIndex = -1;
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }
    public void RefreshChouJiangInfo()
    {
        // Only success value 1 updates the panel; any other value leaves it as it was.
        if (GameDataManager.gameData_chouzb.success == 1)
        {
            label_yuanBaoNum.text = GameDataManager.gameData_getrolestatus.diamond.ToString();
            GameData_chouzb_zb zb = GameDataManager.gameData_chouzb.jiangli_zb;

            label_zhuangbei_needLevel.text = zb.needlv.ToString();
            string zbColor = GameDataManager.GetZhuangbeiColor(GameDataManager.GetZhuangbeiRate(zb.skillStr));
            label_zhuangbei_name.text = zbColor + zb.name;
            label_story.text = zb.story;

            string zbtu = zb.tu;
            Texture tex = Resources.Load<Texture>("UI/Textures_icon/" + zbtu);
            label_zhuangbei_icon.mainTexture = tex;
            label_zhuangbei_iconName.text = zb.name;
            // If no icon texture exists under that name, the equipment name is shown in place of
            // the icon.
            if (tex == null)
            {
                label_zhuangbei_iconName.gameObject.SetActive(true);
                label_zhuangbei_icon.gameObject.SetActive(false);
            }
            else
            {
                label_zhuangbei_iconName.gameObject.SetActive(false);
                label_zhuangbei_icon.gameObject.SetActive(true);
            }


            // All labels are cleared first so skills left over from an earlier draw do not remain.
            for(int i = 0;i< label_zhuangbei_skill.Length;i++)
            {
                label_zhuangbei_skill[i].text = "";
            }
            int index = 0;
            // Non-empty skill lines are packed into the labels in order. Slots 0–1 are white, 2–6
            // yellow, 7–11 red and 12 orange, so non-empty slots 0, 3 and 8 fill labels 0, 1 and
            // 2. There must be at least as many labels as non-empty lines.
            for (int i = 0; i < zb.skillStr.Length; i++)
            {
                if (zb.skillStr[i] != "")
                {
                    string color = "";
                    if (i >= 0 && i < 2)
                    {
                        color = GameTextManager.white;
                    }
                    else if (i >= 2 && i < 7)
                    {
                        color = GameTextManager.yellow;
                    }
                    else if (i >= 7 && i < 12)
                    {
                        color = GameTextManager.red;
                    }
                    else if (i == 12)
                    {
                        color = GameTextManager.orange;
                    }

                    label_zhuangbei_skill[index].text = color + zb.skillStr[i];
                    index++;
                }
            }

            obj_zhuangbei.SetActive(true);
            obj_zbInfo.SetActive(false);
            GamePlay_Panel.ShowPopInfo("游历获得装备:"+zbColor+zb.name);
        }
    }
    /// <summary>
    /// 参数输入栏的值发生变化
    /// </summary>
    public void OnInputVauleChanged()
    {
        GameSoundManager.playClick();
        // Empty or non-numeric input gives 0, and a typed amount bypasses the add and minus
        // limits; the range and balance checks in ClickBtn_chouzb still apply.
        int.TryParse(priceInput.value, out priceNum);
        label_priceNum.text = priceNum.ToString();
    }
}
