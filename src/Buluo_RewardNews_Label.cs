/*
 * Static append-only log on the Buluo_RewardNews_Label UILabel, captured in Start; unlike the news
 * label, AddText never searches for the label, so text sent before Start runs is dropped.
 */
using UnityEngine;

public class Buluo_RewardNews_Label : MonoBehaviour {

	private static UILabel newsLabel;

	// Use this for initialization
	void Start ()
    {
        newsLabel = GameObject.Find("Buluo_RewardNews_Label").GetComponent<UILabel>();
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
            return;
        }
        int MaxLength = 40000;
        // Past 40000 characters the whole log is wiped, not trimmed, before the new line is added.
        if (newsLabel.text.Length > MaxLength)
        {
            ClearText();
        }
        newsLabel.text = (newsLabel.text + "\n" + text).Replace("\\n", "\n");
    }

    public static void ResetText()
    {
        newsLabel.text = "";
    }


}
