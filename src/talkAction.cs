/*
 * On enable, wires the click child to start talk talkID through GameManager, and starts it at once
 * when startTalk is set. The talk receives openGuizi as its callback, which calls onOpen only when
 * GetCanOp returns true.
 */
using UnityEngine;

public class talkAction : baseGuizi
{
    private Transform clickBtn;
    public int talkID;
    public bool startTalk = false;
    public string root;

    void OnEnable()
    {
        base.OnEnable();
        clickBtn = transform.Find("click");
        NewEventInterface.AddOnEvent(clickBtn, Click, "onClick");
        if (startTalk)
        {
            Click(clickBtn);
        }
    }

    void Click(Transform tr)
    {
        if (tr == clickBtn)
        {
            // An empty root falls back to Canvas_scene/PanelRoot as the root passed to showTalk.
            if (root != string.Empty)
            {
                GameManager.GetInstance().showTalk(talkID, openGuizi, root);
            }
            else
            {
                GameManager.GetInstance().showTalk(talkID, openGuizi, "Canvas_scene/PanelRoot");
            }
        }
    }

    void openGuizi()
    {
        if (this.GetCanOp())
        {
            onOpen();
        }
    }

	void Update () {
	
	}
}
