/*
 * Controls a container whose direct children are baseGuizi ops. Start can send a named message to
 * another panel and fixes the level, 0 meaning the current one. It then shows or hides each child
 * with a save key from the open state stored for that level and the current scene. When
 * OnEnableReInit is set, that pass runs again on each later enable. The "return" button goes
 * straight back one panel.
 */
using DG.Tweening;
using UnityEngine;

public class guiziContl : MonoBehaviour
{
    public string CallObjName;

    public string openOverMethod;

    private GameObject CallObj;

    private Transform returnBtn;

    private Transform root;
    private float startTime;
    private bool isInit;
    public int levelInGame;
    public bool OnEnableReInit;

    // Use this for initialization
    private void Start()
    {
        returnBtn = transform.Find("return");
        // root is this transform itself, so the children checked are its own direct children.
        root = transform;

        NewEventInterface.AddOnEvent(returnBtn, Click, "onClick");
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
        if (levelInGame == 0)
        {
            levelInGame = GameManager.cur_level;
        }

        initChildRoot();
    }

    private void OnEnable()
    {
        // The first enable comes before Start and is skipped; Start does the first pass.
        if (!isInit)
        {
            return;
        }

        if (OnEnableReInit)
        {
            initChildRoot();
        }
    }

    private void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi bg = root.GetChild(i).GetComponent<baseGuizi>();
            if (bg != null && bg.saveOpenInfoKey != string.Empty)
            {
                // The state is looked up by the child's save key, this level and the current
                // scene, with the child's DefaultValue also passed in.
                bool isOpen = SQLManager.GetInstance()
                    .GetOPState(bg.saveOpenInfoKey, levelInGame, GameManager.cur_scene, bg.DefaultValue);
                if (isOpen)
                {
                    root.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    root.GetChild(i).gameObject.SetActive(false);
                    // A closed child that can close is also collapsed to zero scale; open children
                    // keep their current scale.
                    if (bg.isCanClose)
                    {
                        root.GetChild(i).localScale = new Vector3(0, 0, 0);
                    }
                }
            }
        }
    }

    public void Click(Transform tr)
    {
        // No closing animation runs here; the panel goes back as soon as the button is clicked.
        if (tr == returnBtn)
        {
            over();
        }
    }

    private void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
