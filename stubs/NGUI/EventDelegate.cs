// Stand-in for NGUI's EventDelegate: a target script and the name of one of its methods (public
// or private, no arguments), called by reflection. [Serializable] so Instantiate copies it and
// points a target inside the cloned hierarchy at the clone.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool isValid => target != null && !string.IsNullOrEmpty(methodName);

    public void Execute()
    {
        if (!isValid) return;
        var mi = EngineHost.Method(target.GetType(), methodName);
        if (mi == null) { Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()"); return; }
        EngineHost.Safely(() => mi.Invoke(target, null));
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d?.Execute();
    }
}
