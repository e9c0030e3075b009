/*
 * One row of the map list. It shows the name of gameData_getMap[i], marks the selected map and
 * reports clicks to Panel_ui_2_Battle_chooseMap.
 */
using UnityEngine;

public class Panel_ui_2_Battle_chooseMap_InfoElement : MonoBehaviour {

	int mIndex;

	public UILabel name;
	public UILabel label_btn;

	public UIButton btn_choose;
	public UIButton btn_bg;

	Panel_ui_2_Battle_chooseMap mapScript;
	Panel_ui_2_Battle battleScript;

	// Use this for initialization
	void Start () {
		// The button and the row background both call the same handler, so a click anywhere on the
		// row selects it.
		EventDelegate onClick = new EventDelegate(this, "ClickBtn_choose");
		btn_choose.onClick.Add(onClick);

		onClick = new EventDelegate(this, "ClickBtn_choose");
		btn_bg.onClick.Add(onClick);
	}

	public void SetInfo(int i) {
		mIndex = i;
		name.text = GameDataManager.gameData_getMap [i].name;

		mapScript = transform.parent.parent.GetComponent<Panel_ui_2_Battle_chooseMap> ();
		battleScript = transform.parent.parent.parent.Find ("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>();

		if (mapScript.currentMapIndex == i) {
			label_btn.text = "选";
		} else {
			label_btn.text = "";
		}
	}
	
	public void ClickBtn_choose(){
		GameSoundManager.playBtn ();

		// mapScript is set in SetInfo, which the panel calls right after it creates the row.
		mapScript.RefreshElementsUI (mIndex);
	}

	public void RefreshUI(int index){
		if (index == mIndex) {
			label_btn.text = "选";
		} else {
			label_btn.text = "";
		}
	}
}
