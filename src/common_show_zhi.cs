/*
 * Popup that shows a large picture of the selected scene object when its name contains "zhi". The
 * sprite is loaded from a per-level Resources folder, the image grows in on enable, and the return
 * button shrinks it before going back one panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class common_show_zhi : MonoBehaviour {
	private Transform btn_return;

	private Transform image;

	private bool isInit;

	private void Start()
	{
		btn_return = transform.Find("return");
		btn_return.gameObject.SetActive(false);
		
		image = transform.Find("image");
		show();
		
		EventInterface.AddOnEvent(btn_return.gameObject, gameObject, "Click",
			"onClick");
	}

	private void OnEnable()
	{
		// On this path, references missing before Start are found and the image is reset to zero
		// scale before growing.
		if (!isInit)
		{
			transform.GetComponent<Image>().DOFade(0.7f, 0);
			if (image == null)
			{
				image = transform.Find("image");
				btn_return = transform.Find("return");
			}

			image.localScale = Vector3.zero;
		}

		image.DOScale(new Vector3(1f, 1f, 1f), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
		{
			btn_return.gameObject.SetActive(true);
		});
	}

	public void show()
	{
		GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ();
		if (selectOBJ != null && selectOBJ.name.Contains("zhi"))
		{
			// For example, level 2 and object "zhi_1" load the sprite at "item2/zhi_1".
			string PicPath = "item" + GameManager.cur_level+"/";
			
			Sprite sprite =
				Resources.Load(PicPath + selectOBJ.name, typeof(Sprite)) as Sprite;
			// If the sprite is missing, a message is logged and the old sprite stays on screen.
			if (sprite == null)
			{
				print("没有找到资源" + selectOBJ.name);
				return;
			}

			image = transform.Find("image");
			image.GetComponent<Image>().sprite = sprite;
			image.GetComponent<Image>().SetNativeSize();
		}
	}

	public void Click(GameObject go)
	{
		Transform clickTr = go.transform;
		// Only the return button reacts; it hides itself so repeat taps are ignored during the 0.2
		// s shrink.
		if (clickTr == btn_return)
		{
			btn_return.gameObject.SetActive(false);
			audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
			image.DOScale(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.InBack).OnKill(over);
		}
	}

	private void over()
	{
		gameSceneManager.instance.lastPanel(false, false);
	}
}
