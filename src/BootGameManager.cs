/*
 * Boots the game in a fixed chain of callbacks. Start sets the frame rate and DOTween, then loads
 * config, then save data, then the game manager, and each stage starts only from the previous
 * one's callback. Half a second after the last stage is ready, the coroutine either sets up a
 * versus tutorial match or shows the main menu background.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BootGameManager : MonoBehaviour
{
	private void OnConfigLoaded()
	{
		SingletonMono<DataManager>.I.Init(OnDataLoaded);
	}

	private void OnDataLoaded()
	{
		SingletonMono<GameManager>.I.Init(OnGameReady);
	}

	private void OnGameReady()
	{
		StartCoroutine(StartGameCoroutine());
	}

	private void Start()
	{
		Application.targetFrameRate = 30;
		DOTween.Init(false, useSafeMode: true, LogBehaviour.ErrorsOnly);
		global::SingletonMono<ConfigDataManager>.I.Init(OnConfigLoaded);
	}

	private System.Collections.IEnumerator StartGameCoroutine()
	{
		yield return new WaitForSeconds(0.5f);
		// When ShowControlTutorial is false, the player goes straight into an easy versus tutorial
		// match with fixed fighter indices, and the main menu loader is hidden first.
		if (!Singleton<GameDataManager>.I.ShowControlTutorial)
		{
			SingletonMono<GameManager>.I.gameMode = GameMode.VERSUS;
			SingletonMono<DataManager>.I.saveData.gameDifficult = GameDifficult.EASY;
			SingletonMono<GameManager>.I.IsTutorialMatch = true;
			SingletonMono<GameManager>.I.player = 5;
			SingletonMono<GameManager>.I.npc = 0;
			SingletonMono<GlobalGUI>.I.loadMainMenu.gameObject.SetActive(value: false);
			SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(delegate
			{
				ViewManager.SwitchView(ViewIndex.EmptyView);
			});
		}
		else
		{
			SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
		}
	}
}
