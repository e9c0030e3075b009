/*
 * Fills one cell of the paged bag grid from GameDataManager.gameData_getbag and forwards clicks to
 * the Panel_ui_3_package component three levels up the hierarchy. SetInfo turns a slot number and
 * page number into one flat list index, then shows either the item's icon or its name. Cells past
 * the end of the list are hidden. Start registers the click handler, and ClickBtn_item reports the
 * itemIndex left by the most recent SetInfo.
 */
using UnityEngine;
/// <summary>
/// 背包物品显示单元

/// </summary>
public class Panel_ui_3_packageElement : MonoBehaviour 
{
   
	   public UILabel label_name;
	   
	   public UILabel label_number;

	   public UITexture texture_icon;

	   public UIButton btn_item;

	   private int mIndex;

	   private int tableIndex;

	   private int itemIndex;

	   void Start()
	   {
		     // NGUI binds the handler by its method name as a string, so renaming ClickBtn_item
		     // means changing this string too.
		     EventDelegate _delegate = new EventDelegate(this, "ClickBtn_item");

		     btn_item.onClick.Add(_delegate);
		     
	   }
	   
    public void SetInfo( int id,int index) 
    {
	     mIndex = id;

	     tableIndex = index;

	     // The flat index is the slot plus whole pages before it; for example, if
	     // totalElmentAmount_beibao is 10, slot 3 on page 2 gives 3 + 10*2 = 23.
	     itemIndex = mIndex + Panel_ui_3_package.totalElmentAmount_beibao*tableIndex;
	     
	     if(itemIndex<GameDataManager.gameData_getbag.Count)
	     {
		      label_number.text = GameDataManager.gameData_getbag[itemIndex].num.ToString();
		      
		      string texture_name = GameDataManager.gameData_getbag[itemIndex].tu;
	          Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
	          texture_icon.mainTexture = t;
	          label_name.text = GameDataManager.gameData_getbag[itemIndex].name;
	          
	          // When no icon texture is found, the name label stands in for it.
	          if( t==null )
	          {
		            label_name.gameObject.SetActive(true);
		            texture_icon.gameObject.SetActive(false);
	          }
	          else
	          {
		           label_name.gameObject.SetActive(false);
		           texture_icon.gameObject.SetActive(true);
	          }
				 gameObject.SetActive(true);
	     }
	     else
	     {
		       // Slots beyond the list end are hidden, so a last page can be partly filled.
		       gameObject.SetActive(false);
	     }
	     
    }
	   
	   void ClickBtn_item()
	   {
		     GameSoundManager.playBtn();
		     // The panel must sit exactly three parents up; otherwise GetComponent returns null
		     // and the call throws.
		     gameObject.transform.parent.parent.parent.gameObject.GetComponent<Panel_ui_3_package>().ShowPackageElementDetail_Daoju(itemIndex);
	   }
}
