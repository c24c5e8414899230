/*
 * Builds story components on inactive objects in a level scene and sets their fields, then
 * activates them. It checks what each one shows and whether the object returned by Follower opens.
 * A talk opens its follower after its text is tapped away, and a tip opens it after showTime.
 * updataSJ and deadOP open theirs at once and leave a panel. OverScene stays shut without its
 * needed item, and OpenHeidOBJ shows its item once its PlayerPrefs key is set. A second test
 * checks the map layer offsets and the scroll positions that the saved map variants restore.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>A story object built inactive, as the scene holds it until it is shown.</summary>
    private static T Story<T>(Transform parent, params string[] children) where T : baseGuizi
    {
        GameObject go = Make(typeof(T).Name, parent);
        // Unity runs no Awake or OnEnable on an inactive object, so the component only starts once
        // the test has set its fields and activated it.
        go.SetActive(false);
        Tree(go.transform, null, children);
        return go.AddComponent<T>();
    }

    [Fact]
    public void StoryObjectsShowTheirPartAndOpenWhatFollows()
    {
        Transform panels = LevelScene("room1");
        Transform room = panels.Find("room1");
        TextPrefabs("Prefabs/public/talk", "Prefabs/public/tip");
        Prefab("Prefabs/public/updataSJ");
        Prefab("Prefabs/public/dead");

        talkAction talk = Story<talkAction>(room, "click");
        talk.talkID = 7;
        GameObject talkNext = Follower(talk);
        talk.gameObject.SetActive(true);
        Tap(talk.transform.Find("click"));
        Assert.Equal(otherInfo.getInfo(7), TextOf(panels, "talk(Clone)/Text"));
        Assert.False(Opened(talkNext));
        Tap(panels.Find("talk(Clone)/Text"));
        // This short run lets the closed talk panel be removed before the follower is checked.
        Run(0.1f);
        Assert.Null(panels.Find("talk(Clone)"));
        Assert.True(Opened(talkNext));

        showTip later = Story<showTip>(room);
        later.tipID = 9;
        later.showTime = 1f;
        GameObject laterNext = Follower(later);
        later.gameObject.SetActive(true);
        Assert.Equal(otherInfo.getInfo(9), TextOf(uiRoot, "tip(Clone)/Text"));
        // With showTime 1, half a second is not enough to open the follower; after another 0.6 s,
        // 1.1 s in total, it is open.
        Run(0.5f);
        Assert.False(Opened(laterNext));
        Run(0.6f);
        Assert.True(Opened(laterNext));

        updataSJ update = Story<updataSJ>(room);
        update.itemName = "phone";
        GameObject updateNext = Follower(update);
        deadOP dead = Story<deadOP>(room);
        GameObject deadNext = Follower(dead);
        OverScene over = Story<OverScene>(room);
        over.needItemName = "ticket";
        GameObject overNext = Follower(over);
        update.gameObject.SetActive(true);
        dead.gameObject.SetActive(true);
        over.gameObject.SetActive(true);
        Run(0.1f);
        // updataSJ stores an open state for its itemName, which reads back true.
        Assert.True(SQLManager.GetInstance().GetOPState("phone", 1, 0, false));
        Assert.NotNull(uiRoot.Find("updataSJ(Clone)"));
        Assert.NotNull(uiRoot.Find("dead(Clone)"));
        Assert.True(Opened(updateNext) && Opened(deadNext));
        // Nothing gave the "ticket" item, so the follower of OverScene stays closed.
        Assert.False(Opened(overNext));

        OpenHeidOBJ hidden = Story<OpenHeidOBJ>(room, "thing");
        hidden.theKey = 3;
        hidden.openItem = hidden.transform.Find("thing");
        hidden.gameObject.SetActive(true);
        Assert.False(hidden.openItem.gameObject.activeSelf);
        PlayerPrefs.SetInt("valueKey3", 1);
        // Turning the object off and on again makes it read the key again, now set to 1, so the
        // item shows.
        hidden.gameObject.SetActive(false);
        hidden.gameObject.SetActive(true);
        Assert.True(hidden.openItem.gameObject.activeSelf);
    }

    [Fact]
    public void MapLayersFollowTheScrollAndSavedMapsRestoreIt()
    {
        GameObject map = Make("map", uiRoot);
        map.SetActive(false);
        MoveMap plain = map.AddComponent<MoveMap>();
        plain.Content = (RectTransform)Make("content", map.transform).transform;
        plain.store1 = Make("far", map.transform).transform;
        plain.store2 = Make("near", map.transform).transform;
        plain.layer1_width = 100;
        plain.layer2_width = 50;
        plain.startPosX = -30;
        map.SetActive(true);
        Run(0.1f);
        // The far layer follows the content one to one from its width of 100: at start offset -30
        // it sits at 100 - 30 = 70, and after scrolling to -60 it sits at 100 - 60 = 40. The near
        // layer starts at 40.
        Assert.Equal(70, plain.store1.localPosition.x);
        Assert.Equal(40, plain.store2.localPosition.x);
        plain.Content.localPosition = new Vector3(-60, 0, 0);
        plain.OnValueChange();
        Assert.Equal(40, plain.store1.localPosition.x);

        foreach (System.Type type in new[] { typeof(MoveMap_s5), typeof(MoveMap_s6), typeof(MoveMap_s16) })
        {
            float restored = 0;
            // On the first visit the content is scrolled to -250 and the object is destroyed; the
            // second visit's starting position is the value that is checked.
            for (int visit = 0; visit < 2; visit++)
            {
                GameObject saved = Make("saved", uiRoot);
                saved.SetActive(false);
                Component m = saved.AddComponent(type);
                Transform content = Make("content", saved.transform).transform, far = Make("far", saved.transform).transform;
                type.GetField("Content").SetValue(m, content);
                type.GetField("store1").SetValue(m, far);
                type.GetField("layer1_width").SetValue(m, 10f);
                saved.SetActive(true);
                Run(0.1f);
                restored = content.localPosition.x;
                content.localPosition = new Vector3(-250, 0, 0);
                Object.Destroy(saved);
                // Destroy takes effect at the end of the frame, so this run completes the teardown
                // before the next visit.
                Run(0.1f);
            }
            Assert.Equal(-250, restored);
        }
    }
}
