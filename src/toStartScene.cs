/*
 * On start, sets the current level to 122 and loads the loading scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class toStartScene : MonoBehaviour {


	void Start () {
        GameManager.cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
    
	void Update () {
	
	}
}
