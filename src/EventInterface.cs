using UnityEngine;

/// <summary>
/// 与 NewEventInterface 相同的事件，触发时把 method 以被点物体为参数发给 listener。
/// </summary>
public static class EventInterface
{
    public static void AddOnEvent(GameObject target, GameObject listener, string method, string eventType)
    {
        NewEventInterface.AddOnEvent(target.transform, tr => listener.SendMessage(method, tr.gameObject), eventType);
    }
}
