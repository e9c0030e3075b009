/*
 * Shows text on label_info, then destroys its own GameObject after time seconds through a named
 * Invoke.
 */
using UnityEngine;

public class Panel_ui_popInfoInTime : MonoBehaviour {

    public UILabel label_info;
    public GameObject obj_bg;
	

    void DestroyTheGameObject()
    {
        Destroy(this.gameObject);

    }
    public void SetInfo(string info,int time)
    {
        label_info.text = info;
        this.Invoke("DestroyTheGameObject", time);
    }
}
