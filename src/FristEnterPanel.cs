/*
 * Bounce-in panel with a single close button: clicking it plays the button sound, shrinks the root
 * to zero and destroys the panel when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class FristEnterPanel : MonoBehaviour {
	private Transform shop_btn;
	private Transform close_btn1;
	private Transform root;
	private Text message;
	public Text tipText;

	// Use this for initialization
	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/close");
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");
		
	}


	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
	
		// The float overload scales all three axes to 0 at once.
		root.DOScale (0, 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
