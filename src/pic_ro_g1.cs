/*
 * Runs a rotation puzzle on up to six child pieces named "1" to "6". Each click turns a piece by a
 * further jiaodu degrees and counts the steps in star1–star6, which init turns into the starting
 * rotations. check compares the first btnCount counts with a1–a6 and opens through baseGuizi when
 * GetCanOp allows it. The "rstartBtn" child resets pieces one to three.
 */
using UnityEngine;
using DG.Tweening;


public class pic_ro_g1 : baseGuizi
{

    /// <summary>
    /// How many leading pieces must match; values outside 1 to 6 never succeed.
    /// </summary>
    public int btnCount;

    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;

    /// <summary>
    /// Starting step counts per piece, which then become the live counts that check compares.
    /// </summary>
    public int star1;
    public int star2;
    public int star3;
    public int star4;
    public int star5;
    public int star6;

    /// <summary>
    /// Target step counts; reachable only from 0 up to the last count before the wrap, e.g. 0 to 3
    /// when jiaodu is 90.
    /// </summary>
    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;

    bool isOver;

    Transform rstartBtn;

    /// <summary>
    /// Degrees added per click; its sign sets the turning direction.
    /// </summary>
    public float jiaodu;

    void Start()
    {

        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        rstartBtn = transform.Find("rstartBtn");


        NewEventInterface.AddOnEvent(rstartBtn, Click1);

        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click);
        }

        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click);
        }

        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click);
        }

        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click);
        }

        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click);
        }

        init();

    }

    /// <summary>
    /// Wiggles the reset button to 30 degrees and back, then zeroes only star1–star3 and tweens
    /// pieces one to three upright, while pieces four to six keep their counts. It ignores isOver,
    /// does not call check, and needs btn1 to btn3 to exist.
    /// </summary>
    void Click1(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // The return rotation starts when the first tween is killed, which by default happens when
        // it completes.
        tr.DOLocalRotate(new Vector3(0, 0, 30), 0.2f).OnKill(() =>
        {
            tr.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        });
        star1 = 0;
        star2 = 0;
        star3 = 0;

        btn1.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        btn2.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        btn3.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
    }

    /// <summary>
    /// Snaps each present piece to its starting count times jiaodu without tweening, so the first
    /// frame already shows the configured layout.
    /// </summary>
    void init()
    {
        if (btn1)
        {
            btn1.transform.localRotation = Quaternion.Euler(0, 0, star1 * jiaodu);
        }
        if (btn2)
        {
            btn2.transform.localRotation = Quaternion.Euler(0, 0, star2 * jiaodu);
        }
        if (btn3)
        {
            btn3.transform.localRotation = Quaternion.Euler(0, 0, star3 * jiaodu);
        }
        if (btn4)
        {
            btn4.transform.localRotation = Quaternion.Euler(0, 0, star4 * jiaodu);
        }
        if (btn5)
        {
            btn5.transform.localRotation = Quaternion.Euler(0, 0, star5 * jiaodu);
        }
        if (btn6)
        {
            btn6.transform.localRotation = Quaternion.Euler(0, 0, star6 * jiaodu);
        }
    }

    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            star1++;

            // Wraps once a full turn is reached in either direction: with jiaodu 90 the fourth
            // click gives 360 and resets to 0; with jiaodu 100 it resets at 400.
            if (star1 * jiaodu >= 360 || star1 * jiaodu <= -360)
            {
                star1 = 0;
            }

            tr.DOLocalRotate(new Vector3(0,0, star1 * jiaodu), 0.2f);
        }
        else if (tr == btn2)
        {
            star2++;
            if (star2 * jiaodu >= 360 || star2 * jiaodu <= -360)
            {
                star2 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star2 * jiaodu), 0.2f);
        }
        else if (tr == btn3)
        {
            star3++;
            if (star3 * jiaodu >= 360 || star3 * jiaodu <= -360)
            {
                star3 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star3 * jiaodu), 0.2f);
        }

        else if (tr == btn4)
        {
            star4++;
            if (star4 * jiaodu >= 360 || star4 * jiaodu <= -360)
            {
                star4 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star4 * jiaodu), 0.2f);
        }
        else if (tr == btn5)
        {
            star5++;
            if (star5 * jiaodu >= 360 || star5 * jiaodu <= -360)
            {
                star5 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star5 * jiaodu), 0.2f);
        }
        else if (tr == btn6)
        {
            star6++;
            if (star6 * jiaodu >= 360 || star6 * jiaodu <= -360)
            {
                star6 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star6 * jiaodu), 0.2f);
        }

        // Checked after every click, so the puzzle opens as soon as the last piece reaches its
        // target.
        check();

    }

    void check()
    {
        if (btnCount == 1)
        {
            if (star1 == a1)
            {
                success();
            }
        }
        else if (btnCount == 2)
        {
            if (star1 == a1 && star2 == a2)
            {
                success();
            }
        }
        else if (btnCount == 3)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3)
            {
                success();
            }
        }
        else if (btnCount == 4)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4)
            {
                success();
            }
        }
        else if (btnCount == 5)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5)
            {
                success();
            }
        }
        else if (btnCount == 6)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6)
            {
                success();
            }
        }
    }

    /// <summary>
    /// If GetCanOp is false nothing changes, so later clicks can still open it.
    /// </summary>
    void success()
    {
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
