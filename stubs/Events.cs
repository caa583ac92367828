// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent with persistent and runtime listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

[Serializable]
public abstract class UnityEventBase
{
    // Calls wired in a prefab (the inspector's); RemoveAllListeners leaves them.
    internal readonly List<Action<object>> persistent = new List<Action<object>>();
    internal void AddPersistent(Action<object> call) => persistent.Add(call);
    protected void InvokePersistent(object arg) { foreach (var p in persistent.ToArray()) p(arg); }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    readonly List<UnityAction> calls = new List<UnityAction>();
    public void AddListener(UnityAction call) => calls.Add(call);
    public void RemoveAllListeners() => calls.Clear();
    public void Invoke()
    {
        InvokePersistent(null);
        foreach (var c in calls.ToArray()) c();
    }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public void Invoke(T0 arg0) => InvokePersistent(arg0);
}
