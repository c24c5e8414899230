/*
 * Runs a rotation puzzle: each numbered child piece turns by a fixed angle step per click, and the
 * puzzle is solved when each piece's step count matches a stored answer row. Start picks the
 * answer row by a saved index and splits it into per-piece targets. It then hooks the click
 * handlers and sets the starting rotations from the counters. Click advances one counter, wraps it
 * at a full turn, animates the piece and calls check. Check compares the first btnCount counters
 * with their targets, and success opens once GetCanOp allows, then locks further clicks.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class pic_ro_g2 : baseGuizi
{
    /// <summary>
    /// Number of pieces that check compares; a value outside 1 to 6 never reaches success.
    /// </summary>
    public int btnCount;

    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform rstartBtn;
    /// <summary>
    /// Click counts per piece; a piece's angle is its count times jiaodu degrees.
    /// </summary>
    public int star1 = 0;
    public int star2 = 0;
    public int star3 = 0;
    public int star4 = 0;
    public int star5 = 0;
    public int star6 = 0;
    /// <summary>
    /// Each entry is a comma-separated row of target counts, one per piece in order.
    /// </summary>
    public string[] ans;
    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    bool isOver;
    public float jiaodu;
    void Start()
    {
        // The saved index must lie within ans and the row needs at least three integers, or the
        // lookup or int.Parse throws.
        string ansAll = ans[PlayerPrefs.GetInt("rundom_numb_1")];
        string[] anss = ansAll.Split(',');
        a1 = int.Parse(anss[0]);
        a2 = int.Parse(anss[1]);
        a3 = int.Parse(anss[2]);
        // The fourth to sixth values are optional, so shorter rows also work for puzzles with
        // fewer pieces.
        if (anss.Length > 3)
            a4 = int.Parse(anss[3]);
        if (anss.Length > 4)
            a5 = int.Parse(anss[4]);
        if (anss.Length > 5)
            a6 = int.Parse(anss[5]);

        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        rstartBtn = transform.Find("rstartBtn");
        // Restart clicks go to Click1, while all pieces share Click, which tells them apart by
        // comparing the transform.
        NewEventInterface.AddOnEvent(rstartBtn, Click1, "onClick");
        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        }
        // Runs after the Find calls so that missing pieces are skipped; with the default counters
        // of 0, pieces start unrotated.
        init();
    }



    void Click1(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Swings the restart button to 30 degrees, then back to 0 when that first tween is killed.
        tr.DOLocalRotate(new Vector3(0, 0, 30), 0.2F).OnKill(() =>
        {
            tr.DOLocalRotate(new Vector3(0, 0, 0), 0.2F); 
        });
        // Resets only the first three counters and animates those three pieces back to 0 degrees.
        star1 = 0;
        star2 = 0;
        star3 = 0;
        
        btn1.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2F); 
        btn2.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2F);
        btn3.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2F);
    }

    void init()
    {
        if (btn1)
            btn1.transform.localRotation =Quaternion.Euler(0, 0, star1 * jiaodu);

        if (btn2)
            btn2.transform.localRotation = Quaternion.Euler(0, 0, star2 * jiaodu);

        if (btn3)
            btn3.transform.localRotation = Quaternion.Euler(0, 0, star3 * jiaodu);

        if (btn4)
            btn4.transform.localRotation = Quaternion.Euler(0, 0, star4 * jiaodu);

        if (btn5)
            btn5.transform.localRotation = Quaternion.Euler(0, 0, star5 * jiaodu);

        if (btn6)
            btn6.transform.localRotation = Quaternion.Euler(0, 0, star6 * jiaodu);
    }

    public void Click(Transform tr)
    {
        // Once solved, clicks are ignored.
        if (isOver)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
         if (tr == btn1)
        {
            star1++;
            // Wraps at a full turn: with jiaodu 90, a fourth click gives 360, so the count returns
            // to 0; the -360 test covers a negative step, e.g. -90 times 4.
            if (star1 * jiaodu >= 360 || star1 * jiaodu <= -360)
                star1 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star1 * jiaodu), 0.2F );
        }
        else if (tr == btn2)
        {
            star2++;
            if (star2 * jiaodu >= 360 || star2 * jiaodu <= -360)
                star2 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star2 * jiaodu), 0.2F);
        }
        else if (tr == btn3)
        {
            star3++;
            if (star3 * jiaodu >= 360 || star3 * jiaodu <= -360)
                star3 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star3 * jiaodu), 0.2F);
        }
        else if (tr == btn4)
        {
            star4++;
            if (star4 * jiaodu >= 360 || star4 * jiaodu <= -360)
                star4 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star4 * jiaodu), 0.2F);
        }
        else if (tr == btn5)
        {
            star5++;
            if (star5 * jiaodu >= 360 || star5 * jiaodu <= -360)
                star5 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star5 * jiaodu), 0.2F);
        }
        else if (tr == btn6)
        {
            star6++;
            if (star6 * jiaodu >= 360 || star6 * jiaodu <= -360)
                star6 = 0;
            tr.DOLocalRotate(new Vector3(0, 0, star6 * jiaodu), 0.2F);
        }

        // Runs after every click, even when tr matched no piece.
        check();
    }

    void check()
    {
        if (btnCount == 1)
        {
            // Targets are step counts, not angles, so only counts below a full turn are reachable;
            // with jiaodu 90 that means 0 to 3.
            if (star1 == a1)
                success();
        }
        else if (btnCount == 2)
        {
            if (star1 == a1 && star2 == a2)
                success();
        }
        else if (btnCount == 3)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3)
                success();
        }
        else if (btnCount == 4)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4)
                success();
        }
        else if (btnCount == 5)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5)
                success();
        }
        else if (btnCount == 6)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6)
                success();
        }

    }

    void success()
    {
        // isOver is set only when GetCanOp is true; otherwise play continues and success is tried
        // again on the next matching click.
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }

    void Update()
    {
    }
}
