/*
 * Serializable trainer challenge entry with reward, time limit, rule and difficulty.
 */
using System;
using UnityEngine;

[Serializable]
public class TrainerChallengeData
{
	public int id;

	public string name;

	public int reward;

	public int limit_time;

	public string trainer_img;

	public string rule;

	public int difficult;

	/// <summary>
	/// Plain cast, so unlisted integers still convert.
	/// </summary>
	public GameDifficult GetGameDifficult()
	{
		return (GameDifficult)difficult;
	}
}
