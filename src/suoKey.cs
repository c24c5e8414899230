/*
 * Keeps one digit from 0 to 9 and turns the object to match it. Awake calls init, which sets the
 * digit from startNumb and snaps the x angle to digit times 36. run adds one and eases to the new
 * angle.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 密码锁的一个转轮（inputNumbPassWord_move）。每转一下数字加一，9 之后回到 0，每个数字转 36 度。
/// </summary>
public class suoKey : MonoBehaviour
{
    //初始数字
    public int startNumb;
    private int curNumb;

    void Awake()
    {
        init();
    }

    public void init()
    {
        curNumb = startNumb;
        transform.localRotation = Quaternion.Euler(curNumb * 36, 0, 0);
    }

    public void run()
    {
        // The modulo wraps 9 to 0, so the target angle goes from 324 back to 0 degrees.
        curNumb = (curNumb + 1) % 10;
        transform.DOLocalRotate(new Vector3(curNumb * 36, 0, 0), 0.15f);
    }

    public int getCurNumb()
    {
        return curNumb;
    }
}
