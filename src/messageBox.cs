/*
 * Bounce-in prompt with a shop button and a close button; its message comes from info id 27.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class messageBox : MonoBehaviour {
	private Transform shop_btn;
	private Transform close_btn1;
	private Transform root;
	private Text message;
	public Text tipText;

	// Use this for initialization
	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		shop_btn = transform.Find ("root/gotoShop");
		close_btn1 = transform.Find ("root/close");

		message = transform.Find ("root/message").GetComponent<Text>();

		EventInterface.AddOnEvent (shop_btn.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");


		message.text = otherInfo.getInfo(27);
	}


	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		if (tr == shop_btn) {
			GameManager.GetInstance().showWaiting (30);
			// The product id is "unlock" followed by LevelPanel.instance.seleUnlockNumb, for
			// example "unlock3" when that value is 3. A waiting overlay is shown first.
			GameManager.GetInstance().BuyProduct ("unlock" + LevelPanel.instance.seleUnlockNumb);
		}
		// Runs for either button, so the panel always closes after a click.
		root.DOScale (0, 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});

	}
	// Update is called once per frame
	void Update () {
		
	}
}
