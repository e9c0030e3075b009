/*
 * Shows one sect from GameDataManager.gameData_zongmen_total and lets the player join it. SetInfo
 * copies that entry's ID and fee into fields and labels, and the join button sends them with
 * Order_joinzongmen.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BestHTTP;
using UnityEngine;

public class Panel_ui_16_zongmenElement : MonoBehaviour {
    private int mIndex;//索引

    private int zid;
    private int price;

    public UILabel label_group_name;
    public UILabel label_group_creator;
    public UILabel label_group_buff;
    public UILabel label_group_price;

    public UIButton btn_join;


    void Start () {
        EventDelegate ed1 = new EventDelegate (this, "ClickBtn_join");//第一参数需要响应返回函数的脚本引用,第二个参数响应函数的名字
        btn_join.onClick.Add (ed1);//添加响应
    }


    public void SetInfo (int index) {
        mIndex = index;




        // Scans the whole list and acts only on the entry at mIndex. An index at or beyond the
        // count leaves the labels, zid and price unchanged.
        for (int i = 0; i < GameDataManager.gameData_zongmen_total.Count; i++)
        {
            if(i == mIndex)
            {
                zid = GameDataManager.gameData_zongmen_total[i].zID;
                price = GameDataManager.gameData_zongmen_total[i].price;

                label_group_name.text = GameDataManager.gameData_zongmen_total[i].name;
                label_group_creator.text = GameDataManager.gameData_zongmen_total[i].creator;
                label_group_buff.text = GameDataManager.gameData_zongmen_total[i].buff;
                label_group_price.text = GameDataManager.gameData_zongmen_total[i].price + "元宝";
            }
        }

        
    }

    private void ClickBtn_join()
    {
        GameSoundManager.playBtn();
        // Uses the zid and price cached by the last SetInfo call rather than reading the list
        // again.
        GameWWWManager.Order_joinzongmen(GameDataManager.GetUserId(),zid,price);
    }
}
