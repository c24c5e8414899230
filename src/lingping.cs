/*
 * Fades the first child's Image out over two seconds, then destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class lingping : MonoBehaviour {

	void Start () {
        transform.GetChild(0).GetComponent<Image>().DOFade(0, 2).OnKill(() => Destroy(gameObject));
    }
	
	void Update () {
	
	}
}
