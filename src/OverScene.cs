/*
 * On each enable, calls onOpen only when GetCanOp allows it.
 */
using UnityEngine;

public class OverScene : baseGuizi
{



  void OnEnable()
  {
    base.OnEnable();
    if (GetCanOp())
    {
      onOpen();
    }
  }

}
