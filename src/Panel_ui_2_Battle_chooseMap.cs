/*
 * Lists each entry of GameDataManager.gameData_getMap as a scroll row and keeps the chosen row
 * index. When a row is clicked it calls RefreshElementsUI, which passes the index back to every
 * row so only one row shows the marker. Confirming stores the index with SetMapId_daguai and hands
 * over to the battle panel.
 */
using UnityEngine;

public class Panel_ui_2_Battle_chooseMap : MonoBehaviour {

	public UIButton btn_update;

	Panel_ui_2_Battle_chooseMap_InfoElement[] elementScripts;
	int totalElmentAmount;

	public GameObject scroll_prefab;
	public GameObject scroll_prefab_parent;

	public int currentMapIndex;

	void Start(){
		SetScrollViewElements ();
		EventDelegate onClick = new EventDelegate(this, "ClickBtn_update");
		btn_update.onClick.Add(onClick);
		currentMapIndex = 0;
	}

	void OnEnable(){
		// On first activation Unity runs OnEnable before Start, so the rows don't exist yet and
		// this is skipped. Later re-enables rewrite each row.
		if (elementScripts != null) {
			for (int i = 0; i < elementScripts.Length; i++){
				elementScripts [i].SetInfo (i);
			}
		}
	}

	void SetScrollViewElements(){
		totalElmentAmount = GameDataManager.gameData_getMap.Count;
		int elmentDistance = 90;
		GameObject[] elements = new GameObject[totalElmentAmount];
		elements = UIRootManager.GetInstance ().SetScrollViewElements (scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, elmentDistance);

		elementScripts = new Panel_ui_2_Battle_chooseMap_InfoElement[totalElmentAmount];
		int i;
		for (i = 0; i < totalElmentAmount; i++) {			
			elementScripts [i] = elements [i].GetComponent<Panel_ui_2_Battle_chooseMap_InfoElement> ();
			elementScripts [i].SetInfo(i);
		}

	}


	public void RefreshElementsUI(int index){
		currentMapIndex = index;

		for (int i = 0; i < totalElmentAmount; i++){
			elementScripts[i].RefreshUI(currentMapIndex);
		}
	}

	void ClickBtn_update(){
		GameSoundManager.playBtn ();

		GameDataManager.SetMapId_daguai (currentMapIndex);

		// Destroy only takes effect at the end of the frame, so the call below still runs.
		Destroy (this.gameObject);

		GameObject.Find("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().ShowMapMonster();
	}
	
}
