/*
 * General dialog with one or two buttons, each with an optional callback. showMessage sets the
 * texts and lays out the buttons, and onClick runs the matching callback before shrinking and
 * destroying the dialog. Awake caches the button labels, so showMessage has to be called after it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class messageShow : MonoBehaviour {
	private Transform close_btn1;
	private Transform close_btn2;
	private Transform root;
	private Text titleMessage;
	private Text messageText;
	private Text btn1Text;
	private Text btn2Text;
	public Text tipText;

	private Action a1;
	private Action a2;
	// Use this for initialization
	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/ok");
		close_btn2 = transform.Find ("root/cancel");
		btn1Text = close_btn1.Find ("Text").GetComponent<Text> ();
		btn2Text = close_btn2.Find ("Text").GetComponent<Text> ();

		titleMessage = transform.Find ("root/message1").GetComponent<Text>();
		messageText = transform.Find ("root/message").GetComponent<Text>();

		NewEventInterface.AddOnEvent (close_btn1, onClick, "onClick");
		NewEventInterface.AddOnEvent (close_btn2, onClick, "onClick");
	}

	public void showMessage(string title,string message,string btnText="",string btnText2="",Action cb=null,Action cb2=null){
		a1 = cb;
		a2 = cb2;
		// An empty btnText keeps the label already on the ok button.
		if (btnText != string.Empty) {
			btn1Text.text = btnText;
		}
		// With a second label the two buttons sit side by side at x -84.5 and 106.4; without one,
		// cancel is hidden and ok moves to x 12. A null btnText2 is not equal to string.Empty, so
		// it also takes the two-button branch.
		if (btnText2 != string.Empty ) {
			btn2Text.text = btnText2;

			close_btn2.gameObject.SetActive(true);
			close_btn1.localPosition = new Vector3(-84.50f,-94.00f,0.00f);
			close_btn2.localPosition = new Vector3(106.40f,-94.00f,0.00f);
		} else {
			close_btn2.gameObject.SetActive(false);
			close_btn1.localPosition = new Vector3(12.00f,-94.00f,0.00f);
		}
		titleMessage.text = title;
		messageText.text = message;
	}

	public void onClick(Transform tr){

		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		// Callbacks are optional, and a button without one still closes the dialog.
		if (tr == close_btn1) {
			if (a1 != null) {
				a1 ();
			}
		} else if (tr == close_btn2) {
			if (a2 != null) {
				a2 ();
			}
		}
		root.DOScale (new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});
	}




	// Update is called once per frame
	void Update () {
		
	}
}
