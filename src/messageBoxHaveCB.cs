/*
 * Dialog with an ok and a close button where only ok runs a callback supplied by the caller; both
 * buttons dismiss the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class messageBoxHaveCB : MonoBehaviour {
	private Transform close_btn1;
	private Transform root;
	private Transform okBtn;
	private Text titleMessage;
	private Text messageText;

	private Action AC;
	// Use this for initialization
	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = root.Find ("close");
		okBtn = root.Find ("ok");
		titleMessage = transform.Find ("root/message1").GetComponent<Text>();
		messageText = transform.Find ("root/message").GetComponent<Text>();

		NewEventInterface.AddOnEvent (close_btn1, onClick, "onClick");
		NewEventInterface.AddOnEvent (okBtn, onClick, "onClick");
	}

	/// <summary>
	/// Must be called after Awake, because it writes to Text fields found there. btnText labels the
	/// close button, not ok.
	/// </summary>
	public void showMessage(string title,string message,string btnText,Action cb){
		AC = cb;
		titleMessage.text = title;
		messageText.text = message;
		close_btn1.Find ("Text").GetComponent<Text> ().text = btnText;
	}

	public void onClick(Transform tr){

		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		// A null callback is skipped, so callers can pass null for a dialog that only informs.
		if (AC != null && okBtn==tr) {
			AC ();
		}
		root.DOScale (new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});
	}




	// Update is called once per frame
	void Update () {
		
	}
}
