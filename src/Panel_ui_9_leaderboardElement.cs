/*
 * Shows one ranking row: its rank, the player's name, and either combat power or level, coloured
 * by place. The leaderboard panel fills it through SetInfo, and both of its buttons send the
 * stored index and type back to that panel.
 */
using UnityEngine;

public class Panel_ui_9_leaderboardElement : MonoBehaviour
{
	private int mIndex;
	
	private int mType;//0:战力排行,1:等级排行
	
	public UILabel label_order;
	public UILabel label_name;
	public UILabel label_number;

	public UIButton btn_check;
	public UIButton btn_order;


	
	void Start()
	{

		EventDelegate click_check = new EventDelegate(this, "ClickBtn_check");
		btn_check.onClick.Add(click_check);
		
		EventDelegate click_check1 = new EventDelegate(this, "ClickBtn_check");
		btn_order.onClick.Add(click_check1);
	}
	
	/// <summary>
	/// Rank is index + 1. Ranks 1, 2 and 3 get red, orange and yellow; all others get white.
	/// Example: index 0 shows a red 1.
	/// </summary>
	public void SetInfo(int index,int type)
	{
		mIndex = index;
		mType = type ;

		int order;
		order = index + 1;
		string color;
		color = GameTextManager.white;
		if (order == 1)
		{
			color = GameTextManager.red;
		}
		else if (order == 2)
		{
			color = GameTextManager.orange;
		}
		else if (order == 3)
		{
			color = GameTextManager.yellow;
		}
		if (mType == 0)
		{
			label_order.text = color + order.ToString();
			label_name.text = color + GameDataManager.gameData_rankpk.player[index].name;
			label_number.text = GameTextManager.blue + GameDataManager.gameData_rankpk.player[index].zhanli.ToString();
		}
		else if (mType == 1)
		{
			label_order.text = color + order.ToString();
			label_name.text = color + GameDataManager.gameData_ranklv.player[index].name;
			label_number.text = GameTextManager.blue + "Lv." + GameDataManager.gameData_ranklv.player[index].lv.ToString();
		}
		
		
	}
	
	void ClickBtn_check()
	{
		GameSoundManager.playBtn();
		// The panel is found two levels up, so each row must sit under a grandparent that carries
		// Panel_ui_9_leaderboard.
		transform.parent.parent.gameObject.GetComponent<Panel_ui_9_leaderboard>().ShowPlayerDetail(mIndex,mType);
	
	}


}
