/*
 * Drives the level scene end to end through gameSceneManager. Each test builds a panel tree with
 * LevelScene, Tree and Make, attaches the game's panel scripts, sets their fields, then taps,
 * advances time with Run and asserts which panels and children are active. The
 * gameSceneManager.instance, SQLManager and PanelManager singletons carry state from step to step.
 * As a result, items taken, states saved and panels shown earlier in a test decide what later
 * steps see. Several asserts only hold after the Run that follows a showPanel or a tap.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>A room panel's script: counts the openOverMethod a close-up sends it.</summary>
    private class Room : MonoBehaviour
    {
        /// <summary>
        /// Goes up by one per call to opened. CloseUpsShowTheirChildrenBySavedState expects 1 after
        /// the first close-up finishes and 2 after the event close-up.
        /// </summary>
        public int overs;
        /// <summary>
        /// Nothing shown calls this directly. The close-ups reach it through openOverMethod =
        /// "opened", and the asserts on overs count those calls.
        /// </summary>
        private void opened() { overs++; }
    }

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child counts as shown by its own flag even
    /// while a parent panel is hidden.
    /// </summary>
    private static bool Shown(Transform panelRoot, string name) { return panelRoot.Find(name).gameObject.activeSelf; }

    private static void SelectItem(string name)
    {
        // GameObject.Find returns null for a slot that is not there, so getItem must have added
        // the item first or .transform throws. Tapping the slot is how these tests select an item.
        Tap(GameObject.Find("gameSceneManager/items/" + name).transform);
    }

    [Fact]
    public void LoadSceneOpensARoomAndReturnButtonsGoBack()
    {
        // room1 is where the door sits; the door's loadScene is expected to swap it for room2.
        Transform panels = LevelScene("room1", "room2", "closeup", "event", "look", "zhi", "sui");
        GameObject door = Make("door", panels.Find("room1"));
        // The door stays inactive while sceneName is set. Unity defers Awake and OnEnable on an
        // inactive object, so loadScene only starts once SetActive(true) below runs, with room2
        // already filled in.
        door.SetActive(false);
        door.AddComponent<loadScene>().sceneName = "room2";
        Tree(panels.Find("closeup"), null, "return");
        panels.Find("closeup").gameObject.AddComponent<guiziContl>();
        Tree(panels.Find("event"), null, "return", "root");
        panels.Find("event").gameObject.AddComponent<Image>();
        panels.Find("event").gameObject.AddComponent<Event_guiziContl>();
        foreach (string name in new[] { "look", "zhi" })
        {
            Tree(panels.Find(name), typeof(Image), "return", "image");
            panels.Find(name).gameObject.AddComponent<Image>();
        }
        panels.Find("look").gameObject.AddComponent<common_show_look>();
        panels.Find("zhi").gameObject.AddComponent<common_show_zhi>();
        Tree(panels.Find("sui"), null, "return11", "root/piece1", "key");
        // piece1's name contains ContainsName "piece", and it starts hidden.
        panels.Find("sui/root/piece1").gameObject.SetActive(false);
        panels.Find("sui").gameObject.AddComponent<event_sui>().ContainsName = "piece";
        // Each item gets its own sprite under item1/<item name>. Showing look twice with different
        // selections checks that the image follows the current selection each time.
        Sprite look = new Sprite(), look2 = new Sprite();
        Host.AddAsset("item1/LookItem1", look);
        Host.AddAsset("item1/LookItem2", look2);
        gameSceneManager.instance.getItem(null, "LookItem1", false, 1);
        gameSceneManager.instance.getItem(null, "LookItem2", false, 1);

        door.SetActive(true);
        Run(0.5f);
        Assert.False(Shown(panels, "room1"));
        Assert.True(Shown(panels, "room2"));
        // room2 is expected back at full scale once shown.
        Assert.Equal(Vector3.one, panels.Find("room2").localScale);

        gameSceneManager.instance.showPanel("closeup", false, true);
        Run(0.5f);
        // Unlike event, look and zhi below, the close-up is expected hidden straight after its
        // return tap, with no Run in between.
        Tap(panels.Find("closeup/return"));
        Assert.False(Shown(panels, "closeup"));

        gameSceneManager.instance.showPanel("event", false, false);
        Run(0.5f);
        // After 0.5 s the event backdrop's alpha is expected at 0.7, compared to three decimal
        // places.
        Assert.Equal(0.7f, panels.Find("event").GetComponent<Image>().color.a, 3);
        Tap(panels.Find("event/return"));
        // The event panel needs a further 0.3 s after return before it counts as hidden.
        Run(0.3f);
        Assert.False(Shown(panels, "event"));

        SelectItem("LookItem1");
        gameSceneManager.instance.showPanel("look", false, false);
        Run(0.5f);
        Assert.Same(look, panels.Find("look/image").GetComponent<Image>().sprite);
        Tap(panels.Find("look/return"));
        Run(0.3f);
        Assert.False(Shown(panels, "look"));
        SelectItem("LookItem2");
        gameSceneManager.instance.showPanel("look", false, false);
        Run(0.5f);
        Assert.Same(look2, panels.Find("look/image").GetComponent<Image>().sprite);
        Tap(panels.Find("look/return"));
        Run(0.3f);

        gameSceneManager.instance.showPanel("zhi", false, false);
        Run(0.5f);
        Tap(panels.Find("zhi/return"));
        Run(0.3f);
        // zhi is closed first, then sui is shown. A single tap on return11 must leave both hidden
        // and room2 in view, with two entries left on the panel stack.
        gameSceneManager.instance.showPanel("sui", false, false);
        Run(0.1f);
        Tap(panels.Find("sui/return11"));
        Assert.False(Shown(panels, "zhi") || Shown(panels, "sui"));
        Assert.True(Shown(panels, "room2"));
        Assert.Equal(2, PanelManager.GetInstance().panelStack.Count);
    }

    [Fact]
    public void CloseUpsShowTheirChildrenBySavedState()
    {
        Transform panels = LevelScene("room1", "closeup", "event");
        Room room = panels.Find("room1").gameObject.AddComponent<Room>();
        Transform closeup = panels.Find("closeup");
        // a, b and c each carry a baseGuizi keyed by its own name; b defaults to open and c is
        // closeable.
        Tree(closeup, typeof(baseGuizi), "a", "b", "c");
        Tree(closeup, null, "return", "plain");
        closeup.Find("a").GetComponent<baseGuizi>().saveOpenInfoKey = "a";
        closeup.Find("b").GetComponent<baseGuizi>().saveOpenInfoKey = "b";
        closeup.Find("b").GetComponent<baseGuizi>().DefaultValue = true;
        closeup.Find("c").GetComponent<baseGuizi>().saveOpenInfoKey = "c";
        closeup.Find("c").GetComponent<baseGuizi>().isCanClose = true;
        guiziContl contl = closeup.gameObject.AddComponent<guiziContl>();
        contl.CallObjName = "room1";
        contl.openOverMethod = "opened";
        contl.OnEnableReInit = true;
        GameObject opener = Make("opener", closeup);
        Make("click", opener.transform);
        // The opener's tap is expected to bring a out.
        opener.AddComponent<open_guizi>().完成后要打开的OBJ = closeup.Find("a").gameObject;
        // Saves b's state as false, so b must stay hidden when shown despite DefaultValue = true.
        // Saving true further down makes b show.
        SQLManager.GetInstance().ChangeOPState("b", 1, 0, false);

        gameSceneManager.instance.showPanel("closeup", false, false);
        Run(0.1f);
        Assert.False(Shown(closeup, "a"));
        Tap(opener.transform.Find("click"));
        // a is hidden by hand after the opener's tap. Finding it shown on the next showPanel means
        // the close-up restored it from saved state rather than leaving it as it was.
        closeup.Find("a").gameObject.SetActive(false);
        Tap(closeup.Find("return"));
        gameSceneManager.instance.showPanel("closeup", false, false);
        Assert.True(Shown(closeup, "a") && Shown(closeup, "plain"));
        Assert.False(Shown(closeup, "b") || Shown(closeup, "c"));
        // c, being closeable, is expected both inactive and at zero scale.
        Assert.Equal(Vector3.zero, closeup.Find("c").localScale);
        Assert.Equal(1, room.overs);

        SQLManager.GetInstance().ChangeOPState("b", 1, 0, true);
        Tap(closeup.Find("return"));
        gameSceneManager.instance.showPanel("closeup", false, false);
        Assert.True(Shown(closeup, "b"));

        // The event close-up's safe, tapped once, must reveal gem and make a second call to
        // room1's opened.
        Transform ev = EventCloseUp(panels);
        Assert.False(Shown(ev, "root/gem"));
        Tap(ev.Find("root/safe/click"));
        Assert.True(Shown(ev, "root/gem"));
        Assert.Equal(2, room.overs);

        // A restart: a new scene on the same save.
        Host.Reset();
        // The new scene runs on the same save. Gem comes back open, and the safe, hidden after use
        // by 完成后是否隐藏自己, stays hidden.
        ev = EventCloseUp(LevelScene("room1", "event"));
        Assert.True(Shown(ev, "root/gem"));
        Assert.False(Shown(ev, "root/safe"));
    }

    /// <summary>An Event_guiziContl close-up holding a safe that opens a gem, shown once.</summary>
    private static Transform EventCloseUp(Transform panels)
    {
        Transform ev = panels.Find("event");
        // The safe defaults to open, hides itself once used and reveals gem. Gem's own baseGuizi
        // is keyed "gem", so its revealed state is saved apart from the safe's.
        Tree(ev, null, "return", "root/safe/click", "root/gem");
        open_guizi safe = ev.Find("root/safe").gameObject.AddComponent<open_guizi>();
        safe.saveOpenInfoKey = "safe";
        safe.DefaultValue = true;
        safe.完成后是否隐藏自己 = true;
        safe.完成后要打开的OBJ = ev.Find("root/gem").gameObject;
        ev.Find("root/gem").gameObject.AddComponent<baseGuizi>().saveOpenInfoKey = "gem";
        ev.gameObject.AddComponent<Image>();
        Event_guiziContl evContl = ev.gameObject.AddComponent<Event_guiziContl>();
        evContl.CallObjName = "room1";
        evContl.openOverMethod = "opened";
        gameSceneManager.instance.showPanel("event", false, false);
        Run(0.1f);
        return ev;
    }

    [Fact]
    public void ItemsTakenGoIntoTheInventoryAndStayTaken()
    {
        Transform panels = LevelScene("room1", "closeup", "drawer");
        // Scene copies of the items live under room1/items; itemPathInscene "items/" points the
        // ops there.
        Tree(panels.Find("room1"), null, "items/knife", "items/coin", "items/gem", "items/ring");
        Transform closeup = panels.Find("closeup");
        // Each slot has a mask/item to tap and an itemGet shown on taking, with suffix 1 for the
        // second slot and 2 for the third.
        Tree(closeup, null, "op/mask/item", "op/itemGet", "op/mask1/item", "op/itemGet1");
        // oldKey is put in the inventory first so destoryItemName has something to remove.
        gameSceneManager.instance.getItem(null, "oldKey", false, 1);
        GetItem_op op = closeup.Find("op").gameObject.AddComponent<GetItem_op>();
        op.itemCount = 1;
        op.GetItemName1 = "knife";
        op.itemPathInscene = "items/";
        op.destoryItemName = "oldKey";
        op.完成后是否隐藏自己 = true;
        GameObject next = Follower(op);

        gameSceneManager.instance.showPanel("closeup", false, false);
        Run(0.1f);
        // One tap is expected to do all of the following at once: show itemGet, hide the scene
        // knife, record knife with count 1 and state 1, and remove oldKey with its inventory slot.
        Tap(closeup.Find("op/mask/item"));
        Assert.True(Shown(closeup, "op/itemGet"));
        Assert.False(Shown(panels, "room1/items/knife"));
        Assert.Equal(1, SQLManager.GetInstance().GetItemCount("knife"));
        Assert.True(SQLManager.GetInstance().GetGetItemState("knife", 1));
        Assert.Equal(0, SQLManager.GetInstance().GetItemCount("oldKey"));
        Assert.Null(GameObject.Find("gameSceneManager/items/oldKey"));
        // The rest waits: only after 2 s does op hide itself, next open and a knife slot appear in
        // the inventory bar.
        Run(2f);
        Assert.False(Shown(closeup, "op"));
        Assert.True(Opened(next));
        Assert.NotNull(GameObject.Find("gameSceneManager/items/knife"));

        Transform drawer = panels.Find("drawer");
        Tree(drawer, null, "again/mask/item", "again/itemGet", "again/mask1/item", "again/itemGet1",
            "more/mask/item", "more/itemGet", "more/mask1/item", "more/itemGet1", "more/mask2/item", "more/itemGet2");
        // again offers knife and ring. With knife already taken, its first slot should start
        // hidden while ring's stays shown.
        GetItem_op again = drawer.Find("again").gameObject.AddComponent<GetItem_op>();
        again.GetItemName1 = "knife";
        again.GetItemName2 = "ring";
        GetItem_op_more more = drawer.Find("more").gameObject.AddComponent<GetItem_op_more>();
        more.itemCount = 2;
        more.GetItemName1 = "coin";
        more.GetItemName2 = "gem";
        more.itemPathInscene = "items/";
        // Asserted below: GetDontDestoryInventory then returns "gem", the second item.
        more.dontDestoryItemByLoad2 = true;
        GameObject moreNext = Follower(more);
        // Closes the close-up before the drawer is shown.
        gameSceneManager.instance.lastPanel(false, false);
        gameSceneManager.instance.showPanel("drawer", false, false);
        Run(0.1f);
        Assert.False(Shown(drawer, "again/mask/item"));
        Assert.True(Shown(drawer, "again/mask1/item"));
        // more has itemCount 2, so its third slot stays hidden.
        Assert.False(Shown(drawer, "more/mask2/item"));
        Tap(drawer.Find("more/mask/item"));
        // Taking only coin must not finish more; gem completes it.
        Assert.False(Opened(moreNext));
        Tap(drawer.Find("more/mask1/item"));
        Run(1f);
        Assert.True(Opened(moreNext));
        Assert.False(Shown(panels, "room1/items/coin") || Shown(panels, "room1/items/gem"));
        Assert.Equal("gem", GameInfoDataManager.GetInstance().GetDontDestoryInventory());
        // Inventory order is the order taken. oldKey is gone, and ring was never taken.
        Assert.Equal(new[] { "knife", "coin", "gem" }, SQLManager.GetInstance().GetInventory().ToArray());
    }

    [Fact]
    public void OpenGuiziNeedsItsItemSelected()
    {
        Transform panels = LevelScene("room1");
        GameObject cabinet = Make("cabinet", panels.Find("room1"));
        Make("click", cabinet.transform);
        GameObject nothing = Make("nothing", panels.Find("room1"));
        nothing.SetActive(false);
        open_guizi guizi = cabinet.AddComponent<open_guizi>();
        guizi.needItemName = "key";
        guizi.noNothingToPutOBJ = nothing;
        // heidByClickBtn is expected to hide click once the cabinet opens.
        guizi.heidByClickBtn = true;
        GameObject next = Follower(guizi);
        Run(0.1f);

        // With no item selected, the tap is expected to show noNothingToPutOBJ and leave next
        // closed.
        Tap(cabinet.transform.Find("click"));
        Assert.True(nothing.activeSelf);
        Assert.False(Opened(next));

        gameSceneManager.instance.getItem(null, "key", false, 1);
        SelectItem("key");
        Tap(cabinet.transform.Find("click"));
        Assert.True(Opened(next));
        Assert.False(cabinet.transform.Find("click").gameObject.activeSelf);
        // Opening uses up the key and clears the selection.
        Assert.Equal(0, SQLManager.GetInstance().GetItemCount("key"));
        Assert.Null(gameSceneManager.instance.GetSelectOBJ());
    }
}
