/*
 * Runs the level-select panel. Start finds its buttons under root by child name, tweens root in,
 * registers click handlers and shows clear-data buttons for passed levels, then init applies the
 * lock state of levels 2 and 3. Click handles the level, unlock and return buttons, and Click1
 * handles clear-data and add-gold, each telling buttons apart by Transform identity. The level a
 * popup concerns is stored in reDataLevel or seleUnlockNumb before its prefab loads under this
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LevelPanel : MonoBehaviour
{
    /// <summary>
    /// Set to the newest panel in Start; nothing in this class clears it when the panel is
    /// destroyed.
    /// </summary>
    public static LevelPanel instance;
    private Transform return_btn;
    //关卡按钮
    private Transform level_btn1;
    private Transform level_btn2;
    private Transform level_btn3;
    private Transform level_btn4;
    private Transform level_btn5;
    private Transform level_btn6;
    private Transform level_btn7;
    private Transform root;

    //清除数据按钮
    private Transform clearData_btn1;
    private Transform clearData_btn2;
    private Transform clearData_btn3;
    private Transform clearData_btn4;
    private Transform clearData_btn5;
    private Transform clearData_btn6;
    private Transform addGold_btn;//金子界面添加金币
    public Transform unlock2_btn;
    public Transform unlock3_btn;
    //关卡title
    private Text tishi;
    private Text goldText;
    //关卡解锁状态文本
    public Text text2;
    public Text text3;

    /// <summary>
    /// Level 1 to 3, stored by Click1 just before the reData prefab loads.
    /// </summary>
    public int reDataLevel;
    /// <summary>
    /// Level 2 or 3, stored by Click just before the message box loads.
    /// </summary>
    public int seleUnlockNumb;
    /// <summary>
    /// Never assigned in this class, so unlock labels show only the localized text.
    /// </summary>
    private string price = string.Empty;
    // Use this for initialization
    void Start()
    {
        instance = this;
        GameManager.GetInstance();

        // Later lookups are by child name under root, so a renamed prefab child makes Find return
        // null and the registration or GetComponent lines below throw.
        root = transform.Find("root");
        level_btn1 = root.Find("1");
        level_btn2 = root.Find("2");
        level_btn3 = root.Find("3");
        level_btn4 = root.Find("4");
        level_btn5 = root.Find("5");
        level_btn6 = root.Find("6");
        level_btn7 = root.Find("7");
        return_btn = root.Find("return");

        // Tweens root to unit scale in 0.4 s with an overshoot ease.
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        tishi = root.Find("tishi").GetComponent<Text>();

        clearData_btn1 = root.Find("ClearData/1");
        clearData_btn2 = root.Find("ClearData/2");
        clearData_btn3 = root.Find("ClearData/3");
        clearData_btn4 = root.Find("ClearData/4");
        clearData_btn5 = root.Find("ClearData/5");
        clearData_btn6 = root.Find("ClearData/6");

        addGold_btn = root.Find("gold/add");


        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(level_btn1.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn2.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn3.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn4.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn5.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn6.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(level_btn7.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(unlock2_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(unlock3_btn.gameObject, this.gameObject, "Click", "ButtononClick");

        // Click1 receives the clicked Transform and compares it against these fields.
        NewEventInterface.AddOnEvent(clearData_btn1, Click1, "onClick");
        NewEventInterface.AddOnEvent(clearData_btn2, Click1, "onClick");
        NewEventInterface.AddOnEvent(clearData_btn3, Click1, "onClick");
        NewEventInterface.AddOnEvent(clearData_btn4, Click1, "onClick");
        NewEventInterface.AddOnEvent(clearData_btn5, Click1, "onClick");
        NewEventInterface.AddOnEvent(clearData_btn6, Click1, "onClick");
        NewEventInterface.AddOnEvent(addGold_btn, Click1, "onClick");

        // Passing a level only turns its clear-data button on and never hides one; init runs
        // afterwards and overrides buttons 2 and 3 by lock state, so a passed but still locked
        // level 2 ends with its button hidden.
        if(GameManager.GetPassLevel(1))
        {
            clearData_btn1.gameObject.SetActive(true);
        }
        if (GameManager.GetPassLevel(2))
        {
            clearData_btn2.gameObject.SetActive(true);
        }
        if (GameManager.GetPassLevel(3))
        {
            clearData_btn3.gameObject.SetActive(true);
        }
        if (GameManager.GetPassLevel(4))
        {
            clearData_btn4.gameObject.SetActive(true);
        }
        if (GameManager.GetPassLevel(5))
        {
            clearData_btn5.gameObject.SetActive(true);
        }
        if (GameManager.GetPassLevel(6))
        {
            clearData_btn6.gameObject.SetActive(true);
        }

        goldText = root.Find("gold/Text").GetComponent<Text>();

        tishi.text = otherInfo.getInfo(1);

        updataGold();
        init();
    }

    /// <summary>
    /// Lock state 1 means unlocked, so the unlock button is hidden and clear-data shown; any other
    /// value shows the labelled unlock button and hides clear-data, whether or not the level was
    /// passed.
    /// </summary>
    private void init()
    {
        if (GameManager.GetLevelState(2) == 1)
        {
            text2.text = "已解锁";
            unlock2_btn.gameObject.SetActive(false);
            clearData_btn2.gameObject.SetActive(true);
        }
        else
        {
            text2.text = "未解锁";
            unlock2_btn.gameObject.SetActive(true);
            clearData_btn2.gameObject.SetActive(false);
            unlock2_btn.Find("Text").GetComponent<Text>().text = langChange.text2() + price;
        }

        if (GameManager.GetLevelState(3) == 1)
        {
            text3.text = "已解锁";
            unlock3_btn.gameObject.SetActive(false);
            clearData_btn3.gameObject.SetActive(true);
        }
        else
        {
            text3.text = "未解锁";
            unlock3_btn.gameObject.SetActive(true);
            clearData_btn3.gameObject.SetActive(false);
            unlock3_btn.Find("Text").GetComponent<Text>().text = langChange.text2() + price;
        }
    }

    private void showReturn()
    {
        return_btn.gameObject.SetActive(true);
    }


    /// <summary>
    /// Reruns init so the level 2 and 3 labels and buttons match the current lock state.
    /// </summary>
    public void Unlock()
    {
        init();
    }

    void updataGold()
    {
        goldText.text = GameManager.GetInstance().getGoldCount() + string.Empty ;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void destory()
    {
        // DOTween kills a tween on completion by default, so OnKill destroys the GameObject once
        // the shrink ends.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate ()
        {

            Destroy(gameObject);
        });
        homePanel.instance.show();
    }



    /// <summary>
    /// Levels 1 to 3 only record reDataLevel and open the reData prefab. Levels 4 to 6 are charged
    /// 20 gold through buyClearData; if paid, their data is deleted and the button hidden at once
    /// with no confirmation, otherwise the shop opens with tip 8.
    /// </summary>
    private void Click1(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == clearData_btn1)
        {
            reDataLevel = 1;
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData", transform);
        }else if(tr == clearData_btn2)
        {
            reDataLevel = 2;
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData", transform);
        }else if(tr == clearData_btn3)
        {
            reDataLevel = 3;
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData", transform);
        }
        else if (tr == clearData_btn4)
        {
            if (buyClearData())
            {
                GameInfoDataManager.GetInstance().deleLevelData(4);
                tr.gameObject.SetActive(false);
            }
            else
            {
                showBuy();
            }
        }
        else if (tr == clearData_btn5)
        {
            if (buyClearData())
            {
                GameInfoDataManager.GetInstance().deleLevelData(5);
                tr.gameObject.SetActive(false);
            }
            else
            {
                showBuy();
            }
        }
        else if (tr == clearData_btn6)
        {
            if (buyClearData())
            {
                GameInfoDataManager.GetInstance().deleLevelData(6);
                tr.gameObject.SetActive(false);
            }
            else
            {
                showBuy();
            }
        }else if(tr == addGold_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        }

        // Runs after every branch, so a deduction by buyClearData shows at once.
        updataGold();
    }
    private void showBuy()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        GameManager.GetInstance().showTip(8);
    }

    /// <summary>
    /// Charges 20 gold when the balance is at least 20, writing the new value to the goldCount
    /// PlayerPrefs key and to GameManager, then returns true; for example 35 becomes 15 and exactly
    /// 20 becomes 0. With 19 or less nothing changes and it returns false.
    /// </summary>
    private bool buyClearData()
    {
        if (GameManager.GetInstance().getGoldCount() >= 20)
        {
            int _num = GameManager.GetInstance().getGoldCount() - 20;
            PlayerPrefs.SetInt("goldCount", _num);
            GameManager.GetInstance().setGoldCount(_num);
            return true;
        }
        return false;
    }

    //点击事件
    public void Click(GameObject go)
    {
        // Level buttons 1 to 7 load their level directly with no lock check here; unlock buttons
        // store 2 or 3 in seleUnlockNumb before opening the message box.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;
        if (tr == return_btn)
        {
            // Hidden first so it cannot be clicked again during the close animation.
            return_btn.gameObject.SetActive(false);
            // Root shrinks to zero over 0.3 s, then destory runs a second 0.4 s tween starting
            // from zero, so the panel is destroyed about 0.7 s after the click.
            root.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(delegate ()
            {
                destory();
            });

        }else if(tr == level_btn1)
        {
            GameManager.GetInstance().loadLevel(1);
        }else if (tr == level_btn2)
        {
            GameManager.GetInstance().loadLevel(2);
        }else if (tr == level_btn3)
        {
            GameManager.GetInstance().loadLevel(3);
        }
        else if (tr == level_btn4)
        {
            GameManager.GetInstance().loadLevel(4);
        }
        else if (tr == level_btn5)
        {
            GameManager.GetInstance().loadLevel(5);
        }
        else if (tr == level_btn6)
        {
            GameManager.GetInstance().loadLevel(6);
        }
        else if (tr == level_btn7)
        {
            GameManager.GetInstance().loadLevel(7);
        }
        else if (tr == unlock2_btn)
        {
            seleUnlockNumb = 2;
            openmessageBox();
        }
        else if (tr == unlock3_btn)
        {
            seleUnlockNumb = 3;
            openmessageBox();
        }
    }

    //点击解锁打开弹窗
    public void openmessageBox()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", transform);
    }
}
