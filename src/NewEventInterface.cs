/*
 * Wires a callback to a Transform for one of three event kinds, chosen by string: pointer clicks
 * through a nested listener component, a Button's onClick, or an InputField's onEndEdit. Any other
 * eventType string registers nothing. Each callback receives the Transform it was registered on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 给物体注册点击、按钮、输入结束事件，回调参数是被点的 Transform。每个物体每种事件只保留最后一次注册的回调。
/// </summary>
public static class NewEventInterface
{
    public delegate void callBC(Transform tr);

    public static void AddOnEvent(Transform tr, callBC cb, string eventType = "onClick")
    {
        if (eventType == "onClick")
        {
            // The listener component is added once per object and then reused, so registering
            // again only swaps cb.
            ClickListener listener = tr.GetComponent<ClickListener>();
            if (listener == null)
            {
                listener = tr.gameObject.AddComponent<ClickListener>();
            }
            listener.cb = cb;
        }
        else if (eventType == "ButtononClick")
        {
            Button btn = tr.GetComponent<Button>();
            // RemoveAllListeners clears only listeners added from script; listeners set in the
            // inspector stay.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => cb(tr));
        }
        else if (eventType == "onEditEnd")
        {
            InputField input = tr.GetComponent<InputField>();
            input.onEndEdit.RemoveAllListeners();
            // The edited text is dropped, so cb must read the InputField itself.
            input.onEndEdit.AddListener(text => cb(tr));
        }
    }

    //点击监听
    private class ClickListener : MonoBehaviour, IPointerClickHandler
    {
        public callBC cb;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (cb != null)
            {
                cb(transform);
            }
        }
    }
}
