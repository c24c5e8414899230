using UnityEngine;

//音乐管理器，由 addMusicManager 挂载到开始场景，过场景不销毁
public class audioManager : MonoBehaviour
{
    private static audioManager instance;
    private AudioSource source;

    /// <summary>
    /// Returns the manager that exists, or null (addMusicManager adds one then).
    /// </summary>
    public static audioManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        source = gameObject.AddComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    //播放一次音效，path 为 Resources 下的路径
    public void PlaySoundEffect(string path)
    {
        AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
        if (clip == null)
        {
            print("没有找到音效" + path);
            return;
        }
        source.PlayOneShot(clip);
    }
}
