/*
 * Shows one dungeon entry in a list, filled by SetInfo from the fetched dungeon list. Both of its
 * buttons hand the entry's id to the parent panel's RefreshElementsUI. RefreshUI shows the "选"
 * mark only when the given id matches this entry's id.
 */
using UnityEngine;

public class Panel_ui_6_fuBenElement : MonoBehaviour {

    private int mIndex;

    public UILabel name;
	public UILabel label_btn;

	public UIButton btn_choose;
	public UIButton btn_bg;
    private Panel_ui_6_fuBen mapScript;
    // Use this for initialization
    void Start () {
		//绑定箭头的点击事件
		EventDelegate btn_chooseDelegate=new EventDelegate(this,"ClickBtn_choose");
		btn_choose.onClick.Add (btn_chooseDelegate);
		btn_chooseDelegate=new EventDelegate(this,"ClickBtn_choose");
		btn_bg.onClick.Add (btn_chooseDelegate);
	}
    public void SetInfo(int i)//主调函数:显示一个副本的信息
    {
        // mIndex holds the dungeon's id, not the list position i, so the mark test compares ids
        // with Panel_ui_6_fuBen.currentFubenIndex.
        mIndex = GameDataManager.gameData_getFuben[i].id;
        name.text = GameDataManager.gameData_getFuben[i].name;
        // The panel script sits two levels up the hierarchy; ClickBtn_choose depends on SetInfo
        // having run first, or mapScript is still null.
        mapScript = transform.parent.parent.GetComponent<Panel_ui_6_fuBen>();
		if (Panel_ui_6_fuBen.currentFubenIndex == mIndex) {
			label_btn.text="选";
		}else{
			label_btn.text="";
		}
    }
	public void ClickBtn_choose()
	{
		GameSoundManager.playBtn ();
		mapScript.RefreshElementsUI (mIndex);
	}

	public void RefreshUI(int index)//主调函数：刷新ui
	{
		if (index == mIndex) {
			label_btn.text="选";
		}else{
			label_btn.text="";
		}
	}
}
