/*
 * Runs a one-second Z-scale tween to 1 and destroys its own game object when that tween ends or is
 * killed.
 */
using UnityEngine;
using DG.Tweening;

public class clickEffect : MonoBehaviour
{
    clickEffect cl;
	// Use this for initialization
	void Start ()
    {
        cl = this;
        transform.DOScaleZ(1, 1).OnKill(delegate ()
        {
            if (cl != null)
            {
                DestroyImmediate(this.gameObject);
            }
        });
    }	
}
