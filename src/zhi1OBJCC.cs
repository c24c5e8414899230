/*
 * Panel that shows a language-specific sprite for the selected scene object, with a return button.
 * Start caches the return and image children, calls show, and registers Click for the return
 * button's onClick. show acts only when the selected object's name contains L2_lianaiglzhi; Click
 * plays a button sound, then destroys the panel when the current level is 122 or asks
 * gameSceneManager to go back a panel.
 */
using UnityEngine;

public class zhi1OBJCC : MonoBehaviour
{
    Transform btn_return;
	Transform image;
    void Start()
    {
        btn_return = transform.Find("return");
        image = transform.Find("image");
        show();
        EventInterface.AddOnEvent(btn_return.gameObject, gameObject, "Click", "onClick");
    }
    
    public void show()
    {
        GameObject showZhi = gameSceneManager.instance.GetSelectOBJ();
        if (showZhi != null && showZhi.name.Contains("L2_lianaiglzhi"))
        {
            string systempath;
            SystemLanguage lan = Application.systemLanguage;
            // The suffix comes from the system language, with separate ones for the Chinese
            // variants, Japanese and all others; for example, an object named X on a Japanese
            // system loads rj/X_r.
            if (lan == SystemLanguage.ChineseSimplified || lan == SystemLanguage.ChineseTraditional || lan == SystemLanguage.Chinese)
            {
                systempath = "_c";
            }
            else if (lan == SystemLanguage.Japanese)
            {
                systempath = "_r";
            }
            else {
                systempath = "_u";
            }
            Sprite temSprite = Resources.Load("rj/" + showZhi.name + systempath, typeof(Sprite)) as Sprite;
            // A missing sprite is logged and the image is left unchanged.
            if (temSprite == null) {
                print("没有找到资源" + showZhi.name);
                return;
            }
            image = transform.Find("image");
            image.GetComponent<UnityEngine.UI.Image>().sprite = temSprite;
            // SetNativeSize resizes the image to the sprite's pixel size.
            image.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        }
    }

    public void Click(GameObject go)
    {
        Transform t = go.transform;
        if (t == btn_return)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
			if(GameManager.cur_level==122){
				Destroy (gameObject);
			}
			else{
                gameSceneManager.instance.lastPanel(false,false);
			}
        }
    }
}
