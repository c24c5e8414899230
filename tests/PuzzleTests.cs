/*
 * Exercises the puzzle components built on baseGuizi: digit wheels, typed and calculator codes,
 * sliding tiles, turning pieces, ball rings, a choice panel and a piece-placing panel. Each test
 * builds the child names the component looks up, sets its public fields and pairs it with an
 * object from Follower. It then asserts through Opened that the object stays closed until the
 * exact answer is entered and opens on the final step. The sliding-tile moves are not scripted by
 * hand. Layout reads the board back from tile positions, and Solve finds a shortest tap sequence
 * by breadth-first search.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : GameTest
{
    /// <summary>
    /// Unity calls Awake and OnEnable inside AddComponent on an active object. Fields the caller
    /// sets afterwards are therefore seen only from Start on, which the Run(0.1f) in each test lets
    /// happen.
    /// </summary>
    private T Puzzle<T>(params string[] children) where T : baseGuizi
    {
        GameObject go = Make(typeof(T).Name, uiRoot);
        Tree(go.transform, null, children);
        return go.AddComponent<T>();
    }

    private static void Wheels(baseGuizi g, int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // Wheels 1 to count each get a Text child starting at "0".
            Tree(g.transform, typeof(Text), i + "/Text");
            g.transform.Find(i + "/Text").GetComponent<Text>().text = "0";
        }
    }

    private static void TapTimes(Transform t, int times) { for (int i = 0; i < times; i++) Tap(t); }

    /// <summary>Wires a scene button's onClick to the puzzle's Click1(GameObject), as the scene does.</summary>
    private static void Wire(Transform button, System.Action<GameObject> click1)
    {
        // The closure captures button, so each listener passes its own button to click1.
        button.gameObject.AddComponent<Button>().onClick.AddListener(() => click1(button.gameObject));
    }

    [Fact]
    public void DigitWheelsOpenOnTheirAnswerOnly()
    {
        inputNumbPassWord wheels = Puzzle<inputNumbPassWord>();
        Wheels(wheels, 2);
        wheels.btnCount = 2;
        wheels.a1 = "1";
        wheels.a2 = "5";
        GameObject next = Follower(wheels);
        Run(0.1f);
        // Eleven taps from 0 read 1, so a wheel wraps after 9. Four taps on wheel 2 read 4, short
        // of a2 = "5".
        TapTimes(wheels.transform.Find("1"), 11);
        Assert.Equal("1", TextOf(wheels.transform, "1/Text"));
        TapTimes(wheels.transform.Find("2"), 4);
        Assert.False(Opened(next));
        Tap(wheels.transform.Find("2"));
        Assert.True(Opened(next));
        // Once opened, a further tap must leave wheel 2 at 5.
        Tap(wheels.transform.Find("2"));
        Assert.Equal("5", TextOf(wheels.transform, "2/Text"));

        // The saved key rundom_numb_1 is set to 1 before the puzzle starts. The code that opens
        // below is ans[1]: the wheels reach 2,0,1,0,1, while 1,1,1,1,1 is never entered.
        PlayerPrefs.SetInt("rundom_numb_1", 1);
        inputNumbPassWord_random random = Puzzle<inputNumbPassWord_random>();
        Wheels(random, 5);
        random.btnCount = 5;
        random.ans = new[] { "1,1,1,1,1", "2,0,1,0,1" };
        GameObject randomNext = Follower(random);
        Run(0.1f);
        TapTimes(random.transform.Find("1"), 1);
        TapTimes(random.transform.Find("3"), 1);
        TapTimes(random.transform.Find("5"), 1);
        Tap(random.transform.Find("2"));
        // Here the wheels read 1,1,1,0,1, matching neither answer.
        Assert.False(Opened(randomNext));
        // Nine more taps take wheel 2 from 1 through 10 to 0, and one tap takes wheel 1 to 2.
        TapTimes(random.transform.Find("2"), 9);
        Tap(random.transform.Find("1"));
        Assert.True(Opened(randomNext));

        inputNumbPassWord_move locks = Puzzle<inputNumbPassWord_move>("1", "2");
        suoKey first = Make("wheel1", locks.transform, typeof(suoKey)).GetComponent<suoKey>();
        GameObject wheel2 = Make("wheel2", locks.transform);
        // wheel2 is inactive while startNumb = 9 is set, so Unity defers its Awake and OnEnable
        // until SetActive(true). It then starts from 9.
        wheel2.SetActive(false);
        suoKey second = wheel2.AddComponent<suoKey>();
        second.startNumb = 9;
        wheel2.SetActive(true);
        locks.allsuo = new[] { first, second };
        locks.btns = new[] { locks.transform.Find("1"), locks.transform.Find("2") };
        locks.a = new[] { 1, 0 };
        GameObject lockNext = Follower(locks);
        Run(0.1f);
        // These taps are expected to leave the lock closed. Only the tap on 2 after the 0.3 s wait
        // opens it, with second at 0 from its start of 9 and first at its answer 1.
        Tap(locks.transform.Find("1"));
        Tap(locks.transform.Find("2"));
        Assert.False(Opened(lockNext));
        Run(0.3f);
        Tap(locks.transform.Find("2"));
        Run(0.3f);
        Assert.True(Opened(lockNext));
        Assert.Equal(0, second.getCurNumb());
        // first's turn is read back on the x angle: 36 degrees.
        Assert.Equal(36, first.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void TypedCodesOpenAndAWrongFullCodeClears()
    {
        inputPasword typed = Puzzle<inputPasword>();
        InputField one = Make("1", typed.transform, typeof(InputField)).GetComponent<InputField>();
        InputField two = Make("2", typed.transform, typeof(InputField)).GetComponent<InputField>();
        typed.btnCount = 2;
        typed.a1 = "ab";
        typed.a2 = "cd";
        GameObject next = Follower(typed);
        Run(0.1f);
        one.text = "ab";
        // onEndEdit is raised by hand, since setting text alone only raises onValueChanged.
        one.onEndEdit.Invoke(one.text);
        two.text = "cx";
        two.onEndEdit.Invoke(two.text);
        Assert.False(Opened(next));
        two.text = "cd";
        two.onEndEdit.Invoke(two.text);
        Assert.True(Opened(next));
        // Once opened, both fields are disabled.
        Assert.False(one.enabled || two.enabled);

        GameObject calcPanel = Make("calc", uiRoot);
        // The panel stays inactive while Answerstr is set and the keys are wired, so the component
        // starts with both in place.
        calcPanel.SetActive(false);
        Tree(calcPanel.transform, null, "ReSetBtn", "1", "2", "3");
        Make("InputText", calcPanel.transform, typeof(Text));
        jisuanqiPassWord calc = calcPanel.AddComponent<jisuanqiPassWord>();
        calc.Answerstr = "123";
        GameObject calcNext = Follower(calc);
        foreach (string key in new[] { "1", "2", "3" }) Wire(calc.transform.Find(key), calc.Click1);
        calc.gameObject.SetActive(true);
        Run(0.1f);
        foreach (string key in new[] { "1", "2", "2" }) Tap(calc.transform.Find(key));
        // A wrong entry as long as Answerstr, "122", is expected to clear the display. Two digits
        // stay shown until ReSetBtn clears them.
        Assert.Equal("", TextOf(calc.transform, "InputText"));
        foreach (string key in new[] { "1", "2" }) Tap(calc.transform.Find(key));
        Assert.Equal("12", TextOf(calc.transform, "InputText"));
        Tap(calc.transform.Find("ReSetBtn"));
        Assert.Equal("", TextOf(calc.transform, "InputText"));
        foreach (string key in new[] { "1", "2", "3" }) Tap(calc.transform.Find(key));
        Assert.True(Opened(calcNext));
    }

    /// <summary>
    /// Cell k of the 3×3 grid in row order, 100 units apart with y going down: Cell(5) = (200,
    /// -100, 0).
    /// </summary>
    private static Vector3 Cell(int k) { return new Vector3(k % 3 * 100, -(k / 3) * 100, 0); }

    /// <summary>The sliding tiles' cells read off their positions, 9 standing for the blank.</summary>
    private static int[] Layout(Transform tiles)
    {
        // layout[k] holds the tile standing exactly on Cell(k); a cell no tile matches stays 0.
        int[] layout = new int[9];
        for (int tile = 1; tile <= 9; tile++)
            for (int k = 0; k < 9; k++)
                if (tiles.Find(tile.ToString()).localPosition == Cell(k)) layout[k] = tile;
        return layout;
    }

    /// <summary>The tiles to tap, fewest first, to bring the layout to 1..9.</summary>
    private static List<int> Solve(int[] layout)
    {
        // States are nine-digit strings in cell order, with 9 as the blank.
        string start = string.Concat(layout), goal = "123456789";
        // prev maps each reached state to the one it came from. start maps to null, which ends the
        // walk back.
        Dictionary<string, string> prev = new Dictionary<string, string> { [start] = null };
        Queue<string> queue = new Queue<string>(new[] { start });
        // Breadth-first order means the first path reaching goal has the fewest taps.
        while (queue.Count > 0 && !prev.ContainsKey(goal))
        {
            string s = queue.Dequeue();
            int b = s.IndexOf('9');
            // Neighbours of blank b are ±3 vertically and ±1 only within the row. For example, b =
            // 3 gives 0, 6, -1 (no left) and 4.
            foreach (int n in new[] { b - 3, b + 3, b % 3 > 0 ? b - 1 : -1, b % 3 < 2 ? b + 1 : -1 })
            {
                if (n < 0 || n > 8) continue;
                char[] c = s.ToCharArray();
                c[b] = c[n];
                c[n] = '9';
                string t = new string(c);
                if (!prev.ContainsKey(t))
                {
                    prev[t] = s;
                    queue.Enqueue(t);
                }
            }
        }
        List<int> taps = new List<int>();
        // The tap that led to s is the tile s holds where the blank stood in prev[s]. For example,
        // prev "123456798" and s "123456789" have the blank at 7 in prev and s[7] = '8', so the
        // tap is tile 8. Inserting at 0 puts the taps in start-to-goal order, and start equal to
        // goal gives an empty list.
        for (string s = goal; prev[s] != null; s = prev[s]) taps.Insert(0, s[prev[s].IndexOf('9')] - '0');
        return taps;
    }

    private T Sliding<T>(System.Func<T, System.Action<GameObject>> click1) where T : baseGuizi
    {
        GameObject go = Make(typeof(T).Name, uiRoot);
        go.SetActive(false);
        T puzzle = go.AddComponent<T>();
        // posRoot gets a marker on each cell, and btnRoot gets tiles 1 to 9 wired to the puzzle's
        // Click1. The object stays inactive so the puzzle starts only after all children exist.
        Transform markers = Make("posRoot", go.transform).transform, tiles = Make("btnRoot", go.transform).transform;
        for (int i = 1; i <= 9; i++)
        {
            Make(i.ToString(), markers).transform.localPosition = Cell(i - 1);
            Wire(Make(i.ToString(), tiles).transform, click1(puzzle));
        }
        return puzzle;
    }

    [Fact]
    public void SlidingTilesOpenOnceTheyStandOneToNine()
    {
        move_fk_g1 g1 = Sliding<move_fk_g1>(p => p.Click1);
        GameObject next = Follower(g1);
        g1.gameObject.SetActive(true);
        Run(0.1f);
        Transform tiles = g1.transform.Find("btnRoot");
        // move_fk_g1 is expected to start from this fixed layout, with the blank on cell 0.
        Assert.Equal(new[] { 9, 8, 2, 1, 3, 5, 6, 4, 7 }, Layout(tiles));
        // Tile 5 is on cell 5, not beside the blank on cell 0, whose neighbours are cells 1 and 3.
        // The tap must leave it in place.
        Tap(tiles.Find("5"));
        Assert.Equal(Cell(5), tiles.Find("5").localPosition);
        List<int> taps = Solve(Layout(tiles));
        // Every tap but the last of the shortest solution must leave next closed; the last one
        // opens it.
        foreach (int tile in taps.GetRange(0, taps.Count - 1)) Tap(tiles.Find(tile.ToString()));
        Assert.False(Opened(next));
        Tap(tiles.Find(taps[taps.Count - 1].ToString()));
        Assert.True(Opened(next));

        move_fk fk = Sliding<move_fk>(p => p.Click1);
        GameObject fkNext = Follower(fk);
        fk.gameObject.SetActive(true);
        Run(0.1f);
        tiles = fk.transform.Find("btnRoot");
        // Every shuffle can be solved: an odd number of inversions never is.
        for (int i = 0; i < 20; i++)
        {
            // Each reactivation is expected to give a fresh layout, checked 20 times.
            Assert.Equal(0, Inversions(Layout(tiles)) % 2);
            fk.gameObject.SetActive(false);
            fk.gameObject.SetActive(true);
        }
        foreach (int tile in Solve(Layout(tiles)))
        {
            Tap(tiles.Find(tile.ToString()));
            // move_fk's tiles are given 0.35 s after each tap before the next.
            Run(0.35f);
        }
        Assert.True(Opened(fkNext));
        Assert.Equal(Cell(0), tiles.Find("1").localPosition);
    }

    private static int Inversions(int[] layout)
    {
        // Counts out-of-order pairs, leaving the blank out. For example, 2,1 followed by 3 to 8 in
        // order, with 9 anywhere, has 1 inversion.
        int n = 0;
        for (int i = 0; i < 9; i++)
            for (int j = i + 1; j < 9; j++)
                if (layout[i] != 9 && layout[j] != 9 && layout[i] > layout[j]) n++;
        return n;
    }

    [Fact]
    public void TurningPiecesOpenOnTheirAnswer()
    {
        pic_ro_g1 pic = Puzzle<pic_ro_g1>("1", "2", "3", "rstartBtn");
        pic.btnCount = 2;
        pic.jiaodu = 90;
        pic.star1 = 3;
        pic.a1 = 1;
        pic.a2 = 2;
        GameObject next = Follower(pic);
        Run(0.1f);
        // Piece 1 starts at star1 × jiaodu = 3 × 90 = 270 degrees.
        Assert.Equal(270, pic.transform.Find("1").localEulerAngles.z, 2);
        Tap(pic.transform.Find("2"));
        // rstartBtn is expected to return the pieces to 0, undoing the tap on 2.
        Tap(pic.transform.Find("rstartBtn"));
        Run(0.3f);
        Assert.Equal(0, pic.transform.Find("1").localEulerAngles.z, 2);
        // The answer is counted in steps of jiaodu. One tap on 1 meets a1 = 1, and the second of
        // two taps on 2 meets a2 = 2 and opens next, leaving piece 2 at 2 × 90 = 180.
        TapTimes(pic.transform.Find("1"), 1);
        TapTimes(pic.transform.Find("2"), 1);
        Assert.False(Opened(next));
        Tap(pic.transform.Find("2"));
        Run(0.3f);
        Assert.True(Opened(next));
        Assert.Equal(180, pic.transform.Find("2").localEulerAngles.z, 2);

        PlayerPrefs.SetInt("rundom_numb_1", 1);
        pic_ro_g2 pic2 = Puzzle<pic_ro_g2>("1", "2", "3", "4", "5", "6", "rstartBtn");
        pic2.btnCount = 6;
        pic2.jiaodu = -120;
        pic2.ans = new[] { "0,0,0,0,0,0", "1,2,0,0,0,1" };
        GameObject next2 = Follower(pic2);
        Run(0.1f);
        // Every piece starts at 0, which would match ans[0], yet next stays closed, so ans[1] is
        // the one in use.
        Assert.False(Opened(next2));
        // Four taps on piece 1 must count as step 1, which fits three steps of 120 degrees. After
        // one tap each on 2 and 6 the state is 1,1,0,0,0,1, and the second tap on 2 makes it
        // 1,2,0,0,0,1.
        TapTimes(pic2.transform.Find("1"), 4);
        Tap(pic2.transform.Find("2"));
        Tap(pic2.transform.Find("6"));
        Assert.False(Opened(next2));
        Tap(pic2.transform.Find("2"));
        Assert.True(Opened(next2));
    }

    [Fact]
    public void BallRingsOpenOnceEveryBallIsHome()
    {
        g5_game_qiu qiu = Puzzle<g5_game_qiu>("btn/1", "btn/2", "btn/3");
        Transform pos = Make("pos", qiu.transform).transform;
        // Marker i lies at x = 10 · i, so a ball's x tells which marker it stands on.
        for (int i = 1; i <= 12; i++) Make(i.ToString(), pos).transform.localPosition = new Vector3(i * 10, 0, 0);
        Transform balls = Make("balls", qiu.transform).transform;
        foreach (string name in new[] { "1", "2", "3", "4", "7", "8" }) Make(name, balls);
        qiu.zuoTrRoot = new[] { balls.Find("7"), balls.Find("1"), balls.Find("2"), balls.Find("3") };
        qiu.youTrRoot = new[] { balls.Find("8"), balls.Find("4") };
        GameObject next = Follower(qiu);
        Run(0.1f);
        // Ball 7, first in zuoTrRoot, is expected on marker 1 at start.
        Assert.Equal(new Vector3(10, 0, 0), balls.Find("7").localPosition);
        Tap(qiu.transform.Find("btn/1"));
        Tap(qiu.transform.Find("btn/3"));
        Assert.False(Opened(next));
        // After buttons 1, 3 and 2 in that order, next opens, with ball 4 on marker 4 and ball 7
        // on marker 7.
        Tap(qiu.transform.Find("btn/2"));
        Run(0.3f);
        Assert.True(Opened(next));
        Assert.Equal(new Vector3(40, 0, 0), balls.Find("4").localPosition);
        Assert.Equal(new Vector3(70, 0, 0), balls.Find("7").localPosition);
    }

    [Fact]
    public void ChoicesAndPiecesOpenWhatFollows()
    {
        Transform panels = LevelScene("room1", "closeup", "sui");
        seleOBJ choice = Make("choice", panels.Find("room1")).AddComponent<seleOBJ>();
        Tree(choice.transform, typeof(Text), "sele1/Text", "sele2/Text", "Text");
        choice.sele1TextID = 5;
        choice.sele2TextID = 6;
        choice.open1 = Make("open1", panels.Find("room1"));
        choice.open2 = Make("open2", panels.Find("room1"));
        choice.open1.SetActive(false);
        choice.open2.SetActive(false);
        choice.openStr2 = "closeup";
        Run(0.1f);
        // The prompt is expected from getInfo(12), and choice 2's label from sele2TextID = 6.
        Assert.Equal(otherInfo.getInfo(12), TextOf(choice.transform, "Text"));
        Assert.Equal(otherInfo.getInfo(6), TextOf(choice.transform, "sele2/Text"));
        Tap(choice.transform.Find("sele2"));
        // Choosing 2 hides the choice, leaves open1 hidden, and shows open2 and, through openStr2,
        // the closeup panel.
        Assert.False(choice.gameObject.activeSelf || choice.open1.activeSelf);
        Assert.True(choice.open2.activeSelf && panels.Find("closeup").gameObject.activeSelf);
        // Closes the close-up again before sui is used.
        gameSceneManager.instance.lastPanel(false, false);

        Transform sui = panels.Find("sui");
        Tree(sui, null, "return11", "key", "root/gear1", "root/gear2");
        // Every gear starts hidden.
        foreach (Transform piece in sui.Find("root")) piece.gameObject.SetActive(false);
        event_sui gears = sui.gameObject.AddComponent<event_sui>();
        gears.ContainsName = "gear";
        gears.useItemCount = 2;
        gears.GetItemName = "bigKey";
        GameObject next = Follower(gears);
        gameSceneManager.instance.getItem(null, "gear1", false, 1);
        gameSceneManager.instance.getItem(null, "gear2", false, 1);

        // Each visit places the gear selected then; the second one finishes the puzzle.
        Tap(GameObject.Find("gameSceneManager/items/gear1").transform);
        gameSceneManager.instance.showPanel("sui", false, false);
        Run(0.1f);
        // Each visit is expected to place the selected gear; one gear is not enough to finish.
        Assert.True(sui.Find("root/gear1").gameObject.activeSelf);
        Assert.False(Opened(next));
        Tap(sui.Find("return11"));
        Tap(GameObject.Find("gameSceneManager/items/gear2").transform);
        gameSceneManager.instance.showPanel("sui", false, false);
        // The second gear finishes the puzzle on showing, and the panel is expected hidden.
        Assert.True(Opened(next));
        Assert.False(sui.gameObject.activeSelf);
        gameSceneManager.instance.showPanel("sui", false, false);
        // A further showPanel after completion must not give bigKey again. The inventory holds
        // just bigKey, once, with both gears used up.
        Assert.Equal(new[] { "bigKey" }, SQLManager.GetInstance().GetInventory().ToArray());
        Assert.Equal(1, SQLManager.GetInstance().GetItemCount("bigKey"));
    }
}
