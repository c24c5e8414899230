/*
 * Keypad lock. Each button click appends the button's object name to cur_numb and shows the result
 * in "InputText". ReSetBtn and every re-enable clear the entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class jisuanqiPassWord : baseGuizi
{

  public string Answerstr;

  string nextNumb;
  int index;
  string cur_numb;
  string[] st;
  Text showText;
  Transform ReSetBtn;

  bool isOver;
  void Start()
  {


    ReSetBtn = transform.Find("ReSetBtn");
    NewEventInterface.AddOnEvent(ReSetBtn, Click);

  }
  void Click(Transform tr)
  {
    if (isOver)
    {
      return;
    }
    init();
  }

  void init()
  {
    cur_numb = string.Empty;
    if (showText == null)
    {
      // Looked up lazily because OnEnable runs before Start on first activation.
      showText = transform.Find("InputText").GetComponent<Text>();
    }
    addNumb(string.Empty);
  }

  void OnEnable()
  {
    init();
  }
  void addNumb(string numb)
  {
    cur_numb += numb;
    showText.text = cur_numb;
  }

  public void Click1(GameObject go)
  {
    if (isOver)
    {
      return;
    }
    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    addNumb(go.name);
    check();
  }

  void check()
  {
    // The entry is judged only once it is as long as Answerstr. With Answerstr "123", entering
    // "124" clears the entry, and a correct entry that GetCanOp refuses is cleared as well.
    if (cur_numb.Length >= Answerstr.Length)
    {
      if (cur_numb == Answerstr)
      {
        if (GetCanOp())
        {
          onOpen();
          isOver = true;
          return;
        }
      }


      init();
    }

  }


}
