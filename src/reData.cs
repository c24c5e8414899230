/*
 * Shows a confirmation popup that scales its root in on Awake and routes both buttons to onClick
 * through SendMessage. OK deletes the chosen level's saved data through GameInfoDataManager and
 * hides that level's ClearData marker on LevelPanel. Either button then scales the root to zero
 * and destroys the popup when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//重置关卡的确认弹窗：确定后清除 LevelPanel.instance.reDataLevel 这一关的存档
public class reData : MonoBehaviour {
	private Transform ok_btn;
	private Transform close_btn1;
	private Transform root;
	private Text message;

	void Awake () {
		root = transform.Find ("root");
		root.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack);
		ok_btn = transform.Find ("root/ok");
		close_btn1 = transform.Find ("root/close");

		message = transform.Find ("root/message").GetComponent<Text>();

		// EventInterface sends onClick to this object with the clicked button's GameObject as the
		// argument, so onClick compares Transforms to tell the buttons apart.
		EventInterface.AddOnEvent (ok_btn.gameObject, gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent (close_btn1.gameObject, gameObject, "onClick", "onClick");

		message.text = otherInfo.getInfo(28);
	}

	//btn
	public void onClick(GameObject go){
		Transform tr = go.transform;
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		if (tr == ok_btn) {
			int level = LevelPanel.instance.reDataLevel;
			GameInfoDataManager.GetInstance ().deleLevelData (level);
			LevelPanel.instance.transform.Find ("root/ClearData/" + level).gameObject.SetActive (false);
		}
		// OnKill also fires when the tween completes and is killed, so Destroy runs only after the
		// scale-out ends.
		root.DOScale (0, 0.3f).SetEase (Ease.InBack).OnKill (delegate() {
			Destroy (gameObject);
		});
	}
}
