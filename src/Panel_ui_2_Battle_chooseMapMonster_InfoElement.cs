/*
 * One row of the guai list. It shows an entry's name, shows a marker when it is the selected
 * entry, and forwards clicks to the owning panel.
 */
using UnityEngine;

public class Panel_ui_2_Battle_chooseMapMonster_InfoElement : MonoBehaviour {

	int mIndex;

	public UILabel name;
	public UILabel label_btn;

	public UIButton btn_choose;
	public UIButton btn_bg;

	Panel_ui_2_Battle_chooseMapMonster mapScript;
	Panel_ui_2_Battle battleScript;

	// Use this for initialization
	void Start () {
		EventDelegate onClick = new EventDelegate(this, "ClickBtn_choose");
		btn_choose.onClick.Add(onClick);

		onClick = new EventDelegate(this, "ClickBtn_choose");
		btn_bg.onClick.Add(onClick);
	}

	public void SetInfo(int i) {
		mIndex = i;

		int mapIndex;
		mapIndex = GameDataManager.GetMapId_daguai ();

		name.text = GameDataManager.gameData_getMap [mapIndex].guai [i].name;

		// The row is expected to sit two levels under its panel (row, scroll parent, panel), as
		// SetScrollViewElements lays it out.
		mapScript = transform.parent.parent.GetComponent<Panel_ui_2_Battle_chooseMapMonster> ();
		battleScript = transform.parent.parent.parent.Find ("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>();

		if (mapScript.currentMapMonsterIndex == i) {
			label_btn.text = "选";
		} else {
			label_btn.text = "";
		}
	}
	
	public void ClickBtn_choose(){
		GameSoundManager.playBtn ();

		mapScript.RefreshElementsUI (mIndex);
	}

	public void RefreshUI(int index){
		// For example, after row 2 is clicked every row gets index 2, so only row 2 keeps the
		// marker.
		if (index == mIndex) {
			label_btn.text = "选";
		} else {
			label_btn.text = "";
		}
	}
}
