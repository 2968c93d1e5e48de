/*
 * Serializable stage definition with an unlock price and Q-separated level data.
 */
using System;
using UnityEngine;

[Serializable]
public class StageConfig
{
	public string name;

	public string display_name;

	public string skin_name;

	public string image;

	public string level_data;

	public int ai_level;

	public int unlock_price;

	public CurrencyType price_type;

	/// <summary>
	/// Splits on 'Q': "1Q2" yields {"1", "2"}.
	/// </summary>
	public string[] GetLevelData()
	{
		return level_data.Split('Q');
	}
}
