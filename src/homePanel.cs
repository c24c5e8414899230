/*
 * Publishes the home panel in a static field on Awake, and show reactivates it.
 */
using UnityEngine;

//主界面
public class homePanel : MonoBehaviour
{
    public static homePanel instance;

    void Awake()
    {
        instance = this;
    }

    //关卡界面关闭后重新显示主界面
    public void show()
    {
        gameObject.SetActive(true);
    }
}
