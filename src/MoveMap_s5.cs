/*
 * Makes two layer transforms follow a scrolled Content panel horizontally. Content's x is stored
 * under the PlayerPrefs key "s5Position" when the object is destroyed and restored in Start before
 * the first OnValueChange. The layers only move when OnValueChange is invoked, because Update is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveMap_s5 : MonoBehaviour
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
        float Position = PlayerPrefs.GetFloat("s5Position", 0);
        // A stored 0 cannot be told apart from no stored value, so the inspector startPosX
        // applies; if that is also 0, Content and the layers are left where the scene put them.
        if (Position != 0)
        {
            startPosX = Position;
        }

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
            store2.localPosition = new Vector3((layer2_width + NowPos) * 2, store2.localPosition.y, store2.localPosition.z);

        }

    }

    private void OnDestroy()
    {
        PlayerPrefs.SetFloat("s5Position",Content.localPosition.x);
    }

    void Update()
    {

    }
}
