using UnityEngine;

//挂载到开始场景，判断是否有音乐管理器
public class addMusicManager : MonoBehaviour {

    void Awake()
    {
        // Adds an audioManager only when GetInstance finds none, which avoids a duplicate.
        if (audioManager.GetInstance() == null)
        {
            gameObject.AddComponent(typeof(audioManager));

        }
    }
    // Update is called once per frame
    void Update () {
        
	}
}
