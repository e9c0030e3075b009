/*
 * Drives the skill-equipment screen. SetInfo builds one list row per entry of
 * GameDataManager.gameData_getSkills, then fills four equip slots from the entries whose use flag
 * is set. Slot contents live in the static chosenID array, which holds row indices rather than
 * skill ids. Equip clicks from rows and remove clicks on slots edit chosenID, then send the whole
 * remaining set of ids through SendSkillOrder. chosenID is only allocated by RefreshSkillBtnInfo,
 * so slot logic depends on SetInfo having run at least once. The scroll position is kept in static
 * fields so a rebuilt list can reopen where a row's button was pressed.
 */
using UnityEngine;

public class Panel_ui_5_skill : MonoBehaviour
{

    /// <summary>
    /// One script per list row, where row i shows skill i. It stays null until
    /// SetScrollViewElements runs, which is why OnEnable checks it.
    /// </summary>
    Panel_ui_5_skillElement[] elementScripts;
    int totalElmentAmount;

    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;

    public UIButton btn_zhuDongSkill;
    public UIButton btn_beiDongSkill;

    public UIButton btn_close;

    public UILabel[] label_chosenSkill;
    public UIButton[] btn_removeSkill;

    /// <summary>
    /// Value given to SetInfo and forwarded unchanged to every row as its second argument.
    /// </summary>
    int mIndex;


    public UIButton btn_close_packageElementDetail;
    public GameObject scrollViewUI;


    /// <summary>
    /// Static so the values survive this panel being destroyed and recreated. They are written by
    /// RefreshScrollViewPos and applied by SetScrollViewPos.
    /// </summary>
    static Vector3 scrollView_pos;
    static Vector2 scrollView_clipOffset;

    /// <summary>
    /// Four slots holding indices into gameData_getSkills, not skill ids; SendSkillOrder maps them
    /// to ids. Being static, they are shared by every instance.
    /// </summary>
    static int[] chosenID;//-1:none

    public GameObject obj_chosenSkill_detail_warning;//注意：技能已满，移除一个技能后再来装备技能

    // Use this for initialization
    void Start()
    {
        EventDelegate onEventDelegate = new EventDelegate(this, "ClickBtn_zhuDongSkill");
        btn_zhuDongSkill.onClick.Add(onEventDelegate);

        onEventDelegate = new EventDelegate(this, "ClickBtn_beiDongSkill");
        btn_beiDongSkill.onClick.Add(onEventDelegate);

        // Looked up by child path Info_1_Sprite/Close_Button, replacing whatever the field held
        // before.
        btn_close = transform.Find("Info_1_Sprite").Find("Close_Button").GetComponent<UIButton>();
        onEventDelegate = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(onEventDelegate);

        // Each slot's remove button gets its own handler, so btn_removeSkill must have at least
        // four entries.
        onEventDelegate = new EventDelegate(this, "ClickBtn_removeSkill_1");
        btn_removeSkill[0].onClick.Add(onEventDelegate);
        onEventDelegate = new EventDelegate(this, "ClickBtn_removeSkill_2");
        btn_removeSkill[1].onClick.Add(onEventDelegate);
        onEventDelegate = new EventDelegate(this, "ClickBtn_removeSkill_3");
        btn_removeSkill[2].onClick.Add(onEventDelegate);
        onEventDelegate = new EventDelegate(this, "ClickBtn_removeSkill_4");
        btn_removeSkill[3].onClick.Add(onEventDelegate);


        onEventDelegate = new EventDelegate(this, "ClickBtn_close_packageElementDetail");
        btn_close_packageElementDetail.onClick.Add(onEventDelegate);
    }
    void OnEnable()
    {
        // OnEnable can run before SetInfo has built the list. On a later re-enable, each row is
        // rewritten from current game data.
        if (elementScripts != null)
        {
            for (int i = 0; i < elementScripts.Length; i++)
            {
                elementScripts[i].SetInfo(i, mIndex);
            }
        }
    }
    public void SetInfo(int index)
    {
        mIndex = index;
        SetScrollViewElements();

        RefreshSkillBtnInfo();
    }



    void RefreshSkillBtnInfo()
    {
        // A fresh array each time, so any local slot edits are dropped and the slots mirror the
        // use flags in game data.
        chosenID = new int[4];
        for (int i = 0; i < chosenID.Length; i++)
        {
            chosenID[i] = -1;
        }


        // Takes the first four rows in list order whose use is true and ignores any further ones.
        // Example: use set on rows 1 and 3 gives chosenID = {1, 3, -1, -1}.
        int count = 0;
        for (int i = 0; i < GameDataManager.gameData_getSkills.Count; i++)
        {
            if (count < 4)
            {
                if (GameDataManager.gameData_getSkills[i].use)
                {
                    chosenID[count] = i;
                    count++;
                }
            }
        }


        //第一次未进去技能 值仍然为-1
        for (int i = 0; i < chosenID.Length; i++)
        {
            // A filled slot shows the skill name and its remove button; an empty slot shows 无 and
            // hides the button.
            if (chosenID[i] >= 0)
            {
                label_chosenSkill[i].text = GameDataManager.gameData_getSkills[chosenID[i]].name;
                btn_removeSkill[i].gameObject.SetActive(true);
            }
            else
            {
                label_chosenSkill[i].text = "无";
                btn_removeSkill[i].gameObject.SetActive(false);
            }
        }
    }

    void SetScrollViewElements()
    {
        totalElmentAmount = GameDataManager.gameData_getSkills.Count;
        int elementOffsetY = 90;
        GameObject[] ElementPool = new GameObject[totalElmentAmount];
        // Rows are spaced 90 units apart, and row i of the returned array is given skill i below.
        ElementPool = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, elementOffsetY);

        elementScripts = new Panel_ui_5_skillElement[totalElmentAmount];

        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = ElementPool[i].GetComponent<Panel_ui_5_skillElement>();
            elementScripts[i].SetInfo(i, mIndex);
        }
        // The flag is set by a row's equip button and cleared by ChangeSkill and ClickBtn_close.
        // The saved scroll position is therefore restored only when the list is rebuilt after an
        // equip click.
        if (Panel_ui_5_skillElement.isElementBtnClicked)
        {
            SetScrollViewPos();
        }


    }


    void ClickBtn_zhuDongSkill()
    {
        GameSoundManager.playBtn();
        ChangeSkill(0);



    }

    void ClickBtn_beiDongSkill()
    {
        GameSoundManager.playBtn();
        ChangeSkill(1);
    }
    /// <summary>
    /// Clears the flag so the next panel opens at its default scroll position, destroys this panel,
    /// then asks GamePlay_Panel to open the view for index.
    /// </summary>
    void ChangeSkill(int index)
    {
        Panel_ui_5_skillElement.isElementBtnClicked = false;
        Destroy(this.gameObject);
        //根据按钮改变UI界面
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickSkill(index);//0 主动技能   1  被动技能
    }

    /// <summary>
    /// Also clears the flag, sets GamePlay_Panel.currentIndex to -1 and returns to the battle
    /// screen.
    /// </summary>
    void ClickBtn_close()
    {
        Panel_ui_5_skillElement.isElementBtnClicked = false;
        GameSoundManager.playBtn();
        Destroy(this.gameObject);
        GamePlay_Panel.currentIndex = -1;

        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }

    void ClickBtn_close_packageElementDetail()
    {
        GameSoundManager.playBtn();
        HidePackageElementDetail();
    }


    /// <summary>
    /// Hides the scroll list and shows the full-slots warning only when all four slots are
    /// occupied. HidePackageElementDetail brings the list back.
    /// </summary>
    public void ShowPackageElementDetail(int index)
    {
        {
            if (IsSkillCellFull())
            {
                obj_chosenSkill_detail_warning.SetActive(true);
            }
            else
            {
                obj_chosenSkill_detail_warning.SetActive(false);
            }
        }


        scrollViewUI.SetActive(false);
    }

    public void HidePackageElementDetail()
    {
        scrollViewUI.SetActive(true);
    }


    /// <summary>
    /// True only when none of the four slots is negative.
    /// </summary>
    bool IsSkillCellFull()
    {
        bool isFull=false;

        if (chosenID[0] < 0)
        {
            isFull = false;
        }
        else if (chosenID[1] < 0)
        {
            isFull = false;
        }
        else if (chosenID[2] < 0)
        {
            isFull = false;
        }
        else if (chosenID[3] < 0)
        {
            isFull = false;
        }
        else
        {
            isFull = true;
        }

        
        return isFull;
    }


    #region  技能装备操作
    /// <summary>
    /// Only clears local state and sends the remaining ids. The labels change only when
    /// RefreshSkillUI reloads the slots from the use flags.
    /// </summary>
    void ClickBtn_removeSkill_1()
    {
        GameSoundManager.playBtn();
        chosenID[0] = -1;
        SendSkillOrder();
    }
    void ClickBtn_removeSkill_2()
    {
        GameSoundManager.playBtn();
        chosenID[1] = -1;
        SendSkillOrder();
    }
    void ClickBtn_removeSkill_3()
    {
        GameSoundManager.playBtn();
        chosenID[2] = -1;
        SendSkillOrder();
    }
    void ClickBtn_removeSkill_4()
    {
        GameSoundManager.playBtn();
        chosenID[3] = -1;
        SendSkillOrder();
    }

    /// <summary>
    /// Counts the filled slots, then copies their skill ids in slot order, dropping empty slots.
    /// Example: chosenID = {2, -1, 0, -1} gives tempID = {skills[2].id, skills[0].id}.
    /// </summary>
    void SendSkillOrder()
    {
        int count = 0;
        for (int i = 0; i < chosenID.Length; i++)
        {
            if (chosenID[i] >= 0)
            {
                count++;
            }
        }


        int[] tempID = new int[count];
        int countTemp = 0;


        for (int i = 0; i < chosenID.Length; i++)
        {
            if (chosenID[i] >= 0)
            {
                if (chosenID[i] < GameDataManager.gameData_getSkills.Count)//不超出
                {
                    tempID[countTemp] = GameDataManager.gameData_getSkills[chosenID[i]].id;
                    countTemp++;
                }
            }

        }

        // Sends the complete equipped set, not a single change.
        GameWWWManager.Order_useskill(GameDataManager.GetUserId(), tempID);


    }


    #endregion


    #region btn_chosenSkill
    /// <summary>
    /// skillIndex is the row's index into gameData_getSkills. It goes into the slot that already holds
    /// it, or else into the first empty slot, so equipping twice does not duplicate.
    /// </summary>
    public void ClickBtn_chosenSkill(int skillIndex)
    {
        GameSoundManager.playBtn();
        // The full check comes first, so re-equipping an already equipped skill while all slots
        // are taken also shows the popup.
        if (IsSkillCellFull())
        {
            GamePlay_Panel.ShowPopInfo("技能装配栏已满，请先移除技能");
            return;
        }

        else
        {
            for (int i = 0; i < chosenID.Length; i++)
            {
                // Example: chosenID = {-1, 4, -1, -1} with skillIndex 4 skips slot 0 because 4 is
                // already present, then rewrites slot 1 with the same value. With skillIndex 7,
                // the 7 goes into slot 0.
                if ((chosenID[i] < 0 && System.Array.IndexOf(chosenID, skillIndex) < 0) || skillIndex == chosenID[i])//空栏位或者是已装备栏
                {
                    chosenID[i] = skillIndex;
                    break;
                }
            }
            SendSkillOrder();
        }
    }

    #endregion

    #region order
    /// <summary>
    /// Asks the server for this user's skill list again.
    /// </summary>
    public void RefreshSkillOrder()
    {
        GameWWWManager.Order_getskills(GameDataManager.GetUserId());
    }

    public void RefreshSkillUI()
    {
        RefreshSkillBtnInfo();
    }

    public void ShowSkillErrInfo(string errStr)
    {
        GamePlay_Panel.ShowPopInfo(errStr);
    }

    public void RefreshRoleStatus()
    {

    }
    #endregion


    /// <summary>
    /// Called by a row just before it equips a skill, with the scroll view's local position and
    /// clip offset.
    /// </summary>
    public void RefreshScrollViewPos(Vector3 pos, Vector2 clipOffset)
    {
        scrollView_pos = pos;
        scrollView_clipOffset = clipOffset;
    }

    /// <summary>
    /// Setting the panel position and its clipOffset together keeps the same rows visible inside
    /// the clip area.
    /// </summary>
    public void SetScrollViewPos()
    {
        scrollViewUI.transform.localPosition = scrollView_pos;
        scrollViewUI.GetComponent<UIPanel>().clipOffset = scrollView_clipOffset;
    }



}
