/*
 * On each mouse press over this object's collider, spawns a click-effect prefab under the
 * Canvas_ui canvas at the pointer, replacing any effect from the previous press. Start must run
 * first, since it caches the canvas root used for placement.
 */
using UnityEngine;
using UnityEngine.UI;
public class sc_clickEffivt : MonoBehaviour {
    GameObject profbs;
    GameObject showItem;
    Transform root;
    Canvas canvas;
    // Use this for initialization
    void Start () {
        root = GameObject.Find("Canvas_ui").transform;
        canvas = root.GetComponent<Canvas>();
       
    }
	
	void OnMouseDown () {
        // The prefab is loaded on the first press and reused afterwards.
        if (profbs == null)
        {
            profbs = Resources.Load("Prefabs/public/clickEffect") as GameObject;
        }
        if (showItem != null)
        {
            DestroyImmediate(showItem);
        }
        Vector2 localPos = Vector2.one;
        // Converts the screen pointer into coordinates local to the canvas rect, using the canvas
        // camera; the result becomes the effect's local position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition,
                                                canvas.worldCamera, out localPos);
        showItem = GameObject.Instantiate(profbs);
        showItem.transform.SetParent(root, false);
        showItem.transform.localPosition = new Vector3(localPos.x, localPos.y, 0);
    }
}
