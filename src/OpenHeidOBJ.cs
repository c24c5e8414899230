/*
 * On enable, shows openItem only if the PlayerPrefs int saved under "valueKey" plus theKey is
 * nonzero. A missing key reads as 0, which hides it.
 */
using UnityEngine;

public class OpenHeidOBJ : baseGuizi
{
  public int theKey;
  public Transform openItem;

  void OnEnable()
  {
    base.OnEnable();
    int value = PlayerPrefs.GetInt("valueKey" + theKey, 0);
    if (value == 0)
    {
      openItem.gameObject.SetActive(false);
    }
    else
    {
      openItem.gameObject.SetActive(true);
    }
  }
}
