/*
 * One row of the skill list. SetInfo fills the labels and icon from entry i of gameData_getSkills.
 * The equip button stores the list's scroll state on the parent panel, sets the static
 * isElementBtnClicked flag, and asks that panel to equip skill i. The row expects its parent to be
 * the scroll view and its grandparent to hold a Panel_ui_5_skill.
 */
using UnityEngine;

public class Panel_ui_5_skillElement : MonoBehaviour
{


    int mIndex;
    int mType;
    public UITexture texture_icon;

    public UILabel label_name;
    public UILabel label_level;
    public UILabel label_addAttack;
    public UILabel label_des;

    public UIButton btn_zhuangpei;

    Transform scrollView;

    Panel_ui_5_skill panel_ui_5_skill_script;


    /// <summary>
    /// Static, shared with Panel_ui_5_skill, which reads it and clears it when leaving.
    /// </summary>
    public static bool isElementBtnClicked;

    #region 初始化



    // Use this for initialization  进入 内部函数
    void Start()
    {
        //btn_zhuangpei
        EventDelegate onEventDelegate = new EventDelegate(this, "ClickBtn_zhuangpei");
        btn_zhuangpei.onClick.Add(onEventDelegate);

        scrollView = transform.parent;
        panel_ui_5_skill_script = transform.parent.parent.gameObject.GetComponent<Panel_ui_5_skill>();

    }

    //由外部函数进入  更改UI
    public void SetInfo(int i, int type)
    {
        mIndex = i;
        mType = type;

        label_name.text =GameDataManager.gameData_getSkills[i].name;
        label_level.text = GameDataManager.gameData_getSkills[i].lv + "级开放";
        label_addAttack.text = "攻击力附加" + GameDataManager.gameData_getSkills[i].addAttack ;
        label_des.text = GameDataManager.gameData_getSkills[i].des ;
        
        int iconNumber = mIndex + 1;
        // The icon follows list position, not skill id: row 0 loads effect_1 and row 1 loads
        // effect_2.
        Texture texture = (Texture)Resources.Load("UI/Sprites_battleEffect/effect_" + iconNumber);
        texture_icon.mainTexture = texture;
    }
    #endregion

    #region 按钮响应

    void ClickBtn_zhuangpei()
    {
        // The scroll state is saved before equipping so a rebuilt list can be put back to the same
        // place.
        panel_ui_5_skill_script.RefreshScrollViewPos(scrollView.localPosition, scrollView.GetComponent<UIPanel>().clipOffset);
        isElementBtnClicked = true;


        GameSoundManager.playBtn();
        transform.parent.parent.gameObject.GetComponent<Panel_ui_5_skill>().ClickBtn_chosenSkill(mIndex);//按钮响应   装备技能
    }






    #endregion
}
