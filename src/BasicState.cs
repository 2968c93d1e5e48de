/*
 * Abstract base for a character's states: subclasses set _stateID and override hooks to load data,
 * enter, run, reload with an optional parameter, check the next state and exit. The default hooks
 * do nothing, and CanEnterState always allows entry.
 */
using UnityEngine;

public abstract class BasicState
{
	protected StateID _stateID;

	protected BasicState () {
		
	}
	/// <summary>
	/// Gets the ID.
	/// </summary>
	/// <value>The ID.</value>
	public StateID ID {
		get {
			return _stateID;
		}
	}

	public virtual void LoadData(){
		
	}

	public virtual void CheckNextState () {
	}

	public virtual void ReloadState (ReloadStateParam reloadData = null) {

	}

	/// <summary>
	/// Excuses the state.
	/// </summary>
	public virtual void ExcuseState () {

	}

	public virtual void EnterState () {

	}

	public virtual void ExitState () {

	}

	public virtual bool CanEnterState () {
		return true;
	}
}

public class NullState : BasicState
{
	public NullState() {
		this._stateID = StateID.NullStateID;
	}
}
