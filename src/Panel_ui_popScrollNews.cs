/*
 * Sets the label_info text; nothing in this class calls the public DestroyTheGameObject, which
 * removes the whole GameObject.
 */
using UnityEngine;

public class Panel_ui_popScrollNews : MonoBehaviour {

    public UILabel label_info;

    public void DestroyTheGameObject()
    {
        Destroy(this.gameObject);
    }
    
    public void SetInfo(string info)
    {
        label_info.text = info;
    }
}
