/*
 * Shows a message in the device language, with Chinese, Japanese or English as the fallback, and a
 * return button that steps back through the panel manager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Event_phone : MonoBehaviour {
	private Transform return_btn;
	private Text te;
	// Use this for initialization
	void Start () {
		return_btn = transform.Find ("return");
		te = transform.Find ("info").GetComponent<Text>();
		EventInterface.AddOnEvent (return_btn.gameObject, gameObject, "Click", "onClick");
		// Any of the three Chinese system language values selects the Chinese text, and every
		// language other than Japanese falls through to English.
		SystemLanguage sl=Application.systemLanguage;
		if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional|| sl == SystemLanguage.Chinese) {
			te.text = "我需要电脑里的一个文件，通过电子邮件发给我，作为回报，我会告诉你开门密码";	
		} else if (sl == SystemLanguage.Japanese) 
		{
			te.text = "私はパソコンの中の1つのファイル、電子メール送ってくれて、見返りとして、私はあなたに教えてドアのパスワード";	
		} 
		else 
		{
			te.text = "I need a file on the computer and send it to me via email. In return, I'll tell you the password";	
		}
	}

	/// <summary>
	/// Registered by name in Start. Only the return button is acted on; for any other caller the
	/// name is just printed.
	/// </summary>
	public void Click(GameObject go){
		print (go.name);
		Transform tr = go.transform;
		if (tr == return_btn) {
			audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
			PanelManager.GetInstance().lastPanel(true, false);
		}
	}
}
