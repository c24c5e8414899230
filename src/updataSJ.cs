/*
 * On start, passes itemName to setEventIsOk, shows the update display, then calls onOpen.
 */
using UnityEngine;

public class updataSJ : baseGuizi {
    public string itemName;
    Transform showInfo;
    void Start()
    {
        GameManager.GetInstance().setEventIsOk(itemName);
        GameManager.GetInstance().showUpdataSJ();

        onOpen();
    }
    
	void Update () {
	
	}
}
