/*
 * Runs a 3×3 sliding-tile puzzle. The tiles are btnRoot children named "1" to "9", and the slot
 * positions are posRoot children with the same names. list holds which tile occupies each cell,
 * while btnList is the solved order. The tile numbered noneNumb is the gap, and the posRoot child
 * of that number doubles as a marker that follows the gap. Click1 slides a tile next to the gap,
 * move1 swaps it in list and on screen, and check calls onOpen once list equals btnList.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class move_fk_g1 : baseGuizi
{
    int[,] btnList;
    int[,] list;
    Transform btnRoot;
    Transform PosRoot;

    bool isOver;
    bool isInit;

    /// <summary>
    /// Tile number treated as the empty cell; a 0 from the inspector is replaced by 9.
    /// </summary>
    public int noneNumb;

    /// <summary>
    /// Original position of the posRoot gap marker, captured before any move so that init can put
    /// it back.
    /// </summary>
    Vector3 oldPos;

    void Start()
    {

        if (noneNumb == 0)
        {
            noneNumb = 9;
        }
        btnList = new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
        list = new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } };
        btnRoot = transform.Find("btnRoot");
        PosRoot = transform.Find("posRoot");

        oldPos = PosRoot.Find(noneNumb + "").localPosition;

        init();
    }

    new void OnEnable()
    {
        base.OnEnable();
        if (isInit)
        {
            init();
        }
    }

    void init()
    {

        // Restore first: the loop below reads slot noneNumb's position, which earlier moves have
        // shifted.
        PosRoot.Find(noneNumb + "").localPosition = oldPos;

        // A fixed starting layout, not shuffled; with noneNumb 9, canPass would count 18 for it,
        // an even total.
        ArrayList newList = new ArrayList()
        {
            9,8,2,1,3,5,6,4,7
        };

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                list[i, j] = (int)(newList[i * 3 + j]);
            }
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Requires btnRoot children for all nine numbers, including the gap's, and posRoot
                // children "1" to "9".
                btnRoot.Find(list[i, j] + "").localPosition = PosRoot.Find(i * 3 + j + 1 + "").localPosition;
            }
        }

        isInit = true;

        int numb = getIndexNumb(noneNumb);

        if (numb == -1)
        {
            return;
        }
        // Example: the gap 9 sits at flat index 0, so the marker moves to slot "1".
        PosRoot.Find(noneNumb + "").localPosition = PosRoot.Find((numb + 1) + "").localPosition;

    }

    int getIndexNumb(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return i * 3 + j;
                }
            }
        }
        return -1;
    }

    bool isInList(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return true;
                }
            }
        }
        return false;
    }

    int[] GetIndex(int numb)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] == numb)
                {
                    return new int[2] { i, j };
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

        int[] start = GetIndex(numb);

        if (start == null)
        {
            return;
        }


        // Neighbours are tested left, right, up, down; only one cell holds the gap, so at most one
        // branch matches.
        if (start[1] - 1 >= 0 && list[start[0], start[1] - 1] == noneNumb)
        {
            move1(go.transform, start, new int[2] { start[0], start[1] - 1 });
        }
        else if (start[1] + 1 < 3 && list[start[0], start[1] + 1] == noneNumb)
        {
            move1(go.transform, start, new int[2] { start[0], start[1] + 1 });
        }
        else if (start[0] - 1 >= 0 && list[start[0] - 1, start[1]] == noneNumb)
        {
            move1(go.transform, start, new int[2] { start[0] - 1, start[1] });
        }
        else if (start[0] + 1 < 3 && list[start[0] + 1, start[1]] == noneNumb)
        {
            move1(go.transform, start, new int[2] { start[0] + 1, start[1] });
        }
    }

    /// <summary>
    /// The tile tweens to the gap marker while the marker jumps to the tile's old position, then
    /// list swaps the two numbers; the marker's position must be read before it is moved.
    /// </summary>
    void move1(Transform tr, int[] start, int[] target)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Vector3 OldTargetPos = tr.localPosition;
        tr.DOLocalMove(PosRoot.Find(list[target[0], target[1]] + "").localPosition, 0.1f);
        PosRoot.Find(list[target[0], target[1]] + "").localPosition = OldTargetPos;
        list[start[0], start[1]] = noneNumb;
        list[target[0], target[1]] = int.Parse(tr.name);

        check();
    }

    void check()
    {

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (list[i, j] != btnList[i, j])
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
            if (key == (int)(ar[i]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds a permutation by drawing distinct random indexes until every one is used, then
    /// recursively draws again until canPass accepts the order.
    /// </summary>
    public ArrayList RandomSort(ArrayList array)
    {
        var count = array.Count;

        System.Collections.Generic.List<int> randomIntList = new System.Collections.Generic.List<int>(); //声明一个结果集
        ArrayList resultArray = new ArrayList();

        var random = new System.Random();


        while (randomIntList.Count < count)  //判断结果集的长度是否小于指定生成的随机数个数
        {
            var randomInt = random.Next(0, count);
            if (!randomIntList.Contains(randomInt)) //判断结果集中是否包含生成的随机数，没有就将随机数加入，有的话就重新生成
            {
                randomIntList.Add(randomInt);
                resultArray.Add(array[randomInt]);
            }
        }
        if (canPass(resultArray))
        {
            return resultArray;
        }
        else
        {
            return RandomSort(resultArray);
        }

    }

    /// <summary>
    /// Counts the earlier entries smaller than the one at index, ignoring the gap; e.g. in
    /// 9,8,2,1,3 with gap 9, entry 3 counts 2 and 1, giving 2.
    /// </summary>
    int GetLessSelfCount(int index, ArrayList newlist)
    {
        int selfNumb = (int)(newlist[index]);
        if (selfNumb == noneNumb)
        {
            return 0;
        }

        int a = 0;
        for (int i = 0; i < index; i++)
        {
            if ((int)(newlist[i]) < selfNumb && noneNumb != (int)(newlist[i]))
            {
                a++;
            }
        }

        print("count====" + a);
        return a;
    }

    /// <summary>
    /// With eight non-gap tiles there are 28 pairs, an even number, so this total has the same
    /// parity as the inversion count; an even inversion count is the known condition for a 3×3
    /// layout to be solvable.
    /// </summary>
    bool canPass(ArrayList newlist)
    {

        int a = 0;
        for (int i = 0; i < newlist.Count; i++)
        {
            a += GetLessSelfCount(i, newlist);
        }
        print("all====" + a);

        if (a % 2 == 0)
        {

            return true;
        }
        return false;
    }
}
