/*
 * Panel that grows in with a bounce, shows localized title and description text, and offers three
 * purchase buttons plus a close button. Awake wires all four buttons to the single onClick
 * handler, which tells them apart by comparing the clicked Transform with the cached ones. A saved
 * "isDas" flag of 1 swaps the visible section from "1" to "2", both at startup and whenever reShow
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DSPanel : MonoBehaviour {
	private Transform close_btn1;
	private Transform root;
	//bnt
	private Transform ds1;
	private Transform ds2;
	private Transform ds3;


	private string appl;
	private bool isClick = false;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently created panel and lets other code call
	/// reShow on it.
	/// </summary>
	public static DSPanel instance;

	Text	biaoti;
	Text	jieshao1;
	Text	jieshao2;

	Text	price1;
	Text	price2;
	Text	price3;

	// Use this for initialization
	void Awake(){
		instance = this;
		root = transform.Find("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/close");

		biaoti = root.Find ("biaoti").GetComponent<Text> ();
		jieshao1 = root.Find ("1/js").GetComponent<Text> ();
		jieshao2 = root.Find ("2/js").GetComponent<Text> ();

		ds1 = root.Find ("allBtn/ds1_btn");
		ds2 = root.Find ("allBtn/ds2_btn");
		ds3 = root.Find ("allBtn/ds3_btn");

		price1 = root.Find ("allBtn/ds1_btn/Text").GetComponent<Text> ();
		price2 = root.Find ("allBtn/ds2_btn/Text").GetComponent<Text> ();
		price3 = root.Find ("allBtn/ds3_btn/Text").GetComponent<Text> ();

		// Info ids 24, 23 and 25 supply the title and the descriptions of the two sections.
		biaoti.text = otherInfo.getInfo (24);
		jieshao1.text = otherInfo.getInfo (23);
		jieshao2.text = otherInfo.getInfo (25);
		if (PlayerPrefs.GetInt ("isDas", 0) == 1) {
			root.Find("1").gameObject.SetActive (false);
			root.Find("2").gameObject.SetActive (true);
		}
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");

	
		EventInterface.AddOnEvent (ds1.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (ds2.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (ds3.gameObject, gameObject, "onClick", "onClick");

	}

	/// <summary>
	/// Only ever switches from section 1 to section 2; when the flag is 0 it leaves the current
	/// state unchanged.
	/// </summary>
	public void reShow(){
		if (PlayerPrefs.GetInt ("isDas", 0) == 1) {
			root.Find("1").gameObject.SetActive (false);
			root.Find("2").gameObject.SetActive (true);
		}
	}

	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		// Closing shrinks the root with a back ease and destroys the panel only when the tween is
		// killed, which DOTween does on completion.
		if (tr == close_btn1) {
			root.DOScale (new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
				Destroy (gameObject);
			});
		} else if (tr == ds1) {
			// Each purchase button passes its own product id, and the panel stays open after the
			// request.
			GameManager.GetInstance ().BuyProduct ("ds1");
		} else if (tr == ds2) {
			GameManager.GetInstance ().BuyProduct ("ds2");
		} else if (tr == ds3) {
			GameManager.GetInstance ().BuyProduct ("ds3");
		}
	}

	void Update(){	

	}
}
