/*
 * Fills one building row with its index appended to a fixed name, for example index 2 gives 神庙2,
 * along with fixed info and level texts; its build button opens the parent Panel_ui_7_land popup
 * with index 0 for every row.
 */
using UnityEngine;

public class Panel_ui_7_landElement : MonoBehaviour {


    int mIndex;
    int mType;

    public UILabel label_name, label_info, label_level;
    public UIButton btn_build;


    void Start() {
        EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_build");
        btn_build.onClick.Add(eventDelegate);

    }

    public void SetInfo(int i, int type) {
        mIndex = i;
        mType = type;
        label_name.text = "神庙" + i;
        label_info.text = "建造时间减少10%";
        label_level.text = "Lv 0";
    }


    void ClickBtn_build() {
        GameSoundManager.playBtn();

        transform.parent.parent.gameObject.GetComponent<Panel_ui_7_land>().ShowPackageElementDetail(0);
    }

}
