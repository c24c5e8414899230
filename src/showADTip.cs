using UnityEngine;

public class showADTip : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // A PlayerPrefs flag makes the ad notice appear only once per install.
        if(PlayerPrefs.GetInt("showADTip", 0) == 0)
        {
            // Needs "Canvas_ui/Root" in the scene; Find returns null otherwise.
            PanelManager.GetInstance().LoadOther("Prefabs/public/adTip", GameObject.Find("Canvas_ui/Root").transform);
            PlayerPrefs.SetInt("showADTip", 1);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
