/*
 * Slides an about panel in and out: about_btn activates the gx child and eases it to local x 28,
 * while closeBtn eases it back to its starting x and deactivates it when that tween is killed.
 */
using UnityEngine;
using DG.Tweening;
public class showGX : MonoBehaviour {
    Transform root;
    Transform closeBtn;
    Transform about_btn;
    Vector3 startPOS;
    bool isClick = false;
    // Use this for initialization
    void Start () {
        root = transform.Find("gx");
        closeBtn = root.Find("closeBtn");
        about_btn = transform.Find("about_btn");
        NewEventInterface.AddOnEvent(closeBtn, Click11, "onClick");
        NewEventInterface.AddOnEvent(about_btn, Click11, "onClick");
        // The starting position captured here is the target for closing.
        startPOS = root.localPosition;
    }
	
    void Click11(Transform tr)
    {
        if (tr == about_btn)
        {
            root.gameObject.SetActive(true);
            root.DOLocalMoveX(28, 0.5f).SetEase(Ease.OutBack);
        }
        else if (tr == closeBtn)
        {
            // isClick ignores repeated close clicks until the closing tween's kill callback clears
            // it.
            if (isClick) return;
            isClick = true;
            root.DOLocalMoveX(startPOS.x, 0.5f).SetEase(Ease.InBack).OnKill(delegate () {
                root.gameObject.SetActive(false);
                isClick = false;
            });
        }
    }
}
