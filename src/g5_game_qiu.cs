/*
 * Sliding puzzle with two rows of pieces placed on numbered anchors under "pos". Left-row slot i
 * sits on anchor i+1, and right-row slot i on anchor i+7. Buttons 1 and 3 rotate the left and
 * right rows one step, and button 2 swaps left slot 4 with right slot 1. After each click the
 * puzzle is solved when every piece's name matches its anchor number; then the puzzle opens once,
 * if the base class allows it.
 */
using DG.Tweening;
using UnityEngine;

public class g5_game_qiu : baseGuizi
{
    public Transform[] zuoTrRoot;
    public Transform[] youTrRoot;

    private Transform posRoot;

    private Transform btn1;
    private Transform btn2;
    private Transform btn3;

    private bool isOver;
    private bool isInit;

    // Use this for initialization
    private void Start()
    {
        posRoot = transform.Find("pos");

        btn1 = transform.Find("btn/1");
        btn2 = transform.Find("btn/2");
        btn3 = transform.Find("btn/3");

        NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        NewEventInterface.AddOnEvent(btn3, Click, "onClick");

        init();

        isInit = true;
    }

    private void OnEnable()
    {
        // Start already runs init, so the first enable is skipped. Later enables snap every piece
        // onto the anchor for its current slot, which ends any move left partway.
        if (!isInit)
        {
            return;
        }

        init();
    }

    private void init()
    {
        for (int i = 0; i < zuoTrRoot.Length; i++)
        {
            // For example, zuoTrRoot[0] goes to anchor "1", and youTrRoot[2] goes to anchor "9".
            zuoTrRoot[i].localPosition = posRoot.Find((i + 1) + "").localPosition;
        }

        for (int i = 0; i < youTrRoot.Length; i++)
        {
            youTrRoot[i].localPosition = posRoot.Find((i + 7) + "").localPosition;
        }
    }

    private void change(Transform tr)
    {
        // Only btn1 or btn3 reach here from Click; they pick the left or right row.
        Transform[] TempSave = null;
        if (tr == btn1)
        {
            TempSave = zuoTrRoot;
        }
        else if (tr == btn3)
        {
            TempSave = youTrRoot;
        }

        // The row rotates one step: new[i] takes old[i+1], and the last slot wraps to old[0]. So
        // [A,B,C] becomes [B,C,A], and each piece moves one anchor toward the row's start.
        Transform[] TempSave2 = new Transform[TempSave.Length];
        for (int i = 0; i < TempSave.Length; i++)
        {
            if (i + 1 == TempSave.Length)
            {
                TempSave2[i] = TempSave[0];
            }
            else
            {
                TempSave2[i] = TempSave[i + 1];
            }
        }

        if (tr == btn1)
        {
            zuoTrRoot = TempSave2;
        }
        else if (tr == btn3)
        {
            youTrRoot = TempSave2;
        }
        move(tr);
    }

    private void move(Transform tr)
    {
        if (tr == btn1)
        {
            for (int i = 0; i < zuoTrRoot.Length; i++)
            {
                zuoTrRoot[i].DOLocalMove(posRoot.Find((i + 1) + "").localPosition, 0.2f);
            }
        }
        else if (tr == btn3)
        {
            for (int i = 0; i < youTrRoot.Length; i++)
            {
                youTrRoot[i].DOLocalMove(posRoot.Find((i + 7) + "").localPosition, 0.2f);
            }
        }
    }

    private void change2()
    {
        // Left slot 3 sits on anchor "4", and right slot 0 sits on anchor "7". The two pieces
        // trade places, so the left row needs at least four pieces.
        Transform tr = zuoTrRoot[3];
        zuoTrRoot[3] = youTrRoot[0];
        youTrRoot[0] = tr;
        zuoTrRoot[3].DOLocalMove(posRoot.Find("4").localPosition, 0.2f);
        youTrRoot[0].DOLocalMove(posRoot.Find("7").localPosition, 0.2f);
    }

    private bool check()
    {
        // The solved state is left names "1", "2", … in order and right names "7", "8", … in
        // order.
        for (int i = 0; i < zuoTrRoot.Length; i++)
        {
            if (zuoTrRoot[i].name != (i + 1) + "")
            {
                return false;
            }
        }

        for (int i = 0; i < youTrRoot.Length; i++)
        {
            
            if (youTrRoot[i].name != (i + 7) + "")
            {
                
                return false;
            }
        }

        return true;
    }

    private void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        if (tr == btn1)
        {
            change(tr);
        }
        else if (tr == btn2)
        {
            change2();
        }
        else if (tr == btn3)
        {
            change(tr);
        }


        // isOver is set only when the puzzle is solved and the base class allows opening. If
        // GetCanOp is false, clicks keep moving pieces and the check runs again each time.
        if (check() && GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }
}
