/*
 * Stores per-level, per-scene game progress through the SQLiteTT singleton, behind a Unity
 * component that is created on first use. Each keyed record gets its key from "L", level, scene, a
 * key name and an index, and is saved as that same key followed by '|' and the value. Readers
 * split the stored text on '|' and treat "-1" as no record. Typed wrappers for GuiZi, item, event
 * and OP states sit on top of SaveDataByKey and GetDataByKey. The can-open and can't-open name
 * lists are comma-separated strings kept apart from each other, and the inventory calls pass
 * straight through to SQLiteTT.
 */
using UnityEngine;
using System;
using System.Collections;

using SQLiter; 


public class SQLManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance, assigned only inside GetInstance.
    /// </summary>
    private static SQLManager instance = null;
    /// <summary>
    /// On first call, creates a GameObject named "SQLManager" and adds this component to it. A
    /// SQLManager added any other way does not set instance, so this call would still create
    /// another one.
    /// </summary>
    public static SQLManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            go.name = "SQLManager";

            instance = go.AddComponent(typeof(SQLManager)) as SQLManager;
        }
        return instance;
    }


    void Start()
    {
    }

    /// <summary>
    /// The key is "L", level, scene, key and index joined together. For example, level 1, scene 2,
    /// key "_OverGuiZi" and index 3 give "L12_OverGuiZi3". The stored text repeats that key, then
    /// '|' and the value as decimal text, so 5 is saved as "L12_OverGuiZi3|5".
    /// </summary>
    public void SaveDataByKey(string key, int level, int scene, int index, int value = 0)
    {
        string sValue = string.Empty;
        if (value == 0)
            sValue = "0";
        else
            sValue = "" + value + string.Empty;

        SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + sValue);
    }
    /// <summary>
    /// Uses the same key and layout as the int overload, with the string stored unchanged after the
    /// '|'.
    /// </summary>
    public void SaveDataByKey(string key, int level, int scene, int index, string value)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + value);
    }

    /// <summary>
    /// Passes "-1" through as the no-record marker. Otherwise it returns the second '|' field, so a
    /// value that holds its own '|' comes back only up to that character.
    /// </summary>
    public string GetDataByKey(string key, int level, int scene, int index)
    {
        string res = SQLiteTT.Instance.GetValue("L" + level + scene + key + index);
        if (res == "-1")
            return res;
        else
        {
            string[] strr = res.Split('|');
            return strr[1];
        }
    }


    //存档溢出柜子
    public void SaveOverGuiZi(int level, int scene, int index, int value)
    {

        SaveDataByKey("_OverGuiZi", level, scene, index, value);
    }
    //获取溢出柜子
    public int GetOverGuiZi(int level, int scene, int index)
    {
        // "-1" comes back as -1, and any other text must parse as an int, or int.Parse throws.
        string res = GetDataByKey("_OverGuiZi", level, scene, index);
        if (res == "-1")
            return -1;
        else
        {
            return int.Parse(res);
        }
    }

    //更改柜子的开关状态
    public void ChangeGuiZiState(string guiziName, int level, int scene, bool open)
    {
        // Open is stored as 1 and closed as 0, always at index 0, so there is one record per GuiZi
        // name for each level and scene.
        if (open)
        {
            SaveDataByKey("_GuiZiState_" + guiziName, level, scene, 0, 1);
        }
        else
        {
            SaveDataByKey("_GuiZiState_" + guiziName, level, scene, 0, 0);
        }
    }
    //获取柜子的开关状态
    public int GetGuiZiState(string guiziName, int level, int scene)
    {
        string res = GetDataByKey("_GuiZiState_" + guiziName, level, scene, 0);
        if (res == "-1")
        {
            return -1;
        }
        else
        {
            return int.Parse(res);
        }

    }

    //获取物品的状态
    public bool GetGetItemState(string itemName, int level)
    {
        // The record uses scene 0 and index 0, so it is kept per level only. Only "1" counts as
        // collected, and a missing record ("-1") reads as false.
        string res = GetDataByKey("_GetItemState_" + itemName, level, 0, 0);
        if (res == "1")
            return true;
        else
            return false;
    }

    //更改物品的收集状态
    public void ChangeGetItemState(string ItemName, int level, bool isGet)
    {
        // Only true writes anything; passing false leaves a saved "1" in place.
        if (isGet)
        {
            SaveDataByKey("_GetItemState_" + ItemName, level, 0, 0, 1);
        }
    }

    //溢出事件
    public int GetOverEvent(int level, int scene, int index)
    {
        // Follows the same "-1" and int.Parse rules as GetOverGuiZi.
        string res = GetDataByKey("_OverEvent", level, scene, index);
        if (res == "-1")
            return -1;
        else
        {
            return int.Parse(res);
        }
    }


    //存储放物品的可捡起状态
    public void ChangePutItemState_canGet(string keyName, int level, int scene, string allItems)
    {
        // allItems is saved verbatim at index 0 under a key that has no leading underscore.
        SaveDataByKey("PutItemState_canGet_" + keyName, level, scene, 0, allItems);
    }
    //获取放物品的可捡起状态
    public string GetPutItemState_canGet(string keyName, int level, int scene)
    {
        // Returns the saved string, or "-1" if it was never saved.
        return GetDataByKey("PutItemState_canGet_" + keyName, level, scene, 0);
    }



    //获取物品的状态
    public bool GetPutItemState(string ItemName, int level, int scene)
    {
        // True only for a stored "1"; a missing record reads as false.
        string res = GetDataByKey("_PutItemState_" + ItemName, level, scene, 0);
        if (res == "1")
            return true;
        else
            return false;
    }

    //更改物品的放置状态
    public void ChangePutItemState(string ItemName, int level, int scene, bool isPut)
    {
        if (isPut)
        {
            SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 1);
        }
        else
        {
            SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 0);
        }
    }

    public string GetAllCanOpenName(int level, int scene)
    {
        // Returns the comma-separated name list, or "-1" if it was never set.
        return GetDataByKey("AllCanOpenName", level, scene, 0);
    }
    public void SetAllCanOpenName(int level, int scene, string str)
    {
        // Builds the same key that SaveDataByKey would build for "AllCanOpenName" at index 0, so
        // GetAllCanOpenName reads it back.
        SQLiteTT.Instance.AddData("L" + level + scene + "AllCanOpenName" + 0, level, scene, "L" + level + scene + "AllCanOpenName" + 0 + "|" + str);
    }
    /// <summary>
    /// Compares whole comma-separated entries, so "A1" is not found in "A10,B". An empty list
    /// string splits into one empty entry, which matches only an empty key.
    /// </summary>
    public static bool isContainsValue(string list, string key)
    {
        string[] strArr = list.Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            if (strArr[i] == key)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Parameters come scene first, then level, the reverse of the getters. The name is first
    /// removed from the can't-open list, so these methods keep a name in at most one of the two
    /// lists. It is then appended unless already present, so "A,B" plus "C" becomes "A,B,C".
    /// </summary>
    public void addCanOpenName(string CanOpen, int sceneIndex, int levelIndex)
    {
        deleDontCanOpenName(CanOpen, sceneIndex, levelIndex);
        string allCanOpenName = GetAllCanOpenName(levelIndex, sceneIndex);
        if (allCanOpenName != "-1")
        {
            if (!isContainsValue(allCanOpenName, CanOpen))
                allCanOpenName += "," + CanOpen;
        }
        else
        {
            //第一次
            allCanOpenName = CanOpen;
        }
        SetAllCanOpenName(levelIndex, sceneIndex, allCanOpenName);
    }
    /// <summary>
    /// Drops every entry equal to key and rejoins the rest with commas. For example, ["A","B","A"]
    /// without "A" gives "B", and removing the only entry gives an empty string.
    /// </summary>
    private string deleKeyAndRegroup(string[] arr, string key)
    {
        string resStr = string.Empty;
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] == key)
                continue;
            else
            {
                if (resStr != string.Empty)
                    resStr += "," + arr[i];
                else
                    resStr = arr[i];
            }
        }
        return resStr;
    }

    /// <summary>
    /// Writes only when the list exists and holds the name. An emptied list is saved as empty text,
    /// not as "-1".
    /// </summary>
    public void deleCanOpenName(string CanOpen, int sceneIndex, int levelIndex)
    {
        string allCanOpenName = GetAllCanOpenName(levelIndex, sceneIndex);
        if (allCanOpenName != "-1" && isContainsValue(allCanOpenName, CanOpen))
        {
            string[] strArr = allCanOpenName.Split(',');
            allCanOpenName = deleKeyAndRegroup(strArr, CanOpen);
            SetAllCanOpenName(levelIndex, sceneIndex, allCanOpenName);
        }
    }

    public string GetAllDontCanOpenName(int level, int scene)
    {
        return GetDataByKey("AllDontCanOpenName", level, scene, 0);
    }
    public void SetAllDontCanOpenName(int level, int scene, string str)
    {
        // Same key layout as SetAllCanOpenName, under "AllDontCanOpenName".
        SQLiteTT.Instance.AddData("L" + level + scene + "AllDontCanOpenName" + 0, level, scene, "L" + level + scene + "AllDontCanOpenName" + 0 + "|" + str);
    }




    /// <summary>
    /// Mirror of deleCanOpenName for the can't-open list, with the same scene-then-level parameter
    /// order.
    /// </summary>
    public void deleDontCanOpenName(string DontCanOpen, int sceneIndex, int levelIndex)
    {
        string allDontCanOpenName = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (allDontCanOpenName != "-1" && isContainsValue(allDontCanOpenName, DontCanOpen))
        {
            string[] strArr = allDontCanOpenName.Split(',');
            allDontCanOpenName = deleKeyAndRegroup(strArr, DontCanOpen);
            SetAllDontCanOpenName(levelIndex, sceneIndex, allDontCanOpenName);
        }
    }

    /// <summary>
    /// Mirror of addCanOpenName: it clears the name from the can-open list first, then adds it to
    /// the can't-open list, creating the list with this single name when none exists.
    /// </summary>
    public void addDontCanOpenName(string DontCanOpen, int sceneIndex, int levelIndex)
    {
        deleCanOpenName(DontCanOpen, sceneIndex, levelIndex);
        string allDontCanOpenName = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (allDontCanOpenName != "-1")
        {
            if (!isContainsValue(allDontCanOpenName, DontCanOpen))
            {
                allDontCanOpenName += "," + DontCanOpen;

            }


        }
        else
        {
            //第一次创建
            allDontCanOpenName = DontCanOpen;
        }
        SetAllDontCanOpenName(levelIndex, sceneIndex, allDontCanOpenName);
    }




    public string GetAllShowOBJName(int level, int scene)
    {
        // Returns the stored list, or "-1" when it was never set.
        return GetDataByKey("AllShowOBJName", level, scene, 0);
    }
    public void SetAllShowOBJName(int level, int scene, string str)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + "AllShowOBJName" + 0, level, scene, "L" + level + scene + "AllShowOBJName" + 0 + "|" + str);
    }
    public ArrayList GetInventory()
    {
        return SQLiteTT.Instance.GetAllInventory();
    }
    public void AddItem(string itemName, int level = 1, int times = 1)
    {
        SQLiteTT.Instance.Add_inventoryItem(itemName, level, times);
    }

    /// <summary>
    /// Returns SQLiteTT's result unchanged.
    /// </summary>
    public bool UseItem(string itemName)
    {
        return SQLiteTT.Instance.UseItem(itemName);
    }



    public int GetItemCount(string itemName)
    {
        return SQLiteTT.Instance.GetItemCount(itemName);
    }

    public void ChangeOPState(string opName, int level, int scene, bool open)
    {
        if (open)
        {
            SaveDataByKey("OP" + opName, level, scene, 0, 1);
        }
        else
        {
            SaveDataByKey("OP" + opName, level, scene, 0, 0);
        }
    }
    /// <summary>
    /// "1" gives true, a missing record gives Def, and "0" or any other text gives false.
    /// </summary>
    public bool GetOPState(string opName, int level, int scene, bool Def)
    {
        string res = GetDataByKey("OP" + opName, level, scene, 0);
        if (res == "1")
            return true;
        else if (res == "-1")
        {
            if (Def)
                return true;
            else
                return false;
        }
        else if (res == "0")
        {

            return false;
        }
        else
            return false;
    }





    public void DeleAllData(int level)
    {
        // Deletion is handed to SQLiteTT, scoped by level only.
        SQLiteTT.Instance.DeleteAllTableInfo(level);
    }

    public void DeleAll()
    {
        SQLiteTT.Instance.DeleteAll();
    }
}
