/*
 * Manages the level scene's item bar and forwards panel calls to PanelManager. Awake finds the
 * items child, and Start adds one slot for each name that SQLManager reports. getItem saves the
 * item, shows a preview briefly and adds a slot. Clicking a slot selects it, and useItem spends
 * one use and can drop the slot at zero. selectOBJ is the selection that baseGuizi.GetCanOp reads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡场景管理：面板切换交给 PanelManager；物品栏（子物体 items）里每个物品一个格子，点击格子选中物品。
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance;

    private Transform itemsBar;
    private GameObject selectOBJ;

    void Awake()
    {
        instance = this;
        // addSlot works under itemsBar, so the object needs a child named items.
        itemsBar = transform.Find("items");
    }

    void Start()
    {
        //读取背包
        foreach (string itemName in SQLManager.GetInstance().GetInventory())
        {
            addSlot(itemName);
        }
    }

    public void showPanel(string name, bool hideCurrent, bool anim)
    {
        PanelManager.GetInstance().showPanel(name, hideCurrent, anim);
    }

    public void lastPanel(bool destroy, bool anim)
    {
        PanelManager.GetInstance().lastPanel(destroy, anim);
    }

    /// <summary>
    /// Puts the item in the inventory with useTimes uses and shows showItem for a second.
    /// </summary>
    public void getItem(Transform showItem, string itemName, bool dontDestroy, int useTimes)
    {
        SQLManager.GetInstance().AddItem(itemName, GameManager.cur_level, useTimes);
        if (dontDestroy)
        {
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName);
        }
        if (showItem != null)
        {
            showItem.gameObject.SetActive(true);
            // The timer callback checks showItem again, because the object may be destroyed within
            // that second.
            timerManager.GetInstance().addTimer(1f, delegate (int id, object obj)
            {
                if (showItem != null)
                {
                    showItem.gameObject.SetActive(false);
                }
            });
        }
        // addSlot returns early when a slot with that name exists, so more uses of an item keep a
        // single slot.
        addSlot(itemName);
    }

    private void addSlot(string itemName)
    {
        if (itemsBar.Find(itemName) != null)
        {
            return;
        }
        GameObject slot = PanelManager.GetInstance().LoadOther("Prefabs/public/item", itemsBar);
        slot.name = itemName;
        // Example: item key on level 2 loads the sprite item2/key; when no sprite is found, the
        // prefab's image stays.
        Sprite sprite = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (sprite != null)
        {
            slot.GetComponent<Image>().sprite = sprite;
        }
        // The default "onClick" kind attaches a click listener to the slot.
        NewEventInterface.AddOnEvent(slot.transform, seleItem);
    }

    private void seleItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        selectOBJ = tr.gameObject;
    }

    //选中的物品格子，没有选中返回 null
    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    //使用一次物品，次数用完后移除格子
    public void useItem(string itemName, bool removeSlot)
    {
        SQLManager.GetInstance().UseItem(itemName);
        if (removeSlot && SQLManager.GetInstance().GetItemCount(itemName) == 0)
        {
            Transform slot = itemsBar.Find(itemName);
            if (slot != null)
            {
                // The selection is cleared first so GetSelectOBJ never returns a destroyed slot.
                if (selectOBJ == slot.gameObject)
                {
                    selectOBJ = null;
                }
                // DestroyImmediate removes the slot at once, so a Find or addSlot with the same
                // name in this frame no longer sees it.
                DestroyImmediate(slot.gameObject);
            }
        }
    }
}
