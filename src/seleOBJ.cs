/*
 * Two-choice panel: Start finds the sele1 and sele2 buttons and the title text, fills their labels
 * from otherInfo, and routes both buttons to Click. Click copies the chosen button's object and
 * path into inherited fields, hides this panel, then calls the inherited onOpen.
 */
using UnityEngine;

public class seleOBJ : baseGuizi
{
    private Transform seleBtn1;
    private Transform seleBtn2;
    private UnityEngine.UI.Text titleText;
    private UnityEngine.UI.Text btnText1;
    private UnityEngine.UI.Text btnText2;

    public string openStr1;
    public string openStr2;
    public GameObject open1;
    public GameObject open2;
    public int sele1TextID;
    public int sele2TextID;

	// Use this for initialization
    void Start()
    {
        seleBtn1 = transform.Find("sele1");
        seleBtn2 = transform.Find("sele2");
        titleText = transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        btnText1 = seleBtn1.Find("Text").GetComponent<UnityEngine.UI.Text>();
        btnText2 = seleBtn2.Find("Text").GetComponent<UnityEngine.UI.Text>();
        NewEventInterface.AddOnEvent(seleBtn1, Click, "onClick");
        NewEventInterface.AddOnEvent(seleBtn2, Click, "onClick");
        // The title always uses info id 12, while the button labels use the ids set on the
        // component.
        titleText.text = otherInfo.getInfo(12);
        btnText1.text = otherInfo.getInfo(sele1TextID);
        btnText2.text = otherInfo.getInfo(sele2TextID);
    }

    void Click(Transform tr)
    {
        if (tr == seleBtn1)
        {
            完成后要打开的OBJ = open1;

            guiziPath = openStr1;
        }
        else if (tr == seleBtn2)
        {
            完成后要打开的OBJ = open2;
            guiziPath = openStr2;
        }
        // The panel is hidden before onOpen runs, after the targets for the chosen button are set.
        this.transform.gameObject.SetActive(false);

        onOpen();
    }
}
