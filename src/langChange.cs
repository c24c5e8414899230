/*
 * Static lookup of short UI strings by device language. Each method reads
 * Application.systemLanguage on every call and returns the first matching hard-coded string. When
 * no branch matches, it falls back to English, so supporting a new language means adding a branch
 * to each method that should have it.
 */
using UnityEngine;
public static class langChange
{
  /// <summary>
  /// Generic Chinese and Simplified Chinese share one string. Traditional Chinese, German, Korean,
  /// French and Japanese each have their own. Every other language, for example Spanish, gets the
  /// English text.
  /// </summary>
  public static string text1()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified)
    {
      return "必须先打通上一关";
    }
    if (language == SystemLanguage.ChineseTraditional)
    {
      return "必須先打通上一關";
    }

    if (language == SystemLanguage.German)
    {
      return "Wir müssen über die Hürde";
    }

    if (language == SystemLanguage.Korean)
    {
      return "우리는 장애물을 통과해야한다";
    }

    if (language == SystemLanguage.French)
    {
      return "Nous devons franchir l'obstacle";
    }

    if (language == SystemLanguage.Japanese)
    {
      return "私たちは、ハードルを乗り越える必要があります";
    }

    return "You have to get through the last level";
  }
  /// <summary>
  /// Uses the same language set and order as text1.
  /// </summary>
  public static string text2()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified)
    {
      return "提前解锁";
    }
    if (language == SystemLanguage.ChineseTraditional)
    {
      return "提前解鎖";
    }

    if (language == SystemLanguage.German)
    {
      return "Schalte Voraus";
    }

    if (language == SystemLanguage.Korean)
    {
      return "미리 잠금 해제";
    }

    if (language == SystemLanguage.French)
    {
      return "Déverrouillez avance";
    }

    if (language == SystemLanguage.Japanese)
    {
      return "事前のロックを解除";
    }

    return "Unlock in advance";
  }

  /// <summary>
  /// Adds a Russian branch. Chinese and Simplified Chinese are tested separately but return the
  /// same string.
  /// </summary>
  public static string GetEachTipsText()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese)
    {
      return "五个金币可以解锁一页提示";
    }
    if (language == SystemLanguage.ChineseSimplified)
    {
      return "五个金币可以解锁一页提示";
    }
    if (language == SystemLanguage.ChineseTraditional)
    {
      return "五個金幣可以解鎖一頁提示";
    }

    if (language == SystemLanguage.German)
    {
      return "Die Freischaltung jeder Seite erfordert 5 Goldmünzen";
    }

    if (language == SystemLanguage.Korean)
    {
      return "각 페이지의 잠금을 해제하려면 5 개의 금화가 필요합니다.";
    }

    if (language == SystemLanguage.French)
    {
      return "Débloquer chaque page nécessite 5 pièces d'or";
    }

    if (language == SystemLanguage.Japanese)
    {
      return "各ページのロックを解除するには5個の金貨が必要です";
    }

    if (language == SystemLanguage.Russian)
    {
      return "5 золото отпереть один подсказка";
    }

    return "Each tips can be unlocked with 5 gold coins";
  }

  /// <summary>
  /// All three Chinese values return the same Simplified Chinese string. Every other language,
  /// including Japanese, gets English.
  /// </summary>
  public static string PJToGetCoins()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese)
    {
      return "评论游戏";
    }
    if (language == SystemLanguage.ChineseSimplified)
    {
      return "评论游戏";
    }
    if (language == SystemLanguage.ChineseTraditional)
    {
      return "评论游戏";
    }

    return "Review game";
  }

  /// <summary>
  /// Covers the same languages as text1, plus Russian.
  /// </summary>
  public static string GetFreeGoldPJText()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified)
    {
      return "给个好评";
    }
    if (language == SystemLanguage.ChineseTraditional)
    {
      return "給個好評";
    }

    if (language == SystemLanguage.German)
    {
      return "Geben sie ein Großes lob";
    }

    if (language == SystemLanguage.Korean)
    {
      return "여기 개 호평";
    }

    if (language == SystemLanguage.French)
    {
      return "- un éloge";
    }

    if (language == SystemLanguage.Japanese)
    {
      return "好評を与える";
    }

    if (language == SystemLanguage.Russian)
    {
      return "дать  высокую оценку";
    }

    return "Give a good opinion";
  }


  /// <summary>
  /// Only Chinese in any variant and Japanese are translated, and all three Chinese values share
  /// one string. The next two store methods follow the same rule.
  /// </summary>
  public static string GetstoreDetil1()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
    {
      return "30个金币";
    }
    if (language == SystemLanguage.Japanese)
    {
      return "30個の金貨";
    }

    return "30 gold coins";
  }

  //当前关卡
  public static string GetstoreDetil_curLevel()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
    {
      return "当前关卡";
    }
    if (language == SystemLanguage.Japanese)
    {
      return "現在のステージ";
    }

    return "Current level";
  }



  public static string GetstoreDetil2()
  {
    SystemLanguage language = Application.systemLanguage;
    if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
    {
      return "所有关卡";
    }
    if (language == SystemLanguage.Japanese)
    {
      return "すべてのステージ";
    }

    return "All levels";
  }

}
