// Stand-in for NGUI's input controls (UIButton, UIInput, UIPopupList): no pointer or keyboard here;
// the host calls UIButton.OnClick or sets UIInput.value, which run the EventDelegate lists as NGUI
// does. No popup list opens here, so UIPopupList.current stays null.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get => mValue;
        set
        {
            value ??= "";
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }
    public string text { get => value; set => this.value = value; }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public string value { get; }
}
