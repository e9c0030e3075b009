/*
 * Keeps one shared handle to the scene's Buluo_News_Label UILabel and offers static calls to read,
 * clear or append battle news. AddText looks the label up itself if Start has not run yet. It
 * empties the label whenever no battle panel's isShowBattleNews flag is set, and clears it once it
 * passes 6000 characters.
 */
using UnityEngine;

public class Buluo_News_Label : MonoBehaviour {

	private static UILabel newsLabel;

	// Use this for initialization
	void Start ()
    {
        newsLabel = GameObject.Find("Buluo_News_Label").GetComponent<UILabel>();
	}

    public static string GetText()
    {
        return newsLabel.text;
    }
	
    public static void ClearText()
    {
        newsLabel.text = "";
    }

    public static void AddText(string text)
    {
        if (newsLabel == null)
        {
            newsLabel = GameObject.Find("Buluo_News_Label").GetComponent<UILabel>();
        }
        if (newsLabel == null)
        {
            return;
        }
        if (!Panel_ui_2_Battle.isShowBattleNews && !Panel_ui_11_PVP.isShowBattleNews && !Panel_ui_14_kuangBattle.isShowBattleNews)
        {
            ClearText();
            return;
        }
        int MaxLength = 6000;
        if (newsLabel.text.Length > MaxLength)
        {
            ClearText();
        }
        // Two-character backslash-n sequences in the joined text become real line breaks.
        newsLabel.text = (newsLabel.text + "\n" + text).Replace("\\n", "\n");
    }

    public static void ResetText()
    {
        newsLabel.text = "";
    }


}
