/*
 * Panel for a one-time first purchase that destroys itself in Awake, as soon as it is created.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FirstPayPanel : MonoBehaviour {
	private Transform close_btn1;
	private Transform root;
	private Transform okBtn;
	// Use this for initialization
	void Awake () {
		Destroy (gameObject);
	}

	public void onClick(Transform tr){
		close ();
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		if (okBtn == tr) {
			// A "firstPay" value of 0, which is also the default when it is unset, allows the
			// purchase. Any other value shows a notice instead.
			if (PlayerPrefs.GetInt ("firstPay") == 0) {
				GameManager.GetInstance().BuyProduct ("first_pay");
			} else {
				GameManager.GetInstance ().showMessage ("提示", "你已经买过一次了");
			}
		}
	}

	void close(){
		root.DOScale (new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});
	}
	// Update is called once per frame
	void Update () {
		
	}
}
