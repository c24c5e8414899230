/*
 * Sliding 3x3 tile puzzle. Tiles under "btnRoot" and slot markers under "posRoot" are both named
 * "1" to "9". list records which tile occupies each cell, with 9 standing for the empty cell, and
 * the "9" marker is moved to follow that empty cell. init shuffles a solvable layout, Click1
 * slides a clicked tile into an adjacent empty cell, and check calls onOpen when list equals the
 * ordered btnList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class move_fk : baseGuizi
{
  int[,] btnList;
  int[,] list;
  Transform btnRoot;
  Transform PosRoot;
  bool isOver;
  bool isInit;
  void Start()
  {
    btnList = new int[3, 3] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
    list = new int[3, 3] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
    btnRoot = transform.Find("btnRoot");
    PosRoot = transform.Find("posRoot");
    // Stores the empty marker's starting spot, which is also slot 9 at the bottom right. init
    // restores it so that slot-9 lookups are correct before the marker moves again.
    oldPos = PosRoot.Find("9").localPosition;
    init();
  }
  void OnEnable()
  {
    base.OnEnable();
    if (isInit)
    {
      init();
    }
  }
  void init()
  {
    PosRoot.Find("9").localPosition = oldPos;
    ArrayList list2 = new ArrayList();
    for (int i = 0; i < 9; i++)
    {
      list2.Add(i + 1);
    }
    list2 = RandomSort(list2);
    //逆序数为奇数的排列无解，交换 1 和 2 使其有解
    int inversions = 0;
    // Counts inversions among tiles 1 to 8 only, skipping the empty 9. For the order 2,1,3,...,8,
    // with 9 anywhere, the count is 1, so 1 and 2 are swapped.
    for (int i = 0; i < 9; i++)
    {
      for (int v = i + 1; v < 9; v++)
      {
        if ((int)list2[i] != 9 && (int)list2[v] != 9 && (int)list2[i] > (int)list2[v])
        {
          inversions++;
        }
      }
    }
    if (inversions % 2 == 1)
    {
      // Swapping the values 1 and 2 flips only their own pair and leaves the order of every other
      // pair unchanged. The count therefore changes by exactly one and becomes even.
      int one = list2.IndexOf(1);
      list2[list2.IndexOf(2)] = 1;
      list2[one] = 2;
    }

    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        list[i, v] = (int)list2[i * 3 + v];
      }
    }

    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        print(list[i, v]);
        // Places tile list[i,v] on slot i*3+v+1. For example, the cell at row 2, column 0 uses
        // slot "7".
        btnRoot.Find(list[i, v] + string.Empty).localPosition = PosRoot.Find(i * 3 + v + 1 + string.Empty).localPosition;
      }
    }
    isInit = true;
    int index = getIndexNumb(9);
    if (index == -1)
    {
      return;
    }
    // getIndexNumb returns a 0-based cell, so adding 1 gives the slot name.
    PosRoot.Find("9").localPosition = PosRoot.Find(index + 1 + string.Empty).localPosition;

  }
  int getIndexNumb(int numb)
  {
    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        if (list[i, v] == numb)
        {
          return i * 3 + v;
        }
      }
    }
    return -1;
  }

  bool isInList(int numb)
  {
    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        if (list[i, v] == numb)
        {
          return true;
        }
      }
    }
    return false;
  }

  Vector3 oldPos = new Vector3();



  int[] GetIndex(int numb)
  {
    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        if (list[i, v] == numb)
        {
          return new int[2] { i, v };
        }
      }
    }
    print(123123123);
    return null;
  }
  public void Click1(GameObject go)
  {
    if (isOver)
    {
      return;
    }
    int numb = int.Parse(go.name);
    int[] index = GetIndex(numb);
    if (index == null)
    {
      return;
    }
    // Tests left, right, up, then down for the empty cell. A tile with no empty neighbour does
    // nothing.
    if (index[1] - 1 >= 0 && list[index[0], index[1] - 1] == 9)
    {
      move1(go.transform, index, new int[2] { index[0], index[1] - 1 });
    }
    else if (index[1] + 1 < 3 && list[index[0], index[1] + 1] == 9)
    {
      move1(go.transform, index, new int[2] { index[0], index[1] + 1 });
    }
    else if (index[0] - 1 >= 0 && list[index[0] - 1, index[1]] == 9)
    {
      move1(go.transform, index, new int[2] { index[0] - 1, index[1] });
    }
    else if (index[0] + 1 < 3 && list[index[0] + 1, index[1]] == 9)
    {
      move1(go.transform, index, new int[2] { index[0] + 1, index[1] });
    }
  }

  void move1(Transform tr, int[] start, int[] target)
  {
    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    // The tile animates over 0.3 seconds to the empty marker's position, and the marker jumps at
    // once to where the tile was, so the marker keeps tracking the empty cell.
    Vector3 OldTargetPos = tr.localPosition;
    tr.DOLocalMove(PosRoot.Find(list[target[0], target[1]] + string.Empty).localPosition, 0.3f);
    PosRoot.Find(list[target[0], target[1]] + string.Empty).localPosition = OldTargetPos;

    list[start[0], start[1]] = 9;
    list[target[0], target[1]] = int.Parse(tr.name);
    check();

  }

  void check()
  {
    for (int i = 0; i < 3; i++)
    {
      for (int v = 0; v < 3; v++)
      {
        if (list[i, v] != btnList[i, v])
        {
          return;
        }
      }
    }
    onOpen();
  }

  int GetIndex(int key, ArrayList ar)
  {
    for (int i = 0; i < ar.Count; i++)
    {
      if (key == (int)ar[i])
      {
        return i;
      }
    }
    return -1;
  }
  void Update()
  {

  }



  /// <summary>
  /// Builds a permutation by drawing random indices and keeping only unused ones until all n are
  /// taken. A new System.Random is created on each call.
  /// </summary>
  public ArrayList RandomSort(ArrayList array)
  {
    int n = array.Count;
    List<int> indexList = new List<int>();
    ArrayList newlist = new ArrayList();
    //随机排序
    System.Random rd = new System.Random();
    while (indexList.Count < n)
    {
      int index = rd.Next(0, n);
      if (!indexList.Contains(index))
      {
        indexList.Add(index);
        newlist.Add(array[index]); //记录排序后的数据
      }
    }
    return newlist;
  }


}
