/*
 * Lock whose buttons each turn one suoKey wheel. After every turn, check compares each wheel's
 * current number with the matching entry of a, and a full match opens the lock through onOpen when
 * GetCanOp allows it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class inputNumbPassWord_move : baseGuizi
{
  public int btnCount;
  public suoKey[] allsuo;
  public Transform[] btns;
  Transform Mask;
  public int[] a;
  bool isOver;
  bool isInit;
  bool canClick = true;
  void OnEnable()
  {
    base.OnEnable();
    if (isInit)
    {
      for (int i = 0; i < allsuo.Length; i++)
      {
        allsuo[i].init();
      }
    }
  }
  void Start()
  {

    for (int i = 0; i < btns.Length; i++)
      {

        NewEventInterface.AddOnEvent(btns[i], (tr) =>
         {
           if (isOver) return;
           if (!canClick) return;
           canClick = false;
           // Button names are 1-based wheel numbers, so a button named "2" turns allsuo[1].
           // canClick ignores clicks until the 0.2-second timer sets it back.
           int index = int.Parse(tr.name) - 1;
           audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
           allsuo[index].run();
           timerManager.GetInstance().addTimer(0.2f, (id, obj) => { canClick = true; });
           check();

         });

      }
    isInit = true;
  }

  void check()
  {
    // Only the first a.Length wheels are compared.
    for (int i = 0; i < a.Length; i++)
    {
      if (a[i] != allsuo[i].getCurNumb())
      {
        return;
      }
    }
    success();
  }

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
