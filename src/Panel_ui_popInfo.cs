/*
 * Shows a text popup that destroys itself 2.5 seconds after being enabled.
 */
using UnityEngine;

public class Panel_ui_popInfo : MonoBehaviour 
{
	public UILabel label_info;
    public GameObject obj_bg;

	void OnEnable()
	{
		Invoke("DestroyTheGameObject",2.5f);
	}
	void DestroyTheGameObject()
	{
		Destroy(this.gameObject);
	}
    public void SetInfo(string info)
    {
        label_info.text = info;
    }
    public void SetInfo(string info,int lineNum)
    {
        label_info.text = info;
        // Integer division: 1–2 lines give scale 1, and 3–4 give 2.
        int bgSize = (lineNum + 1) / 2;
        obj_bg.transform.localScale = new Vector3(1, bgSize, 1);
    }

}
