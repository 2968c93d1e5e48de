/*
 * Holds a serializable frame range. delay, PickRandomFrame and PickRandomDelay each return a
 * random int from minFrame inclusive up to maxFrame exclusive, using Unity's integer Random.Range.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomFrameRange
{
	public int minFrame;

	public int maxFrame;

	public int delay
	{
		get
		{
			return UnityEngine.Random.Range(this.minFrame, this.maxFrame);
		}
	}

	public int PickRandomFrame()
	{
		return UnityEngine.Random.Range(this.minFrame, this.maxFrame);
	}

	public int PickRandomDelay()
	{
		return UnityEngine.Random.Range(this.minFrame, this.maxFrame);
	}
}
