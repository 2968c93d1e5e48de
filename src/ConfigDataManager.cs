/*
 * Loads five ScriptableObject config tables from Resources one after another into static fields
 * that other code reads directly, then invokes the callback.
 */
using System.Collections;
using UnityEngine;
using System;

public class ConfigDataManager : global::SingletonMono<ConfigDataManager>
{
	public static ConfigBattleMap configBattleMap;

	public static ConfigFighter configFighter;

	public static ConfigAI configAI;

	public static ConfigGameMode configGameMode;

	public static ConfigDailyMission configDailyMission;

	public void Init(Action callBack)
	{
		StartCoroutine(LoadConfigCoroutine(callBack));
	}

	/// <summary>
	/// Each load is followed by a loop that yields one frame at a time while the field is null. The
	/// field is not reassigned inside the loop, so a load that returns null, or an asset that is
	/// not the expected type after the "as" cast, halts the chain at that step and callBack is
	/// never invoked.
	/// </summary>
	private System.Collections.IEnumerator LoadConfigCoroutine(Action callBack)
	{
		configBattleMap = (Resources.Load("DataTable/ConfigBattleMap", typeof(ScriptableObject)) as ConfigBattleMap);
		while (!configBattleMap)
		{
			yield return null;
		}
		configFighter = (Resources.Load("DataTable/ConfigFighter", typeof(ScriptableObject)) as ConfigFighter);
		while (!configFighter)
		{
			yield return null;
		}
		configAI = (Resources.Load("DataTable/ConfigAI", typeof(ScriptableObject)) as ConfigAI);
		while (!configAI)
		{
			yield return null;
		}
		configGameMode = (Resources.Load("DataTable/ConfigGameMode", typeof(ScriptableObject)) as ConfigGameMode);
		while (!configGameMode)
		{
			yield return null;
		}
		configDailyMission = (Resources.Load("DataTable/ConfigDailyMission", typeof(ScriptableObject)) as ConfigDailyMission);
		while (!configDailyMission)
		{
			yield return null;
		}
		// Runs only after all five tables are non-null.
		callBack?.Invoke();
		yield return null;
	}
}
