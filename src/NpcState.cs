/*
 * Base class for every NPC state. Each hook is an empty virtual, CanEnterState allows entry by
 * default, and ID and GetStateId both return _stateID.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public abstract class NpcState
{
	protected StateID _stateID;

	public virtual bool CanEnterState()
	{
		return true;
	}

	public StateID ID
	{
		get
		{
			return this._stateID;
		}
	}

	public virtual void ExcuseState()
	{
	}

	public virtual void CheckNextState()
	{
	}

	public virtual void LoadData()
	{
	}

	public virtual void EnterState()
	{
	}

	public virtual void ExitState()
	{
	}

	public virtual void ReloadState([Optional] ReloadStateParam reloadData)
	{
	}

	public StateID GetStateId()
	{
		return this._stateID;
	}
}
