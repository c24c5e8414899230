/*
 * Panel offering two actions: watching a rewarded video, or the pj button, which calls goToPJ. The
 * title, three content lines and both button labels come from info ids 1 to 6. Saved flags
 * "lookVedio" and "hasPJ" disable the matching button once they are 1. Every button, close
 * included, dismisses the panel after its action.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LookVedioPanel : MonoBehaviour {
	private Transform vedio_btn;
	private Transform pj_btn;
	private Transform close_btn1;
	private Transform root;
	private Text TitleText;
	private Text contentText;
	private Text contentText1;
	private Text contentText2;

	private int pageCount=5;
	private int nowPage=1;

	private string appl;
	// Use this for initialization
	void Awake(){
		vedio_btn = transform.Find ("root/LookVedio");
		pj_btn = transform.Find ("root/pjBtn");
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/close");
		TitleText = transform.Find ("root/biaoti").GetComponent<Text>();
		contentText = transform.Find ("root/neirong1").GetComponent<Text>();
		contentText1 = transform.Find ("root/neirong2").GetComponent<Text>();
		contentText2 = transform.Find ("root/neirong3").GetComponent<Text>();

		// All three buttons route to the same onClick method; only the last argument differs.
		EventInterface.AddOnEvent (vedio_btn.gameObject, gameObject, "onClick", "ButtononClick");
		EventInterface.AddOnEvent (pj_btn.gameObject, gameObject, "onClick", "ButtononClick");
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");	

		TitleText.text = otherInfo.getInfo(1);
		contentText.text = otherInfo.getInfo(2);
		contentText1.text = otherInfo.getInfo(3);
		contentText2.text = otherInfo.getInfo(4);
		vedio_btn.Find ("Text").GetComponent<Text> ().text = otherInfo.getInfo (5);
		pj_btn.Find ("Text").GetComponent<Text> ().text = otherInfo.getInfo (6);

		// This panel only reads "lookVedio" and never writes it.
		if (PlayerPrefs.GetInt ("lookVedio", 0) == 1) {
			vedio_btn.GetComponent<Button> ().interactable = false;
		}
		if (PlayerPrefs.GetInt ("hasPJ", 0) == 1) {
			pj_btn.GetComponent<Button> ().interactable = false;
		}
	}


	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		// The pj click stores "hasPJ" right after calling goToPJ, so the button is disabled the
		// next time the panel opens.
		if (tr == pj_btn) {
			GameManager.GetInstance ().goToPJ ();
			PlayerPrefs.SetInt ("hasPJ", 1);
		} else if (tr == vedio_btn && ADBase.instance != null && ADBase.instance.RewardedVideoIsReady ()) {
			ADBase.instance.PlayRewardedVideo ();
		}
		root.DOScale (new Vector3 (0, 0, 0), 0.4f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});

	}

	void Update(){

	}
}
