/*
 * When enabled, shows tip tipID through GameManager and calls onOpen, either at once when showTime
 * is 0 or after a timer of showTime.
 */
using UnityEngine;

public class showTip : baseGuizi
{
    public int tipID;

    public float showTime = 0;

    void OnEnable()
    {
        if (showTime == 0)
        {
            showTipinfo();
        }
        else
        {
            GameManager.GetInstance().showTip(tipID);
            timerManager.GetInstance().addTimer(showTime, delegate(int id, object obj)
            {
                // Any exception thrown by onOpen inside the timer callback is swallowed.
                try
                {
                    this.onOpen();
                }
                catch { }
            });
        }
    }

    void showTipinfo()
    {
        GameManager.GetInstance().showTip(tipID);
        onOpen();
    }
}
