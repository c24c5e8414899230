/*
 * Keeps player progress in PlayerPrefs and drives the game's popups and purchases from one object
 * that is created lazily and survives scene loads. Gold, passed levels and bought unlocks are
 * PlayerPrefs integers keyed by a name plus the level number, so the static checks work without an
 * instance. Popups are instantiated through PanelManager.LoadOther under Canvas_ui/Root.
 * showWaiting keeps the panel it made, so BuyProduct's closeWaiting can remove it once the store
 * answers; the purchase then writes a flag and refreshes LevelPanel or DSPanel.
 */
using System;
using Billing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏管理器：过场景不销毁。负责金币、关卡进度、各种弹窗和购买。
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    //当前关卡和场景，关卡里的场景为 0
    public static int cur_level = 1;
    public static int cur_scene = 0;
    //关卡界面的关卡数
    public static int Max_level = 7;
    //特写界面弹出动画的时间
    public static float sceneAnimTime = 0.3f;
    //更新地址
    public static string updata_apkURL = "http://update.example/game.apk";
    //商店评价地址
    private const string pjURL = "http://store.example/review";

    private GameObject waiting;

    /// <summary>
    /// The object is created on first use and marked DontDestroyOnLoad, so later scenes get the
    /// same instance and the same waiting field.
    /// </summary>
    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GameManager");
            instance = go.AddComponent(typeof(GameManager)) as GameManager;
            DontDestroyOnLoad(go);
        }
        return instance;
    }

    //是否通过了这一关
    public static bool GetPassLevel(int level)
    {
        return PlayerPrefs.GetInt("isPassLevel" + level, 0) == 1;
    }

    //是否购买了提前解锁：1 已解锁，0 未解锁
    public static int GetLevelState(int level)
    {
        return PlayerPrefs.GetInt("levelState" + level, 0);
    }

    public int getGoldCount()
    {
        return PlayerPrefs.GetInt("goldCount", 0);
    }

    //保存新的金币总数
    public void setGoldCount(int total)
    {
        PlayerPrefs.SetInt("goldCount", total);
    }

    //增加金币
    public void addGold(int count)
    {
        // The stored total is read, changed and written back: with 120 stored, addGold(50) saves
        // 170. A negative count subtracts, with no lower limit.
        PlayerPrefs.SetInt("goldCount", getGoldCount() + count);
    }

    /// <summary>
    /// Level 1 is always open; any other needs the level before it passed or its early unlock bought.
    /// </summary>
    public void loadLevel(int level)
    {
        // Example: loadLevel(3) goes ahead when isPassLevel2 or levelState3 is 1; otherwise only
        // the message is shown and cur_level keeps its value.
        if (level == 1 || GetPassLevel(level - 1) || GetLevelState(level) == 1)
        {
            cur_level = level;
            cur_scene = 0;
            // cur_level and cur_scene are set before the asynchronous load starts, so they already
            // hold the new level when the next scene runs.
            Application.LoadLevelAsync("loading");
        }
        else
        {
            showMessage("提示", langChange.text1());
        }
    }

    private Transform uiRoot()
    {
        // Every popup is parented here, so the active scene needs a Canvas_ui object with a Root
        // child.
        return GameObject.Find("Canvas_ui/Root").transform;
    }

    public void showMessage(string title, string text)
    {
        GameObject message = PanelManager.GetInstance().LoadOther("Prefabs/public/messageShow", uiRoot());
        message.GetComponent<messageShow>().showMessage(title, text);
    }

    //提示文字，两秒后消失
    public void showTip(int id)
    {
        GameObject tip = PanelManager.GetInstance().LoadOther("Prefabs/public/tip", uiRoot());
        tip.GetComponentInChildren<Text>().text = otherInfo.getInfo(id);
        Destroy(tip, 2f);
    }

    //等待界面，seconds 秒后或 closeWaiting 时移除
    public void showWaiting(float seconds)
    {
        waiting = PanelManager.GetInstance().LoadOther("Prefabs/public/waiting", uiRoot());
        // Only the latest waiting panel is remembered; a second showWaiting leaves the first one
        // to its own timed Destroy.
        Destroy(waiting, seconds);
    }

    public void closeWaiting()
    {
        // Unity's null check also covers a panel that its timer has already destroyed.
        if (waiting != null)
        {
            Destroy(waiting);
        }
    }

    public void showDead()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/dead", uiRoot());
    }

    //对话框，点击后关闭并回调
    public void showTalk(int talkID, Action cb, string rootPath)
    {
        GameObject talk = PanelManager.GetInstance().LoadOther("Prefabs/public/talk", GameObject.Find(rootPath).transform);
        talk.GetComponentInChildren<Text>().text = otherInfo.getInfo(talkID);
        // This registration replaces any earlier click callback on the talk object, and cb may be
        // null.
        NewEventInterface.AddOnEvent(talk.transform, tr =>
        {
            Destroy(tr.gameObject);
            if (cb != null)
            {
                cb();
            }
        });
    }

    //记录事件已完成
    public void setEventIsOk(string name)
    {
        SQLManager.GetInstance().ChangeOPState(name, cur_level, cur_scene, true);
    }

    public void showUpdataSJ()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/updataSJ", uiRoot());
    }

    //去商店评价
    public void goToPJ()
    {
        Application.OpenURL(pjURL);
    }

    /// <summary>
    /// Asks the store, whose answer closes the waiting panel. Unpaid, the player is told the purchase
    /// failed. Paid: "first_pay", an early unlock "unlock" + level, or else a tip product of DSPanel.
    /// </summary>
    public void BuyProduct(string productId)
    {
        // closeWaiting runs before the result is checked, so the waiting panel is removed on
        // success and on failure.
        bool paid = Store.Instance.Purchase(productId);
        closeWaiting();
        if (!paid)
        {
            showMessage("提示", "购买失败");
            return;
        }
        if (productId == "first_pay")
        {
            PlayerPrefs.SetInt("firstPay", 1);
        }
        else if (productId.StartsWith("unlock"))
        {
            // Substring(6) drops the six letters of "unlock": "unlock3" stores levelState3 = 1,
            // which loadLevel then accepts for level 3.
            PlayerPrefs.SetInt("levelState" + productId.Substring(6), 1);
            if (LevelPanel.instance != null)
            {
                LevelPanel.instance.Unlock();
            }
        }
        else
        {
            // Any other product id goes here, and DSPanel.instance must already be set when such a
            // product is bought.
            PlayerPrefs.SetInt("isDas", 1);
            DSPanel.instance.reShow();
        }
    }
}
