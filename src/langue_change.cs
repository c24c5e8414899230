/*
 * Shows one localized variant among its children. Start hides every child except "fh", then
 * activates the child named "cn" for any Chinese setting, "jp" for Japanese, or "en" otherwise.
 * That child must exist, or Find returns null.
 */
using UnityEngine;

public class langue_change : MonoBehaviour
{

  void Start()
  {
    for (int i = 0; i < transform.childCount; i++)
    {
      if (transform.GetChild(i).name != "fh")
      {
        transform.GetChild(i).gameObject.SetActive(false);
      }
    }
    string checkStr = string.Empty;
    SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified ||language == SystemLanguage.ChineseTraditional)
    {
      checkStr = "cn";
    }
    else if(language == SystemLanguage.Japanese)
    {
      checkStr = "jp";
    }
    else
    {
      checkStr = "en";
    }

    transform.Find(checkStr).gameObject.SetActive(true);

  }


  void Update()
  {

  }
}
