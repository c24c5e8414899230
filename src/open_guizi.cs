/*
 * Start wires the child "click", using the "ButtononClick" event when isBtnClick is set. Clicking
 * it calls onOpen when GetCanOp allows, optionally hiding the button. Otherwise it shows
 * noNothingToPutOBJ, if one is assigned.
 */
using UnityEngine;

public class open_guizi : baseGuizi
{
  Transform clickBtn;

  public bool heidByClickBtn;
  public bool isBtnClick;
  public GameObject noNothingToPutOBJ;
  void Start()
  {
    clickBtn = transform.Find("click");
    if (isBtnClick)
    {
      NewEventInterface.AddOnEvent(clickBtn, Click, "ButtononClick");
    }
    else
    {
      NewEventInterface.AddOnEvent(clickBtn, Click);
    }

  }

  public void Click(Transform tr)
  {
    if (tr == clickBtn)
    {
      openGuizi();
    }
  }

  void openGuizi()
  {
    if (GetCanOp())
    {
      audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
      onOpen();
      if (heidByClickBtn)
      {
        clickBtn.gameObject.SetActive(false);
      }
    }
    else
    {
      if (noNothingToPutOBJ != null)
      {
        noNothingToPutOBJ.gameObject.SetActive(true);
      }
    }
  }



}
