// Stand-in for NGUI's input controls (UIButton, UIInput, UIPopupList): no pointer or keyboard here;
// the host calls UIButton.OnClick or sets UIInput.value / UIPopupList.value, which run the
// EventDelegate lists as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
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
            var before = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = before; }
        }
    }
    public string text { get => value; set => this.value = value; }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;

    public string value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            var before = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = before; }
        }
    }
}
