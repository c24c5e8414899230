/*
 * Two-button prompt that never closes itself: ok opens the address held in
 * GameManager.updata_apkURL, and no quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class gotoChina : MonoBehaviour {
	private Transform close_btn1;
	private Transform updata_btn;
	private Transform root;
	private Text titleMessage;
	private Text messageText;
	public Text tipText;

	// Use this for initialization
	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/no");
		updata_btn = transform.Find ("root/ok");
		titleMessage = transform.Find ("root/message1").GetComponent<Text> ();
		messageText = transform.Find ("root/message").GetComponent<Text> ();

		// Registers the onClick delegate directly, not the method-name string that EventInterface
		// uses.
		NewEventInterface.AddOnEvent (close_btn1, onClick, "onClick");
		NewEventInterface.AddOnEvent (updata_btn, onClick, "onClick");
	}


	//btn
	public void onClick(Transform tr){

		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		if (tr == updata_btn) {
			Application.OpenURL (GameManager.updata_apkURL);
		} else if (tr == close_btn1) {
			Application.Quit();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
