/*
 * On enable, shows the death screen and opens when the base class allows it.
 */
using UnityEngine;

public class deadOP : baseGuizi
{

	private void OnEnable()
	{
		base.OnEnable();
		GameManager.GetInstance().showDead();
		if (GetCanOp())
		{
			onOpen();
		}
	}
}
