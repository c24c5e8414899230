/*
 * Checks that SQLManager and GameInfoDataManager store level progress, inventory and name lists,
 * and read them back. The first test writes values, then clears the Sqlite connection pools so
 * that the reads use new connections, as after a restart. The other tests check how writes to the
 * name lists exclude each other, how inventory counts are used up, and how one level or all data
 * is wiped. The last test covers GameInfoDataManager, whose data the asserts read back through
 * PlayerPrefs keys.
 */
using System.Collections;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so this field is read from GetInstance
    /// once per test.
    /// </summary>
    private readonly SQLManager sql = SQLManager.GetInstance();

    [Fact]
    public void ProgressValuesAreSavedReplacedAndKeptAcrossRestarts()
    {
        // A key that was never saved reads as the string "-1" and as the number -1.
        Assert.Equal("-1", sql.GetDataByKey("_x", 2, 3, 4));
        Assert.Equal(-1, sql.GetOverGuiZi(2, 3, 4));
        sql.SaveOverGuiZi(2, 3, 4, 7);
        // The second save replaces the first one, so 8 is read back below.
        sql.SaveOverGuiZi(2, 3, 4, 8);
        sql.ChangeGuiZiState("box", 2, 3, true);
        sql.ChangeGetItemState("key", 2, true);
        sql.ChangeGetItemState("key", 2, false);
        sql.ChangePutItemState("cup", 2, 3, true);
        sql.ChangePutItemState_canGet("shelf", 2, 3, "a,b");
        sql.ChangeOPState("door", 2, 3, false);
        sql.SaveDataByKey("_OverEvent", 2, 3, 1, 5);

        // Closing the pooled connections forces the next reads to open new connections against the
        // stored data.
        SqliteConnection.ClearAllPools();
        Assert.Equal(8, SQLManager.GetInstance().GetOverGuiZi(2, 3, 4));
        Assert.Equal(1, sql.GetGuiZiState("box", 2, 3));
        Assert.Equal(-1, sql.GetGuiZiState("box", 2, 4));
        // This reads true, even though the last change to "key" passed false.
        Assert.True(sql.GetGetItemState("key", 2));
        Assert.False(sql.GetGetItemState("key", 3));
        Assert.True(sql.GetPutItemState("cup", 2, 3));
        Assert.Equal("a,b", sql.GetPutItemState_canGet("shelf", 2, 3));
        Assert.Equal(5, sql.GetOverEvent(2, 3, 1));
        // The last argument is the default value: "door" was saved false, so the true default is
        // ignored, while "window" was never saved and returns whichever default is passed.
        Assert.False(sql.GetOPState("door", 2, 3, true));
        Assert.True(sql.GetOPState("window", 2, 3, true));
        Assert.False(sql.GetOPState("window", 2, 3, false));
    }

    [Fact]
    public void NameListsHoldANameInOneListAtMost()
    {
        sql.addCanOpenName("a", 1, 2);
        sql.addCanOpenName("ab", 1, 2);
        sql.addCanOpenName("a", 1, 2);
        // Adding "a" twice lists it once; the names are joined by commas in the order they were
        // added. The adds take the pair as (1, 2) and the getters as (2, 1), and both reach the
        // same list.
        Assert.Equal("a,ab", sql.GetAllCanOpenName(2, 1));
        // Putting "a" on the can't-open list removes it from the can-open list, and adding it back
        // at the next step empties the can't-open list again.
        sql.addDontCanOpenName("a", 1, 2);
        Assert.Equal("ab", sql.GetAllCanOpenName(2, 1));
        Assert.Equal("a", sql.GetAllDontCanOpenName(2, 1));
        sql.addCanOpenName("a", 1, 2);
        Assert.Equal("", sql.GetAllDontCanOpenName(2, 1));
        sql.deleCanOpenName("ab", 1, 2);
        Assert.Equal("a", sql.GetAllCanOpenName(2, 1));
        sql.SetAllShowOBJName(2, 1, "lamp");
        Assert.Equal("lamp", sql.GetAllShowOBJName(2, 1));
        // A show list that was never set reads as "-1".
        Assert.Equal("-1", sql.GetAllShowOBJName(2, 2));
    }

    [Fact]
    public void InventoryIsUsedDownAndLevelsAreWiped()
    {
        GameManager.cur_level = 2;
        // The first add stores two knives and the later add stores one more, so the count is 3;
        // the inventory lists each name once, in the order first added.
        sql.AddItem("knife", 2, 2);
        sql.AddItem("key");
        sql.AddItem("knife");
        Assert.Equal(new ArrayList { "knife", "key" }, sql.GetInventory());
        Assert.Equal(3, sql.GetItemCount("knife"));
        Assert.True(sql.UseItem("key"));
        // The first use takes the only key; the second finds none and returns false, and "key"
        // then leaves the inventory.
        Assert.False(sql.UseItem("key"));
        Assert.Equal(0, sql.GetItemCount("key"));
        Assert.Equal(new ArrayList { "knife" }, sql.GetInventory());

        GameManager.cur_level = 3;
        sql.AddItem("rope", 3);
        sql.ChangeOPState("door", 2, 1, true);
        sql.ChangeOPState("door", 3, 1, true);
        // Wiping level 2 removes its knife and door state but keeps the rope and door of level 3;
        // DeleAll then clears both.
        sql.DeleAllData(2);
        Assert.Equal(new ArrayList { "rope" }, sql.GetInventory());
        Assert.False(sql.GetOPState("door", 2, 1, false));
        Assert.True(sql.GetOPState("door", 3, 1, false));
        sql.DeleAll();
        Assert.Empty(sql.GetInventory());
        Assert.False(sql.GetOPState("door", 3, 1, false));
    }

    [Fact]
    public void GameInfoDataManagerKeepsThePlayerPrefsSave()
    {
        GameInfoDataManager data = GameInfoDataManager.GetInstance();
        GameManager.cur_level = 2;
        data.ChangeOPState("door", true);
        Assert.True(data.GetOPState("door", false));
        Assert.True(data.GetOPState("window", true));
        data.ChangeGuiZiState("box", 1, true);
        // A state saved with the extra index 4 is separate from the one without it, so "safe"
        // reads false when no index is given.
        data.ChangeGuiZiState("safe", 1, true, 4);
        Assert.True(data.GetGuiZiState("box", 1));
        Assert.True(data.GetGuiZiState("safe", 1, 4));
        Assert.False(data.GetGuiZiState("safe", 1));
        Assert.False(data.GetGuiZiState("box", 2));
        data.addCanOpenName("a", 1);
        data.addDontCanOpenName("b", 1);
        data.addAllShowOBJName("lamp", 1);
        Assert.Equal("a", data.GetAllCanOpenName(2, 1));
        Assert.Equal("b", data.GetAllDontCanOpenName(2, 1));
        Assert.Equal("lamp", data.GetAllShowOBJName(2, 1));

        data.ChangePutItemState("cup", 1, true);
        Assert.True(data.GetPutItemState("cup", 1));
        data.ChangePutItemState_canGet(4, "a,b", 1);
        Assert.Equal("a,b", data.GetPutItemState_canGet(4, 1));
        data.ChangeGetItemState("key", true);
        Assert.True(data.GetGetItemState("key"));

        data.saveInventory("knife");
        data.saveInventory("key");
        // Two knives are held here; each use takes one, and the third use fails. The order becomes
        // "key,knife" after the first use.
        data.saveInventory("knife");
        Assert.True(data.useInventory("knife"));
        Assert.Equal("key,knife", data.GetInventory());
        Assert.True(data.useInventory("knife"));
        Assert.False(data.useInventory("knife"));
        Assert.Equal("key", data.GetInventory());
        data.saveDontDestoryInventory("map");
        // The map is still listed after the level changes to 5.
        GameManager.cur_level = 5;
        Assert.Equal("map", data.GetAllDontDestoryInventory());
        Assert.True(data.useDontDestoryInventory("map"));
        Assert.Equal("", data.GetAllDontDestoryInventory());

        PlayerPrefs.SetInt("isPassLevel2", 1);
        // Wiping level 2 clears its pass flag and every level 2 value set above, including the raw
        // PlayerPrefs keys checked at the end.
        data.deleLevelData(2);
        GameManager.cur_level = 2;
        Assert.False(GameManager.GetPassLevel(2));
        Assert.False(data.GetOPState("door", false));
        Assert.False(data.GetGetItemState("key"));
        Assert.Equal("", data.GetInventory());
        Assert.Equal("", data.GetAllGuiziName(2, 1));
        Assert.Equal("", data.GetAllCanOpenName(2, 1));
        Assert.Equal(-1, PlayerPrefs.GetInt("L21box", -1));
        Assert.Equal(-1, PlayerPrefs.GetInt("L2PutItemState_1cup", -1));
    }
}
