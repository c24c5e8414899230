/*
 * Tracks the level panels under Canvas_scene/PanelRoot as a stack of Transforms and loads prefabs
 * from Resources. The instance is created lazily, and at that moment it seeds both the stack and
 * the shown set with the children that are already active. showPanel pushes a panel and activates
 * it, optionally hiding the previous top. lastPanel pops the top, destroys or hides it, and
 * reactivates the panel beneath. Both can play a scale-in tween that lasts
 * GameManager.sceneAnimTime.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 面板管理：加载预制体，按名字找关卡场景里的面板，保存显示中的面板栈（最后一个在最上面）。
/// 不跨场景保存，进入关卡场景后重新创建，栈里先放入 PanelRoot 下已经显示的面板。
/// 再次显示一个显示过的面板时，给面板上的脚本发送 show（Start 只在第一次显示时调用 show）。
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    public List<Transform> panelStack = new List<Transform>();
    //显示过的面板，再次显示时发送 show
    private HashSet<Transform> shownPanels = new HashSet<Transform>();

    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("PanelManager");
            instance = go.AddComponent(typeof(PanelManager)) as PanelManager;
            GameObject panelRoot = GameObject.Find("Canvas_scene/PanelRoot");
            if (panelRoot != null)
            {
                // Active children are pushed in sibling order, so the last active child ends up on
                // top.
                foreach (Transform panel in panelRoot.transform)
                {
                    if (panel.gameObject.activeSelf)
                    {
                        instance.panelStack.Add(panel);
                        instance.shownPanels.Add(panel);
                    }
                }
            }
        }
        return instance;
    }

    //加载预制体到 parent 下，保持预制体里的位置和大小
    public GameObject LoadOther(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        return Instantiate(prefab, parent);
    }

    public Transform GetPanel(string name)
    {
        GameObject panelRoot = GameObject.Find("Canvas_scene/PanelRoot");
        if (panelRoot == null)
        {
            return null;
        }
        // Find takes a child name or a slash path relative to PanelRoot, and returns null when
        // nothing matches.
        return panelRoot.transform.Find(name);
    }

    public void showPanel(string name, bool hideCurrent, bool anim)
    {
        Transform panel = GetPanel(name);
        if (hideCurrent && panelStack.Count > 0)
        {
            // The hidden panel stays in the stack beneath the new one, and lastPanel reactivates
            // it later.
            panelStack[panelStack.Count - 1].gameObject.SetActive(false);
        }
        //先入栈再显示，面板里的物体 OnEnable 时能找到打开它的面板
        panelStack.Add(panel);
        panel.gameObject.SetActive(true);
        //第一次显示由 Start 调用 show，之后每次显示都重新按选中的物品刷新
        if (!shownPanels.Add(panel))
        {
            // DontRequireReceiver avoids an error when no script on the panel has a show method.
            panel.gameObject.SendMessage("show", SendMessageOptions.DontRequireReceiver);
        }
        if (anim)
        {
            popIn(panel);
        }
    }

    //关闭最上面的面板，重新显示下面的面板
    public void lastPanel(bool destroy, bool anim)
    {
        if (panelStack.Count == 0)
        {
            return;
        }
        // Example: with the stack [A, B, C], lastPanel(false, true) hides C, leaves [A, B], then
        // activates B and pops it in.
        Transform top = panelStack[panelStack.Count - 1];
        panelStack.RemoveAt(panelStack.Count - 1);
        if (destroy)
        {
            Destroy(top.gameObject);
        }
        else
        {
            top.gameObject.SetActive(false);
        }
        if (panelStack.Count > 0)
        {
            Transform cur = panelStack[panelStack.Count - 1];
            cur.gameObject.SetActive(true);
            if (anim)
            {
                popIn(cur);
            }
        }
    }

    private void popIn(Transform panel)
    {
        // The panel starts at zero scale and tweens to one over sceneAnimTime (0.3) with an
        // OutBack overshoot.
        panel.localScale = Vector3.zero;
        panel.DOScale(Vector3.one, GameManager.sceneAnimTime).SetEase(Ease.OutBack);
    }
}
