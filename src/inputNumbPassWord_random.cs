/*
 * Runs a digit combination lock on up to eight child buttons named "1" to "8", each with a Text
 * child showing 0–9. Start picks one comma-separated answer from ans using the PlayerPrefs int
 * "rundom_numb_1", caches the buttons and texts, and registers Click on each. Every click advances
 * one digit with wrap-around, and check then compares the first btnCount digits as strings against
 * a1–a8. A full match opens through baseGuizi when GetCanOp allows it, after which clicks are
 * ignored. Re-enabling after Start resets all shown digits to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class inputNumbPassWord_random : baseGuizi
{

    /// <summary>
    /// How many leading digits must match; with any value outside 1 to 8, check never calls
    /// success.
    /// </summary>
    public int btnCount;

    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform Mask;

    Text text1;
    Text text2;
    Text text3;
    Text text4;
    Text text5;
    Text text6;
    Text text7;
    Text text8;

    /// <summary>
    /// Each entry lists digits separated by commas with no spaces; e.g. "3,0,7" sets a1 "3", a2
    /// "0", a3 "7". An entry needs at least three items, or Start throws when reading listAns[2].
    /// </summary>
    public string[] ans;

    /// <summary>
    /// Compared as text with the digits shown, so each must be a single character 0–9 to match;
    /// "07" never equals the displayed "7".
    /// </summary>
    public string a1;
    public string a2;
    public string a3;
    public string a4;
    public string a5;
    public string a6;
    public string a7;
    public string a8;

    /// <summary>
    /// Set once the lock opens; OnEnable does not clear it, so a solved lock stays inert after
    /// re-enabling.
    /// </summary>
    bool isOver;
    /// <summary>
    /// Guards OnEnable: Unity calls the first OnEnable before Start, when the text fields are still
    /// null.
    /// </summary>
    bool isInit;

    new void OnEnable()
    {
        base.OnEnable();
        if (isInit)
        {
            // Tests the button rather than the Text, because Start assigns each text only when its
            // button was found.
            if (btn1)
            {
                text1.text = 0 + "";
            }
            if (btn2)
            {
                text2.text = 0 + "";
            }
            if (btn3)
            {
                text3.text = 0 + "";
            }
            if (btn4)
            {
                text4.text = 0 + "";
            }
            if (btn5)
            {
                text5.text = 0 + "";
            }
            if (btn6)
            {
                text6.text = 0 + "";
            }
            if (btn7)
            {
                text7.text = 0 + "";
            }
            if (btn8)
            {
                text8.text = 0 + "";
            }

        }
    }

    void Start()
    {
        // The stored index defaults to 0 and must be below ans.Length; the answer is chosen once
        // per Start.
        string thisAns = ans[UnityEngine.PlayerPrefs.GetInt("rundom_numb_1", 0)];

        string[] listAns = thisAns.Split(',');
        a1 = listAns[0];
        a2 = listAns[1];
        a3 = listAns[2];

        // The fourth to eighth digits are optional; those missing from the entry keep their
        // serialized values.
        if (listAns.Length > 3)
        {
            a4 = listAns[3];
        }
        if (listAns.Length > 4)
        {
            a5 = listAns[4];
        }
        if (listAns.Length > 5)
        {
            a6 = listAns[5];
        }
        if (listAns.Length > 6)
        {
            a7 = listAns[6];
        }
        if (listAns.Length > 7)
        {
            a8 = listAns[7];
        }

        // Missing children stay null and every later step skips them, so a lock can use fewer than
        // eight buttons.
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        btn7 = transform.Find("7");
        btn8 = transform.Find("8");
        Mask = transform;


        if (btn1)
        {
            // A found button must have a "Text" child with a Text component, or GetComponent is
            // called on null and throws.
            text1 = transform.Find("1/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn1, Click);
        }

        if (btn2)
        {
            text2 = transform.Find("2/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn2, Click);
        }

        if (btn3)
        {
            text3 = transform.Find("3/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn3, Click);
        }

        if (btn4)
        {
            text4 = transform.Find("4/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn4, Click);
        }

        if (btn5)
        {
            text5 = transform.Find("5/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            text6 = transform.Find("6/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn6, Click);
        }
        if (btn7)
        {
            text7 = transform.Find("7/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn7, Click);
        }
        if (btn8)
        {
            text8 = transform.Find("8/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn8, Click);
        }

        isInit = true;
    }

    /// <summary>
    /// Receives the clicked transform from the event hookup and increments the matching digit,
    /// wrapping 9 to 0 (e.g. "4" becomes "5" and "9" becomes "0"). The shown text must parse as an
    /// integer, including the scene's initial text before any OnEnable reset.
    /// </summary>
    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            if (int.Parse(text1.text) == 9)
            {
                text1.text = 0+"";
            }
            else
            {
                text1.text = (int.Parse(text1.text)+1)+"";
            }
        }
        else if (tr == btn2)
        {
            if (int.Parse(text2.text) == 9)
            {
                text2.text = 0 + "";
            }
            else
            {
                text2.text = (int.Parse(text2.text) + 1) + "";
            }
        }
        else if (tr == btn3)
        {
            if (int.Parse(text3.text) == 9)
            {
                text3.text = 0 + "";
            }
            else
            {
                text3.text = (int.Parse(text3.text) + 1) + "";
            }
        }
        else if (tr == btn4)
        {
            if (int.Parse(text4.text) == 9)
            {
                text4.text = 0 + "";
            }
            else
            {
                text4.text = (int.Parse(text4.text) + 1) + "";
            }
        }
        else if (tr == btn5)
        {
            if (int.Parse(text5.text) == 9)
            {
                text5.text = 0 + "";
            }
            else
            {
                text5.text = (int.Parse(text5.text) + 1) + "";
            }
        }
        else if (tr == btn6)
        {
            if (int.Parse(text6.text) == 9)
            {
                text6.text = 0 + "";
            }
            else
            {
                text6.text = (int.Parse(text6.text) + 1) + "";
            }
        }
        else if (tr == btn7)
        {
            if (int.Parse(text7.text) == 9)
            {
                text7.text = 0 + "";
            }
            else
            {
                text7.text = (int.Parse(text7.text) + 1) + "";
            }
        }
        else if (tr == btn8)
        {
            if (int.Parse(text8.text) == 9)
            {
                text8.text = 0 + "";
            }
            else
            {
                text8.text = (int.Parse(text8.text) + 1) + "";
            }
        }
        // Checking after every click means the lock opens the moment the last correct digit
        // appears, with no confirm step.
        check();

    }

    /// <summary>
    /// Example: btnCount 3 with answers "3", "0", "7" succeeds once digits one to three show 3, 0
    /// and 7, whatever digits four to eight show.
    /// </summary>
    void check()
    {
        if (btnCount == 1)
        {
            if (text1.text == a1)
            {
                success();
            }
        }
        else if (btnCount == 2)
        {
            if (text1.text == a1 && text2.text == a2)
            {
                success();
            }
        }
        else if (btnCount == 3)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3)
            {
                success();
            }
        }
        else if (btnCount == 4)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4)
            {
                success();
            }
        }
        else if (btnCount == 5)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5)
            {
                success();
            }
        }
        else if (btnCount == 6)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6)
            {
                success();
            }
        }
        else if (btnCount == 7)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6 && text7.text == a7)
            {
                success();
            }
        }
        else if (btnCount == 8)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6 && text7.text == a7 && text8.text == a8)
            {
                success();
            }
        }
    }

    /// <summary>
    /// When GetCanOp refuses, isOver stays false, so later clicks re-run check and can open the
    /// lock once it is allowed.
    /// </summary>
    void success()
    {
        if (GetCanOp())
        {
            onOpen();

            isOver = true;
        }
        else
        {
            print(1212);
        }
    }
}
