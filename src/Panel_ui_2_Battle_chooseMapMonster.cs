/*
 * Shows the guai list of the map stored by GetMapId_daguai as scroll rows, using the same
 * single-selection scheme as the map panel. Confirming stores the chosen entry's id, sets
 * Panel_ui_2_Battle.isDaguaiOrderSendByPlayer and sends Order_daguai with the user id. The panel
 * stays open until one of the two public RefreshMap methods clears isChooseBtnClicked, hands
 * control to the battle panel and destroys this panel.
 */
using UnityEngine;

public class Panel_ui_2_Battle_chooseMapMonster : MonoBehaviour {

	public UIButton btn_update;

	Panel_ui_2_Battle_chooseMapMonster_InfoElement[] elementScripts;
	int totalElmentAmount;

	public GameObject scroll_prefab;
	public GameObject scroll_prefab_parent;

	public int currentMapMonsterIndex;

	void Start(){
		SetScrollViewElements ();
		EventDelegate onClick = new EventDelegate(this, "ClickBtn_update");
		btn_update.onClick.Add(onClick);
		currentMapMonsterIndex = 0;
	}

	void OnEnable(){
		if (elementScripts != null) {
			for (int i = 0; i < elementScripts.Length; i++){
				elementScripts [i].SetInfo (i);
			}
		}
	}

	void SetScrollViewElements(){
		int i;
		int mapIndex;

		// The map index must already be set, normally by the map panel's confirm. It picks which
		// map's guai list sets the size of the scroll view.
		mapIndex = GameDataManager.GetMapId_daguai ();

		totalElmentAmount = GameDataManager.gameData_getMap [mapIndex].guai.Count;
		int elmentDistance = 90;
		GameObject[] elements = new GameObject[totalElmentAmount];
		elements = UIRootManager.GetInstance ().SetScrollViewElements (scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, elmentDistance);

		elementScripts = new Panel_ui_2_Battle_chooseMapMonster_InfoElement[totalElmentAmount];

		for (i = 0; i < totalElmentAmount; i++) {			
			elementScripts [i] = elements [i].GetComponent<Panel_ui_2_Battle_chooseMapMonster_InfoElement> ();
			elementScripts [i].SetInfo(i);
		}

	}


	public void RefreshElementsUI(int index){
		currentMapMonsterIndex = index;

		for (int i = 0; i < totalElmentAmount; i++){
			elementScripts[i].RefreshUI(currentMapMonsterIndex);
		}
	}

	void ClickBtn_update(){
		GameSoundManager.playBtn ();

		int mapIndex;

		mapIndex = GameDataManager.GetMapId_daguai ();
		// currentMapMonsterIndex is a row position. It is turned into the entry's id here, and the
		// order below reads that id back through GetGuaiId_daguai.
		GameDataManager.SetGuaiId_daguai (GameDataManager.gameData_getMap [mapIndex].guai [currentMapMonsterIndex].id);

		Panel_ui_2_Battle.isDaguaiOrderSendByPlayer = true;
		GameWWWManager.Order_daguai (GameDataManager.GetUserId (), GameDataManager.GetGuaiId_daguai ());

	}

	public void RefreshMap_chooseMapMonster(){
		Panel_ui_2_Battle.isChooseBtnClicked = false;
		GameObject.Find ("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshMap ();

		Destroy (this.gameObject);
	}

	public void RefreshMap_failToSearchMonster(){
		Panel_ui_2_Battle.isChooseBtnClicked = false;
		GameObject.Find ("Panel_ui_2_Battle(Clone)").GetComponent<Panel_ui_2_Battle>().RefreshMap_failToSearchMonster ();
		
		Destroy (this.gameObject);
	}
}
