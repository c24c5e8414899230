/*
 * Paged text viewer with a fixed title and one content text that steps through pages 1 to
 * pageCount using previous and next buttons. All three buttons share onClick, which changes
 * nowPage, then recomputes which arrows are visible and reloads the content.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JSPanel : MonoBehaviour {
	private Transform Last_btn;
	private Transform Next_btn;
	private Transform close_btn1;
	private Transform root;
	private Text TitleText;
	private Text contentText;

	/// <summary>
	/// Pages run from 1 to pageCount, and page n shows info id n + 5, so pages 1 to 5 read ids 6 to
	/// 10.
	/// </summary>
	private int pageCount=5;
	private int nowPage=1;

	private string appl;
	// Use this for initialization
	void Awake(){
		Last_btn = transform.Find ("root/last");
		Next_btn = transform.Find ("root/next");

		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		close_btn1 = transform.Find ("root/close");
		TitleText = transform.Find ("root/biaoti").GetComponent<Text>();
		contentText = transform.Find ("root/neirong").GetComponent<Text>();

		EventInterface.AddOnEvent (Last_btn.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (Next_btn.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");	

		TitleText.text = otherInfo.getInfo(11);
		contentText.text = otherInfo.getInfo(nowPage + 5);
		// The viewer starts on page 1, where there is nothing to go back to.
		Last_btn.gameObject.SetActive (false);

	}

	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		if (tr == Last_btn) {
			nowPage -= 1;
		} else if (tr == Next_btn) {
			nowPage += 1;
		}else if (tr == close_btn1) {
			//X按钮
			root.DOScale (new Vector3 (0, 0, 0), 0.4f).SetEase (Ease.InBack).OnKill (delegate() {
				Destroy (gameObject);
			});
		}

		// The handler has no bounds check of its own; hiding the arrow at each end is what keeps
		// nowPage within 1 to pageCount. A close click leaves nowPage unchanged, so this block and
		// the text reload still run for the current page while the panel shrinks.
		if (nowPage == 1) {
			Last_btn.gameObject.SetActive (false);
			Next_btn.gameObject.SetActive (true);
		} else if (nowPage == pageCount) {
			Next_btn.gameObject.SetActive (false);
			Last_btn.gameObject.SetActive (true);
		}else{
			Next_btn.gameObject.SetActive (true);
			Last_btn.gameObject.SetActive (true);
		}

		contentText.text = otherInfo.getInfo(nowPage + 5);

	}

	void Update(){

	}
}
