/*
 * Runs one battle scene. Start builds the map, which spawns the player and NPC fighters from
 * config records, links them as opponents and points the camera at both. It then plays the intro
 * coroutine that starts the fight. Later calls handle the result, reborn, pausing, and swapping in
 * the next NPC.
 */
using UnityEngine;
using System.Collections;
using System;
using MoreMountains.NiceVibrations;
using System.Collections.Generic;


[System.Serializable]
public class AISetting
{
  public int level;
}

public class InGameManager : SingletonMono<InGameManager>
{
  private MapInfo _mapInfo;
  [HideInInspector]
  public bool isMute;

  //INGAME HERO INFORMATION
  private BaseCharacter _playerFighter;
  private BaseCharacter _npcFight;
  [HideInInspector]
  public int RebornCounter;
  public static int sMaxReborn = 3;
  private void Awake()
  {
	// The effect SpawnPool is created in Awake so it exists before the fighters spawned in Start
	// run their own Start, where GhostEffect fetches its pool through PoolManager.
	GameObject poolGo = new GameObject ("InGameEffectPool");
	poolGo.transform.localPosition = Vector3.zero;
	poolGo.transform.localScale = Vector3.one;
	poolGo.AddComponent<PathologicalGames.SpawnPool> ();
	// Mute is the inverse of the saved sound setting.
	isMute = !SingletonMono<DataManager>.I.isSoundOn;
  }

  void Start()
  {
    // This must run before StartNewGame, whose steps up to its first yield run at once and use
    // both fighters.
    LoadMapBackground();

    // This is set and saved only the first time a match starts.
    if (!Singleton<GameDataManager>.I.ShowControlTutorial)
    {
      Singleton<GameDataManager>.I.ShowControlTutorial = true;
      Singleton<RalraLia.SaveGameManager>.I.Save(true, true);
    }

    // Startgame
    StartCoroutine(StartNewGame());

    var enemyData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
    var playerData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];
    Singleton<GameDataManager>.I.TrackingWhenStartInGame(SingletonMono<GameManager>.I.gameMode.ToString());
  }

  
  private void LoadPlayer()
  {
    ConfigFighterRecord playerData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];
    GameObject resPlayer = Instantiate(Resources.Load("Characters/PLAYER")) as GameObject;
    _playerFighter = resPlayer.GetComponent<BaseCharacter>();
    // Each entry names a CharacterInfo resource; instantiating makes a copy, so scaling maxHP here
    // leaves the loaded asset unchanged.
    string[] listLevel = playerData.GetLevelData();
    int len = listLevel.Length;
    CharacterInfo[] fighterDatas = new CharacterInfo[len];
    string resourceStr;
    for (int i = 0; i < len; i++)
    {
      resourceStr = "CharacterInfo/" + listLevel[i];
      fighterDatas[i] = Instantiate(Resources.Load(resourceStr)) as CharacterInfo;
	  if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.EASY) {
		// On EASY the player's HP grows by 20% and is truncated, so 457 becomes 548.
		fighterDatas [i].maxHP = (int)(fighterDatas [i].maxHP * 1.2f);
	  }
    }
    // map hp to avatar
    SingletonMono<InGameGUI>.I.p1Hub.SetAvatar(playerData.image);
    // The HUD shows the first level's max HP, so the level list needs at least one entry.
    SingletonMono<InGameGUI>.I.p1Hub.SetMaxHp(fighterDatas[0].maxHP);

    _playerFighter.InitFighter(fighterDatas);
    resPlayer.transform.position = _mapInfo.p1SpawmPoint.position;
  }

  void LoadMapBackground()
  {
    // Get Data
    string path = ConfigDataManager.configBattleMap.records[SingletonMono<GameManager>.I.map].prefab;
    GameObject resMap = Instantiate(Resources.Load(string.Format("Map/{0}", path))) as GameObject;
    resMap.transform.position = Vector3.zero;

    // Cache battlemaplayer
    _mapInfo = resMap.GetComponent<MapInfo>();

    // Both spawns read their spawn points from _mapInfo, so they must follow its assignment.
    LoadPlayer(); // create player follow playerdata
    LoadNpc(); // create NPC follow npcdata

    _playerFighter._oppenent = _npcFight;
    _npcFight._oppenent = _playerFighter;

    SingletonMono<CameraFxHandle>.I.SetP(_playerFighter.transform, _npcFight.transform);
  }

  public void BattleEnd(bool isWin)
  {
    if (isWin)
    {
      SingletonMono<GameManager>.I.PlayerWin();
      SingletonMono<InGameGUI>.I.ExcuteWinFX();
    }
    else
    {
      SingletonMono<GameManager>.I.PlayerLose();
      SingletonMono<InGameGUI>.I.ExcuteLoseFX();
    }
  }

  void LoadNpc()
	{
		ConfigFighterRecord npcData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
		GameObject resNPC = Instantiate(Resources.Load("Characters/AI")) as GameObject;
		_npcFight = resNPC.GetComponent<BaseCharacter>();
		string[] listLevelNPC = npcData.GetLevelData();
		int len = listLevelNPC.Length;
		CharacterInfo[] fighterDatas = new CharacterInfo[len];
		string resourceStr;
		for (int i = 0; i < len; i++)
		{
			resourceStr = "CharacterInfo/"+listLevelNPC[i];
			fighterDatas[i] = Instantiate(Resources.Load(resourceStr)) as CharacterInfo;

			// Expert raises NPC HP by 20%, and a tutorial match then quarters it with integer
			// division, so 1000 becomes 1200 and then 300.
			if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.EXPERT)
			{
				fighterDatas[i].maxHP = (int)(fighterDatas[i].maxHP*1.2f);
			}

            
            if (SingletonMono<GameManager>.I.IsTutorialMatch)
            {
                fighterDatas[i].maxHP = (int)(fighterDatas[i].maxHP / 4);
            }
		}

    SingletonMono<InGameGUI>.I.p2Hub.SetAvatar(npcData.image);
    SingletonMono<InGameGUI>.I.p2Hub.SetMaxHp(fighterDatas[0].maxHP);

		_npcFight.InitFighter(fighterDatas);

		resNPC.transform.position = _mapInfo.p2SpawmPoint.position;
	}

	public void Reborn(float hp)
	{
		// Counts the revive, restores the player with the given HP, resets the camera and replays
		// the full intro, which also sends both fighters back to PREPARE.
		RebornCounter++;
		_playerFighter.Reborn (hp);
        SingletonMono<CameraFxHandle>.I.ResetShow();
        StartCoroutine(StartNewGame());
    }

	public void CreateNewNpcEnemy()
	{
        // The GameManager index advances first, so LoadNpc reads the next enemy's record.
        SingletonMono<GameManager>.I.NextEnemy();
        StartCoroutine(RuntimeNewNpcFighter());
	}

  public void ChangeScene()
  {
    SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
  }

  public void OnPause()
  {
    _playerFighter.OnPause();
    _npcFight.OnPause();
  }

  public void OnResume()
  {
    _playerFighter.OnResume();
    _npcFight.OnResume();
  }

  void OnApplicationFocus(bool focus)
  {
    if (!focus)
    {
      // Stops Android vibration while the app is out of focus.
      MMVibrationManager.AndroidCancelVibrations();
    }
  }
  #region NEW LOGIC
  IEnumerator RuntimeNewNpcFighter()
  {
    // Holds the outgoing NPC. LoadNpc replaces _npcFight and resets the p2 HUD, and the new
    // fighter then appears 30 units above the old one instead of at the spawn point.
    var playerFighter = _npcFight;
    LoadNpc();
    _npcFight.transform.position = new Vector3(playerFighter.transform.position.x, playerFighter.transform.position.y + 30, playerFighter.transform.position.z);

    _playerFighter._oppenent = _npcFight;
    _npcFight._oppenent = _playerFighter;

    // Waits one frame before the entry sound and the SHOW_UP animation.
    yield return null;

    _npcFight.PlaySound(SoundIndex.TELEPORT);
    _npcFight.PlayAnimation(AnimationIndex.eAnimationIndex.SHOW_UP);

    yield return new WaitForSeconds(3f);
    // After three seconds the new NPC starts fighting and the camera retargets; three seconds
    // after that the old NPC object is destroyed.
    _npcFight.StartFight();

    SingletonMono<CameraFxHandle>.I.SetP(_playerFighter.transform, _npcFight.transform);

    yield return new WaitForSeconds(3f);
    // destroy last fighter
    GameObject.DestroyImmediate(playerFighter.gameObject);
  }

  IEnumerator StartNewGame()
  {
    SingletonMono<GameManager>.I.HavePlayGame = true;


    _playerFighter.PlayAnimation(AnimationIndex.eAnimationIndex.PREPARE);
    _npcFight.PlayAnimation(AnimationIndex.eAnimationIndex.PREPARE);

    // Intro timing: 0.5 s after PREPARE the music starts and the loading screen hides, then the
    // coroutine waits until the view manager reports the empty view.
    yield return new WaitForSeconds(0.5f);
    
    SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.BATTLE);
    SingletonMono<GlobalGUI>.I.loadBattle.HideLoadBattle();
    yield return new WaitUntil(() => SingletonMono<ViewManager>.I.currentViewIndex == ViewIndex.EmptyView);
    yield return new WaitForSeconds(1f);
    // One second later READY and INTRO play, FIGHT follows 1.2 s after, and 0.8 s after that the
    // menu button appears and both fighters start.
    SingletonMono<InGameGUI>.I.ExcuteReadyFX();
    _playerFighter.PlayAnimation(AnimationIndex.eAnimationIndex.INTRO);
    _npcFight.PlayAnimation(AnimationIndex.eAnimationIndex.INTRO);
    yield return new WaitForSeconds(1.2f);
    SingletonMono<InGameGUI>.I.ExcuteFightFX();
    yield return new WaitForSeconds(0.8f);
    SingletonMono<InGameGUI>.I.menuBtn.SetActive(true);
    _playerFighter.StartFight();
    _npcFight.StartFight();
  }
  #endregion
}
