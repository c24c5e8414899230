using UnityEngine;

public class showText : MonoBehaviour
{
    public int id;
    /// <summary>
    /// The text is filled once at Start, so later changes to id are not shown.
    /// </summary>
    void Start()
    {
        transform.GetComponent<UnityEngine.UI.Text>().text = otherInfo.getInfo(id);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
