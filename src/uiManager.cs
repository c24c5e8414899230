using UnityEngine;

public class uiManager : MonoBehaviour
{
    public static uiManager instance;
    //兑换码按钮
    public Transform jihuoma_btn;

    void Awake()
    {
        instance = this;
    }
}
