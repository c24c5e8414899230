using UnityEngine;

public class aotoDestory: MonoBehaviour {

    public float time;
    public GameObject destoryGo;
    // Use this for initialization
    void Start () {
        // Destroys destoryGo, not necessarily this object, after time via the shared timer.
        timerManager.GetInstance().addTimer(time, delegate (int timerID, object userData) {
            UnityEngine.Object.DestroyObject(destoryGo);
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
