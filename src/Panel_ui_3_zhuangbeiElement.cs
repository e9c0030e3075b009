/*
 * Shows one equipment entry taken from one of six lists, gameData_getzbbag_1 to
 * gameData_getzbbag_6, chosen by table values 0 to 5. It also opens the entry's detail view in the
 * parent Panel_ui_3_package when clicked. SetInfo sets the icon, or the name if no icon loads, and
 * then builds a coloured summary line and a score line. Both the equip button and the icon button
 * route to ClickBtn_zhuangpei. Only the index is kept, so the click reports mIndex and not the
 * table.
 */
using UnityEngine;

//装备显示控制

public class Panel_ui_3_zhuangbeiElement : MonoBehaviour 
{

	   public UITexture texture_icon;
    
	   public UILabel label_level;

	   public UILabel label_itemName;

	   public UILabel label_skill;
	   
	   public UILabel label_name;

	   public UIButton btn_zhuangpei;
	   
	   public UIButton btn_icon;
	   
	   
	   
	   /// <summary>
	   /// Holds the index from the last SetInfo call within whichever list was shown; the table
	   /// number itself is not stored.
	   /// </summary>
	   private int  mIndex;
	   // Use this for initialization
	   void Start () 
	   {
	        // Both buttons get the same handler, so tapping the icon acts like tapping the equip
	        // button.
	        EventDelegate _delegate = new EventDelegate(this, "ClickBtn_zhuangpei");
		     btn_zhuangpei.onClick.Add(_delegate);
		     
		     _delegate=new EventDelegate(this, "ClickBtn_zhuangpei");
		     btn_icon.onClick.Add(_delegate);

	    }
    
    /// <summary>
    /// i must be a valid index into the chosen list, or the lookup throws. A table outside 0 to 5
    /// changes no widget, although mIndex is still updated.
    /// </summary>
    public void SetInfo(int i,int table) 
    {
	     mIndex = i;
	     if(table==0)
	     {
		        // Table 0 reads gameData_getzbbag_1. The icon path is "UI/Textures_icon/" plus the
		        // entry's tu field, and Resources.Load returns null when no such asset exists.
		        string texture_name = GameDataManager.gameData_getzbbag_1[i].tu;
		        Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		        texture_icon.mainTexture = t;
		        label_name.text = GameDataManager.gameData_getzbbag_1[i].name;
		        
		        // A missing texture swaps the icon for the name label, the same as in the bag
		        // cell.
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

		 
		 
		        // The rate is derived from skillStr and is later used to index gearRateName, so it
		        // must stay within that array's range.
		        int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_1[i].skillStr);

		        // The colour string is placed before both the rate name and the item name, so the
		        // two share one colour.
		        string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		        // For example, a needlv of 20 gives "Lv.20".
		        string _needlv = "Lv."+GameDataManager.gameData_getzbbag_1[i].needlv;

		        // The enhance level is prefixed with blue and a plus sign, so lv 3 becomes blue
		        // then "+3".
		        string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_1[i].lv;

		        string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		        // The summary reads required level, coloured rate name, coloured item name and
		        // blue enhance level, separated by spaces, for example "Lv.20 [rate] [name] +3".
		        label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_1[i].name+" "+_lv;

		        // The score field pingfen is shown in green.
		        label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_1[i].pingfen;



	     }
	     else if(table==1)
	     {
		        // Table 1 repeats the table 0 steps against gameData_getzbbag_2; any change to one
		        // branch has to be copied to all six.
		        string texture_name = GameDataManager.gameData_getzbbag_2[i].tu;
		        Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		        texture_icon.mainTexture = t;
		        label_name.text = GameDataManager.gameData_getzbbag_2[i].name;
		        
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
		 
		 
		        int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_2[i].skillStr);

		        string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		        string _needlv = "Lv."+GameDataManager.gameData_getzbbag_2[i].needlv;

		        string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_2[i].lv;

		        string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		        label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_2[i].name+" "+_lv;

		        label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_2[i].pingfen;



	     }
	     else if(table==2)
	     {
		
		        // Table 2 uses gameData_getzbbag_3 with the same steps.
		        string texture_name = GameDataManager.gameData_getzbbag_3[i].tu;
		        Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		        texture_icon.mainTexture = t;
		        label_name.text = GameDataManager.gameData_getzbbag_3[i].name;
		        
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
		 
		 
		        int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_3[i].skillStr);

		        string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		        string _needlv = "Lv."+GameDataManager.gameData_getzbbag_3[i].needlv;

		        string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_3[i].lv;

		        string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		        label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_3[i].name+" "+_lv;

		        label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_3[i].pingfen;



	     }
	     else if(table==3)
	     {
		
		        // Table 3 uses gameData_getzbbag_4 with the same steps.
		        string texture_name = GameDataManager.gameData_getzbbag_4[i].tu;
		        Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		        texture_icon.mainTexture = t;
		        label_name.text = GameDataManager.gameData_getzbbag_4[i].name;
		        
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
		 
		 
		        int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_4[i].skillStr);

		        string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		        string _needlv = "Lv."+GameDataManager.gameData_getzbbag_4[i].needlv;

		        string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_4[i].lv;

		        string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		        label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_4[i].name+" "+_lv;

		        label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_4[i].pingfen;



	     }
	     else if(table==4)
	     {
		
		        // Table 4 uses gameData_getzbbag_5 with the same steps.
		        string texture_name = GameDataManager.gameData_getzbbag_5[i].tu;
		        Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		        texture_icon.mainTexture = t;
		        label_name.text = GameDataManager.gameData_getzbbag_5[i].name;
		        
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
		 
		 
		        int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_5[i].skillStr);

		        string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		        string _needlv = "Lv."+GameDataManager.gameData_getzbbag_5[i].needlv;

		        string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_5[i].lv;

		        string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		        label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_5[i].name+" "+_lv;

		        label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_5[i].pingfen;



	     }
	     else if(table==5)
	     {
		  // Table 5 uses gameData_getzbbag_6, the last list handled here.
		  string texture_name = GameDataManager.gameData_getzbbag_6[i].tu;
		  Texture t= Resources.Load<Texture>("UI/Textures_icon/" + texture_name);
		  texture_icon.mainTexture = t;
		  label_name.text = GameDataManager.gameData_getzbbag_6[i].name;
		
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
		 
		 
		  // The same range requirement on rate applies in this branch as in the others.
		  int rate=GameDataManager.GetZhuangbeiRate(GameDataManager.gameData_getzbbag_6[i].skillStr);

		  string _rateColor = GameDataManager.GetZhuangbeiColor(rate);

            
		  string _needlv = "Lv."+GameDataManager.gameData_getzbbag_6[i].needlv;

		  string _lv = GameTextManager.blue+"+"+GameDataManager.gameData_getzbbag_6[i].lv;

		  string _rateName = _rateColor+GameTextManager.gearRateName[rate];
		 
		  label_itemName.text = _needlv+" "+_rateName+" "+_rateColor+GameDataManager.gameData_getzbbag_6[i].name+" "+_lv;

		  label_skill.text = GameTextManager.green+GameDataManager.gameData_getzbbag_6[i].pingfen;



	     }
	     
	     
	     
	     

	     

    }
	   void ClickBtn_zhuangpei()
	   {
		     // The button sound plays first, before the detail view is opened.
		     GameSoundManager.playBtn();
		     
		     // Only mIndex is passed, so the panel has to know which table is showing. As with the
		     // bag cell, the panel must be exactly three parents up, or GetComponent returns null.
		     gameObject.transform.parent.parent.parent.gameObject.GetComponent<Panel_ui_3_package>().ShowPackageElementDetail_Zhuangbei(mIndex);
	   }

	   
	   
	   
}
