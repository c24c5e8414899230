/*
 * Controls the redeem-code button. Awake publishes this component as the static instance. Start
 * hides the button once PlayerPrefs holds useCode as 1, then registers onClick, which plays a
 * click sound and loads the panel under Canvas_ui/Root.
 */
using UnityEngine;

public class uiManager : MonoBehaviour
{
    public static uiManager instance;
    //兑换码按钮
    public Transform jihuoma_btn;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        //已经兑换过的玩家不再显示兑换码按钮
        if (PlayerPrefs.GetInt("useCode", 0) == 1)
        {
            jihuoma_btn.gameObject.SetActive(false);
        }
        // The click handler is registered whether or not the button was just hidden.
        NewEventInterface.AddOnEvent(jihuoma_btn, onClick);
    }

    //打开兑换码界面
    private void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        PanelManager.GetInstance().LoadOther("Prefabs/public/jihuomaPanel", GameObject.Find("Canvas_ui/Root").transform);
    }
}
