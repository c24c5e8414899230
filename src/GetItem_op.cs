/*
 * Pick-up panel with one or two tappable items, each under its own mask, that the player collects
 * into the inventory. Start hides any item already stored as taken for this level, may slide the
 * "move/1" piece to endPositing, and may collect the first item at once. Each tap hides the item,
 * passes its "itemGet" node to the scene manager, records the pickup and calls check. check hides
 * the matching object under CallObj and, once both slots are empty, either slides the piece back
 * or waits 0.5 s before heid runs. heid queues hiding this object, enables a follow-up object and
 * runs OtherCheck.
 */
using DG.Tweening;
using UnityEngine;

public class GetItem_op : baseGuizi
{
    private Transform item1;
    private Transform showItemGet1;

    private Transform item2;
    private Transform showItemGet2;

    public int itemCount;
    public string GetItemName1;
    public string GetItemName2;
    public bool dontDestoryItemByLoad1;
    public bool dontDestoryItemByLoad2;

    public bool move;
    public Vector3 endPositing;
    public string destoryItemName;

    public string itemPathInscene;

    public bool AotoGetItem1;

    public int item1UseTimes;

    public int item2UseTimes;

    private void Start()
    {
        // A use count of 0 means unset and becomes 1; the same rule applies to item2UseTimes
        // below.
        if (item1UseTimes == 0)
        {
            item1UseTimes = 1;
        }

        if (item2UseTimes == 0)
        {
            item2UseTimes = 1;
        }

        GetOBJ();
        item1 = transform.Find("mask/item");
        showItemGet1 = transform.Find("itemGet");
        item2 = transform.Find("mask1/item");
        showItemGet2 = transform.Find("itemGet1");

        // With a single item the second slot is hidden, and check reads a hidden slot as already
        // taken, so collecting item1 alone completes the panel.
        if (itemCount == 1)
        {
            item2.gameObject.SetActive(false);
        }

        showItemGet1.gameObject.SetActive(false);
        showItemGet2.gameObject.SetActive(false);

        NewEventInterface.AddOnEvent(item1, Click, "onClick");
        NewEventInterface.AddOnEvent(item2, Click, "onClick");

        if (move)
        {
            transform.Find("move/1").DOLocalMove(endPositing, 0.5f);
        }

        // An empty name leaves the scene's own visibility. Otherwise the item is visible only
        // while the stored state says it has not been taken in this level.
        if (GetItemName1 != string.Empty)
        {
            item1.gameObject.SetActive(!SQLManager.GetInstance().GetGetItemState(GetItemName1, LevelInGame));
        }

        if (GetItemName2 != string.Empty)
        {
            item2.gameObject.SetActive(!SQLManager.GetInstance().GetGetItemState(GetItemName2, LevelInGame));
        }

        // Goes through the same Click path as a tap, so the pickup is given to the inventory and
        // stored exactly as if the player had touched it.
        if (AotoGetItem1)
        {
            Click(item1);
        }
    }

    /// <summary>
    /// Has the timer-callback shape (id, payload) used with addTimer in this file; both arguments
    /// are ignored and item1 is collected.
    /// </summary>
    private void autoGetItem(int id, object obj)
    {
        Click(item1);
    }

    //当物体拿走后
    private void heid()
    {
        // Unity's == reports a destroyed object as null, so a delayed call that arrives after this
        // component is gone stops here.
        if (transform == null)
        {
            return;
        }

        if (完成后是否隐藏自己)
        {
            // This gameObject is passed as the timer payload; callbc deactivates it about 1 s
            // later.
            timerManager.GetInstance().addTimer(1f, callbc, gameObject);
        }

        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.gameObject.SetActive(true);
        }

        OtherCheck();
    }

    private void callbc(int id, object obj)
    {
        // The payload is cast back to GameObject. Any exception from the cast or from SetActive is
        // swallowed, and the callback ends quietly.
        try
        {
            if (obj != null)
            {
                ((GameObject)obj).SetActive(false);
            }
        }
        catch
        {
        }
    }

    private void Click(Transform tr)
    {
        // Each branch runs in the same order: hide the tapped item, hand it to the inventory with
        // its display node and use count, store taken=true for this level, then test whether the
        // panel is complete.
        if (tr == item1)
        {
            item1.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet1, GetItemName1, dontDestoryItemByLoad1, item1UseTimes);
            SQLManager.GetInstance().ChangeGetItemState(GetItemName1, LevelInGame, true);
            check(GetItemName1);
        }
        else if (tr == item2)
        {
            item2.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet2, GetItemName2, dontDestoryItemByLoad2, item2UseTimes);
            SQLManager.GetInstance().ChangeGetItemState(GetItemName2, LevelInGame, true);
            check(GetItemName2);
        }
    }

    private void doHeid(int id, object obj)
    {
        heid();
    }

    private void check(string itemName)
    {
        if (itemPathInscene != string.Empty)
        {
            // The scene object's path is itemPathInscene joined to the item name. For example,
            // "props/" and "key" give "props/key". If no such object exists, a message naming
            // CallObj and the path is logged.
            Transform tr = CallObj.transform.Find(itemPathInscene + itemName);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                print("请添加item物体--" + CallObj.name + "---" + itemPathInscene + itemName);
            }
        }

        // activeSelf ignores the parents, so a slot counts as emptied only when its own flag is
        // off. This covers both tapped items and the slot hidden for itemCount 1.
        bool over = !item1.gameObject.activeSelf && !item2.gameObject.activeSelf;
        if (over)
        {
            if (move)
            {
                // heid runs through OnKill once the 0.5 s slide back to the local origin ends.
                transform.Find("move/1").DOLocalMove(new Vector3(0, 0, 0), 0.5f).OnKill(heid);
            }
            else
            {
                timerManager.GetInstance().addTimer(0.5f, doHeid);
            }

            if (destoryItemName != string.Empty)
            {
                // When set, a named inventory item is used up as the panel completes.
                gameSceneManager.instance.useItem(destoryItemName, true);
            }
        }
    }
}
