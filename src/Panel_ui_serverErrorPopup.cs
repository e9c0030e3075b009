/*
 * Each activation schedules a hide five seconds later that clears label_info and deactivates the
 * object; SetInfo only sets the text.
 */
using UnityEngine;

public class Panel_ui_serverErrorPopup : MonoBehaviour {
    public UILabel label_info;

    void OnEnable()
    {
        this.Invoke("HideTheGameObject", 5f);
    }
    void HideTheGameObject()
    {
        label_info.text = "";
        this.gameObject.SetActive(false);

    }
    public void SetInfo(string info)
    {
        label_info.text = info;
        
    }
}
