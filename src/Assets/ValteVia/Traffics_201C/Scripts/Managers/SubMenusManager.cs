/*
 * Keeps the HUD object passed to SetHud; EnableHud activates it, so SetHud must be called first.
 */
using UnityEngine;

public class SubMenusManager : SingeltonBase<SubMenusManager>
{
	GameObject hud;

	public void SetHud(GameObject hudObject)
	{
		hud = hudObject;
	}

	public void EnableHud()
	{
		hud.SetActive(true);
	}
}
