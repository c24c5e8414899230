/*
 * Assembly panel: each call to show reveals the child of "root" named after the selected object,
 * if that name contains ContainsName. Once every child is visible, check uses up the numbered
 * items, hides root, grants GetItemName using the "key" node, marks the panel done, opens it and
 * returns.
 */
using UnityEngine;

public class event_sui : baseGuizi
{
	private Transform btn_return;

	private Transform openRoot;
	private bool isOver;

	public string ContainsName;
	public string GetItemName;
	public int useItemCount;
	// Use this for initialization
	void Start () {
		
		btn_return = transform.Find("return11");
		NewEventInterface.AddOnEvent(btn_return, Click11, "onClick");
		
		show();
	}

	public void show()
	{
		if (isOver)
		{
			return;
		}
		GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ();
		if (selectOBJ != null && selectOBJ.name.Contains(ContainsName))
		{
			transform.Find("root/"+selectOBJ.name).gameObject.SetActive(true);
		}
		check();
	}

	private void check()
	{
		Transform root = transform.Find("root");
		// Any inactive child ends the check early, so completion needs every child under root to
		// be visible.
		for (int i = 0; i < root.childCount; i++)
		{
			if (!root.GetChild(i).gameObject.activeSelf)
			{
				return;
			}
		}

		// The used items are named ContainsName plus 1 to useItemCount. For example, "piece" with
		// 3 uses piece1, piece2 and piece3.
		for (int i = 1; i <= useItemCount; i++)
		{
			gameSceneManager.instance.useItem(ContainsName+i, true);
		}
		transform.Find("root/").gameObject.SetActive(false);
		gameSceneManager.instance.getItem(transform.Find("key"), GetItemName, false, 1);

		// After isOver is set, show returns at once on any later call.
		isOver = true;
		onOpen();
		gameSceneManager.instance.lastPanel(false, false);
	}

	public void Click11(Transform tr)
	{
		if (tr == btn_return)
		{
			audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
			gameSceneManager.instance.lastPanel(false, false);
		}
	}
}
