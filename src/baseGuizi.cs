/*
 * Base component for interactive scene objects that complete once the needed item is selected.
 * OnEnable fills LevelInGame with the current level when it is 0, and records as CallObj the panel
 * just below the top of PanelManager's stack. OtherCheck calls GetCanOp, which compares the
 * selected slot's name with needItemName. On a match, onOpen spends the item and saves show or
 * hide states through SQLManager under the level and the current scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可交互物体（柜子、谜题、剧情物体）的基类。完成时 onOpen()：用掉所需物品，显示并存档后续物体，
/// 按设置隐藏自己并存档，打开 guiziPath 面板。guiziContl 再次打开特写时按存档恢复显示。
/// </summary>
public class baseGuizi : MonoBehaviour
{
    //存储显示状态的 key
    public string saveOpenInfoKey;
    //没有存档时是否显示
    public bool DefaultValue;
    //隐藏时缩放为 0
    public bool isCanClose;
    //所在关卡，0 表示当前关卡
    public int LevelInGame;
    //完成后打开的面板，空表示不打开
    public string guiziPath;
    //需要选中的物品，空表示不需要
    public string needItemName;
    public bool 完成后是否隐藏自己;
    public GameObject 完成后要打开的OBJ;
    //打开当前特写的面板
    public GameObject CallObj;

    public void OnEnable()
    {
        if (LevelInGame == 0)
        {
            // The level is copied only while the field is 0, so a later OnEnable keeps the level
            // first stored.
            LevelInGame = GameManager.cur_level;
        }
        GetOBJ();
    }

    //当前面板下面的面板，没有时为当前面板
    public void GetOBJ()
    {
        List<Transform> panels = PanelManager.GetInstance().panelStack;
        if (panels.Count > 1)
        {
            // Example: the stack [A, B] gives CallObj A, [A] also gives A, and an empty stack
            // leaves CallObj unchanged.
            CallObj = panels[panels.Count - 2].gameObject;
        }
        else if (panels.Count == 1)
        {
            CallObj = panels[0].gameObject;
        }
    }

    //不需要物品，或者选中了需要的物品
    public bool GetCanOp()
    {
        if (needItemName == string.Empty)
        {
            return true;
        }
        GameObject sele = gameSceneManager.instance.GetSelectOBJ();
        // Slots are named after their items in gameSceneManager.addSlot, so the selected slot's
        // name is what gets compared.
        return sele != null && sele.name == needItemName;
    }

    public void onOpen()
    {
        //没有调用 base.OnEnable() 的子类 LevelInGame 仍为 0
        int level = LevelInGame == 0 ? GameManager.cur_level : LevelInGame;
        if (needItemName != string.Empty)
        {
            // Passing true lets useItem remove the slot once the item's count reaches 0.
            gameSceneManager.instance.useItem(needItemName, true);
        }
        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.SetActive(true);
            baseGuizi bg = 完成后要打开的OBJ.GetComponent<baseGuizi>();
            if (bg != null && bg.saveOpenInfoKey != string.Empty)
            {
                // The shown object is saved as open only if it is a baseGuizi with a key; this
                // object's own hidden state is saved as false below.
                SQLManager.GetInstance().ChangeOPState(bg.saveOpenInfoKey, level, GameManager.cur_scene, true);
            }
        }
        if (完成后是否隐藏自己)
        {
            gameObject.SetActive(false);
            if (saveOpenInfoKey != string.Empty)
            {
                SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, level, GameManager.cur_scene, false);
            }
        }
        if (guiziPath != string.Empty)
        {
            // The panel opens without hiding the current one, and with the pop-in tween.
            gameSceneManager.instance.showPanel(guiziPath, false, true);
        }
    }

    //物品都拿走后检查是否完成
    public void OtherCheck()
    {
        if (GetCanOp())
        {
            onOpen();
        }
    }
}
