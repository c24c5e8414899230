/*
 * Makes two layer transforms follow a scrolled Content panel horizontally. OnValueChange reads
 * Content's local x on each call. Update does nothing, so the layers move only when OnValueChange
 * is invoked. Start invokes it once, after applying a nonzero startPosX.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveMap : MonoBehaviour
{
    public RectTransform Content;
    public float layer1_width;
    public float layer2_width;
    public float layer3_width;
    public float layer4_width;
    public float layer5_width;
    public float layer6_width;
    public Transform store1;
    public Transform store2;
    public Transform store3;
    public Transform store4;
    public Transform store5;
    public Transform store6;

    float NowPos;

    public float startPosX;

    void Start()
    {
        if (startPosX != 0)
        {
            Content.localPosition = new Vector3(startPosX, Content.localPosition.y, Content.localPosition.z);
            OnValueChange();
        }
    }

    public void OnValueChange()
    {
        NowPos = Content.localPosition.x;
        store1.localPosition = new Vector3(layer1_width + NowPos, store1.localPosition.y, store1.localPosition.z);

        if (store2 != null)
        {
            // Twice the sum, so this layer moves two units per unit of scroll; e.g. layer2_width
            // 100 and Content x -30 give x 140.
            store2.localPosition = new Vector3((layer2_width + NowPos) * 2, store2.localPosition.y, store2.localPosition.z);

        }

    }

    void Update()
    {
       
    }
}
