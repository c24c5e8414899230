/*
 * Redemption-code panel: the player types a code, ok sends it to a web service in a coroutine, and
 * the JSON reply decides which message is shown. A successful reply grants 30 gold, stores
 * "useCode" as 1 so later attempts are refused locally, and hides the redeem button in uiManager.
 * The isSend flag and a waiting overlay cover the time the request is in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class jihuomaPanel : MonoBehaviour
{
    private Transform close_btn1;
    private Transform root;
    private Transform okBtn;

    InputField codeInput;

    /// <summary>
    /// True while a request is pending; ok clicks are ignored until the coroutine clears it.
    /// </summary>
    private bool isSend=false;

    // Use this for initialization
    void Awake()
    {
        root = transform.Find("root");
        // The root starts at zero scale so the bounce-in always grows from nothing.
        root.localScale = Vector2.zero;
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		close_btn1 = transform.Find("root/close");
        okBtn = transform.Find("root/ok");
        codeInput = transform.Find("root/InputField").GetComponent<InputField>();
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(okBtn, onClick, "onClick");

       
    }

    public void onClick(Transform tr)
    {
        if (tr == okBtn)
        {
			// The checks run in order: empty input, a code already used on this device, then a
			// request already pending.
			if (codeInput.text == string.Empty) {
				GameManager.GetInstance ().showMessage ("错误","兑换码不能为空！");
			} else {
				if (PlayerPrefs.GetInt ("useCode", 0) == 1) {
					GameManager.GetInstance ().showMessage ("错误","您已经兑换过了！");
					return;
				} else {
					if (isSend) {
						return;
					}
					GameManager.GetInstance ().showWaiting (30);
					StartCoroutine (UploadConfig (codeInput.text));
					isSend = true;
				}
			}
        }
        else if (tr == close_btn1)
        {
            close();
        }
        // The button sound plays after the action, for ok and close alike.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    }

    void close()
    {
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(delegate ()
        {
            Destroy(gameObject);
        });
    }

	private IEnumerator UploadConfig(string code)
	{
		// The code is escaped with Uri.EscapeDataString before it goes into the query string, so
		// characters such as spaces or & stay part of the value.
		WWW www = new WWW("http://redeem.example/usecodess.php?usecode="+Uri.EscapeDataString(code));
		yield return www;
		// On a network error the flag and overlay are cleared but the panel stays open, so the
		// player can try again.
		if (!string.IsNullOrEmpty(www.error))
		{
			print(www.error);
			isSend = false;
			GameManager.GetInstance ().closeWaiting ();
		}
		else
		{
			print(www.text);
			cofigInfo ci = cofigInfo.CreateFromJSON (www.text);
			print (ci.state);
			print (ci.comment);
			isSend = false;
			GameManager.GetInstance ().closeWaiting ();

			// States 1001 to 1004 each show an error. A state not listed shows nothing, but the
			// panel is still closed below.
			switch(ci.state){
			case 1001:
				GameManager.GetInstance ().showMessage ("错误","兑换码格式错误！");
				break;
			case 1002:
				GameManager.GetInstance ().showMessage ("错误","服务器错误，请联系客服！");
				break;
			case 1003:
				GameManager.GetInstance ().showMessage ("错误","兑换码不存在！");
				break;
			case 1004:
				GameManager.GetInstance ().showMessage ("错误","兑换码已使用过！");
				break;
			case 1:
				// The flag is saved before gold is added, so from then on this device refuses
				// another code locally.
				PlayerPrefs.SetInt ("useCode", 1);
				audioManager.GetInstance ().PlaySoundEffect ("music/GetGold");
				GameManager.GetInstance ().showMessage ("成功","兑换成功！金币+30");
				GameManager.GetInstance().addGold(30);
				if (uiManager.instance != null) {
					uiManager.instance.jihuoma_btn.gameObject.SetActive (false);
				}
				break;
			}
			close();
		}
	}

    // Update is called once per frame
    void Update(){
			
	}
}
