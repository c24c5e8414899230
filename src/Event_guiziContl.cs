/*
 * Runs a popup panel whose "root" child grows in with an overshoot each time the panel is enabled,
 * and shrinks away when the "return" child is clicked. After it shrinks, the scene manager goes
 * back one panel. On Start it can send a named message to another panel. It also shows or hides
 * each child of root that carries a baseGuizi with a save key, using the open state stored for the
 * level. The return button stays hidden until the grow tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Event_guiziContl : MonoBehaviour
{
    public string CallObjName;

    public string openOverMethod;

    private GameObject CallObj;

    private Transform returnBtn;

    private Transform root;
    private float startTime;
    private bool isInit;
    public int levelInGame;
   

    // Use this for initialization
    private void Start()
    {
        returnBtn = transform.Find("return");
        returnBtn.gameObject.SetActive(false);
        root = transform.Find("root");
        
        NewEventInterface.AddOnEvent(returnBtn, Click, "onClick");
        // The panel named by CallObjName is looked up and sent this message only when a method
        // name is set; an empty name skips the lookup entirely.
        if (openOverMethod != string.Empty)
        {
            CallObj = PanelManager.GetInstance().GetPanel(CallObjName).gameObject;
            if (CallObj == null)
            {
                print("没有找到需要调用的物体");
            }
            else
            {
                CallObj.SendMessage(openOverMethod);
            }
        }

        isInit = true;

        initChildRoot();
    }

    private void OnEnable()
    {
        // OnEnable can run before Start has assigned the fields, so they are found here. root
        // starts at zero scale so the tween grows it from nothing, and the background Image goes
        // to 0.7 alpha at once (duration 0).
        if (!isInit)
        {
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            if (root == null)
            {
                root = transform.Find("root");
                returnBtn = transform.Find("return");
            }

            root.localScale = Vector3.zero;
        }
        // OnKill fires when the tween finishes or is killed; only then can the return button be
        // seen and clicked.
        root.DOScale(new Vector3(1f, 1f, 1f), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {
            returnBtn.gameObject.SetActive(true);
        });
        
    }

    private void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi bg = root.GetChild(i).GetComponent<baseGuizi>();
            if (bg != null && bg.saveOpenInfoKey != string.Empty)
            {
                // A levelInGame of 0 means unset and falls back to the current level. The first
                // child with a save key fixes it for the rest of the loop. The scene argument is
                // always 0 here.
                if (levelInGame == 0)
                {
                    levelInGame = GameManager.cur_level;
                }

                bool isOpen = SQLManager.GetInstance()
                    .GetOPState(bg.saveOpenInfoKey, levelInGame, 0, bg.DefaultValue);
                if (isOpen)
                {
                    root.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    root.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    public void Click(Transform tr)
    {
        if (tr == returnBtn)
        {
            // Hiding the button first blocks repeat clicks during the 0.2 s shrink; the shrink's
            // OnKill then calls over to leave the panel.
            returnBtn.gameObject.SetActive(false);

            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            root.DOScale(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.InBack).OnKill(over);
        }
    }

    private void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
