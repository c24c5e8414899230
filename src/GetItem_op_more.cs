/*
 * Pick-up panel with up to three tappable items, each under its own mask, chosen by itemCount.
 * Start hides any item already stored as taken for this level and may slide the "move/1" piece to
 * endPositing. A tap hides the item, passes its "itemGet" node to the scene manager with a use
 * count of 1, records the pickup and calls check. Once all three slots are inactive, check slides
 * the piece back or waits 0.5 s before heid runs OtherCheck; it may also use up a named inventory
 * item.
 */
using DG.Tweening;
using UnityEngine;

public class GetItem_op_more : baseGuizi
{
    private Transform item1;
    private Transform showItemGet1;

    private Transform item2;
    private Transform showItemGet2;

    private Transform item3;
    private Transform showItemGet3;

    public int itemCount;
    public string GetItemName1;
    public string GetItemName2;
    public string GetItemName3;
    public bool dontDestoryItemByLoad1;
    public bool dontDestoryItemByLoad2;
    public bool dontDestoryItemByLoad3;

    public bool move;
    public Vector3 endPositing;
    public string destoryItemName;

    public string itemPathInscene;

    private void Start()
    {
        item1 = transform.Find("mask/item");
        showItemGet1 = transform.Find("itemGet");
        item2 = transform.Find("mask1/item");
        showItemGet2 = transform.Find("itemGet1");
        item3 = transform.Find("mask2/item");
        showItemGet3 = transform.Find("itemGet2");

        // An itemCount of 1 hides slots 2 and 3, and 2 hides slot 3. Any other value keeps all
        // three. The hidden slots then count as taken in check.
        if (itemCount == 1)
        {
            item2.gameObject.SetActive(false);
            item3.gameObject.SetActive(false);
        }
        else if (itemCount == 2)
        {
            item3.gameObject.SetActive(false);
        }

        // The "itemGet" display nodes start hidden; they are handed to the scene manager when
        // their item is picked up.
        showItemGet1.gameObject.SetActive(false);
        showItemGet2.gameObject.SetActive(false);
        showItemGet3.gameObject.SetActive(false);
        NewEventInterface.AddOnEvent(item1, Click, "onClick");
        NewEventInterface.AddOnEvent(item2, Click, "onClick");
        NewEventInterface.AddOnEvent(item3, Click, "onClick");

        if (move)
        {
            transform.Find("move/1").DOLocalMove(endPositing, 0.5f);
        }

        // An empty name leaves the slot's scene visibility. Otherwise the item is visible only
        // while the stored state says it has not been taken in this level.
        if (GetItemName1 != string.Empty)
        {
            item1.gameObject.SetActive(!SQLManager.GetInstance().GetGetItemState(GetItemName1, LevelInGame));
        }

        if (GetItemName2 != string.Empty)
        {
            item2.gameObject.SetActive(!SQLManager.GetInstance().GetGetItemState(GetItemName2, LevelInGame));
        }

        if (GetItemName3 != string.Empty)
        {
            item3.gameObject.SetActive(!SQLManager.GetInstance().GetGetItemState(GetItemName3, LevelInGame));
        }
    }

    private void heid()
    {
        // Completion here only runs the base class's OtherCheck; this object is neither hidden nor
        // followed by another object.
        OtherCheck();
    }

    private void Click(Transform tr)
    {
        // Every branch hides the tapped item, gives it to the inventory with a fixed use count of
        // 1, stores taken=true for this level, then tests completion.
        if (tr == item1)
        {
            item1.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet1, GetItemName1, dontDestoryItemByLoad1, 1);
            SQLManager.GetInstance().ChangeGetItemState(GetItemName1, LevelInGame, true);
            check(GetItemName1);
        }
        else if (tr == item2)
        {
            item2.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet2, GetItemName2, dontDestoryItemByLoad2, 1);
            SQLManager.GetInstance().ChangeGetItemState(GetItemName2, LevelInGame, true);
            check(GetItemName2);
        }
        else if (tr == item3)
        {
            item3.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet3, GetItemName3, dontDestoryItemByLoad3, 1);
            SQLManager.GetInstance().ChangeGetItemState(GetItemName3, LevelInGame, true);
            check(GetItemName3);
        }
    }

    /// <summary>
    /// Timer callback; the id and payload are ignored.
    /// </summary>
    private void doHeid(int id, object obj)
    {
        heid();
    }

    private void check(string itemName)
    {
        if (itemPathInscene != string.Empty)
        {
            // Uses the same path rule as the scene object lookup: itemPathInscene plus the item
            // name, for example "props/" and "coin" give "props/coin". A missing object only logs
            // the path.
            Transform tr = CallObj.transform.Find(itemPathInscene + itemName);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                print("请添加item物体--" + itemPathInscene + itemName);
            }
        }

        // The panel completes only when all three slots are inactive, whether they were tapped or
        // hidden by itemCount.
        bool over = !item1.gameObject.activeSelf && !item2.gameObject.activeSelf && !item3.gameObject.activeSelf;
        if (over)
        {
            if (move)
            {
                // heid runs through OnKill after the 0.5 s slide back to the local origin.
                transform.Find("move/1").DOLocalMove(new Vector3(0, 0, 0), 0.5f).OnKill(heid);
            }
            else
            {
                timerManager.GetInstance().addTimer(0.5f, doHeid);
            }


            if (destoryItemName != string.Empty)
            {
                gameSceneManager.instance.useItem(destoryItemName, true);
            }
        }
    }
}
