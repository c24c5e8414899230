/*
 * Text-entry lock made of up to six InputField children named "1" to "6". Start registers EditEnd
 * on each of them under the "onEditEnd" event. Every finished edit runs check, which compares the
 * first btnCount fields with a1 to a6 by exact string equality. On a full match that GetCanOp
 * permits, success calls onOpen, and over then disables each field so the entry can no longer be
 * changed.
 */
using UnityEngine;
using UnityEngine.UI;
public class inputPasword : baseGuizi
{
  Transform input1;
  Transform input2;
  Transform input3;
  Transform input4;
  Transform input5;
  Transform input6;

  InputField text1;
  InputField text2;
  InputField text3;
  InputField text4;
  InputField text5;
  InputField text6;

  /// <summary>
  /// Number of leading fields compared. Values outside 1 to 6 never succeed.
  /// </summary>
  public int btnCount;
  public string a1;
  public string a2;
  public string a3;
  public string a4;
  public string a5;
  public string a6;

  bool isOver;

  void Start()
  {

    input1 = this.transform.Find("1");
    input2 = this.transform.Find("2");
    input3 = this.transform.Find("3");
    input4 = this.transform.Find("4");
    input5 = this.transform.Find("5");
    input6 = this.transform.Find("6");
    if (input1)
    {
      // Here the InputField sits on the numbered child itself, not on a nested object.
      text1 = transform.Find("1").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input1, EditEnd, "onEditEnd");
    }
    if (input2)
    {
      text2 = transform.Find("2").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input2, EditEnd, "onEditEnd");
    }
    if (input3)
    {
      text3 = transform.Find("3").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input3, EditEnd, "onEditEnd");
    }
    if (input4)
    {
      text4 = transform.Find("4").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input4, EditEnd, "onEditEnd");
    }
    if (input5)
    {
      text5 = transform.Find("5").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input5, EditEnd, "onEditEnd");
    }
    if (input6)
    {
      text6 = transform.Find("6").GetComponent<InputField>();
      NewEventInterface.AddOnEvent(input6, EditEnd, "onEditEnd");
    }
  }

  public void EditEnd(Transform tr)
  {
    check();
  }

  void check()
  {
    // The comparison is sensitive to case and whitespace. With a1 set to "abc", typing "ABC" or
    // "abc " does not match.
    if (btnCount == 1)
    {
      if (text1.text == a1)
      {
        success();
        return;
      }
    }
    else if (btnCount == 2)
    {
      if (text1.text == a1 && text2.text == a2)
      {
        success();
        return;
      }
    }
    else if (btnCount == 3)
    {
      if (text1.text == a1 && text2.text == a2 && text3.text == a3)
      {
        success();
        return;
      }
    }
    else if (btnCount == 4)
    {
      if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4)
      {
        success();
        return;
      }
    }
    else if (btnCount == 5)
    {
      if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5)
      {
        success();
        return;
      }
    }
    else if (btnCount == 6)
    {
      if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6)
      {
        success();
        return;
      }
    }

  }

  void success()
  {
    // When GetCanOp refuses, nothing is disabled, so a later edit can try again.
    if (GetCanOp())
    {
      onOpen();
      isOver = true;
      over();
    }
  }

  void over()
  {

    if (input1)
    {
      // Only the InputField component is turned off. The objects stay visible with the text that
      // was entered.
      transform.Find("1").GetComponent<InputField>().enabled = false;
    }
    if (input2)
    {
      transform.Find("2").GetComponent<InputField>().enabled = false;
    }
    if (input3)
    {
      transform.Find("3").GetComponent<InputField>().enabled = false;
    }
    if (input4)
    {
      transform.Find("4").GetComponent<InputField>().enabled = false;
    }
    if (input5)
    {
      transform.Find("5").GetComponent<InputField>().enabled = false;
    }
    if (input6)
    {
      transform.Find("6").GetComponent<InputField>().enabled = false;
    }

  }
  void Update()
  {

  }


}
