using UnityEngine;
using System;

public class animCB : MonoBehaviour
{
    public Action cb;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Calls cb once when this object is destroyed. A null cb does nothing.
    /// </summary>
    void OnDestroy()
    {
        if (cb != null) {
            cb();
        }
    }
}
