/*
 * Activates the UIList entry at the enum's index and deactivates the others, so the list order
 * must follow the enum.
 */
using UnityEngine;

public class UI2DManager : SingletonMono<UI2DManager>
{
	public enum UI2D
	{
		MENU,
		ARCADE,
		VERSUS,
		SHOP,
        SELECTMODE,
    }

	public GameObject[] UIList;

	public void ShowUI(UI2D ui)
	{
		int length = UIList.Length;
		var ig = (int)ui;
		for (int i = 0; i < length; i++)
		{
			UIList[i].SetActive(i == ig);
		}
	}
}
