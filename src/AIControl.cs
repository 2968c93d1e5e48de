/*
 * Drives an NPC fighter by choosing a task through weighted random rolls and turning it into state
 * changes on the parent NpcControl. The roll chances and distance thresholds come from an AI
 * record picked by the enemy AI level. Separate public thinking methods handle idle, charge, move,
 * block, combo and other phases, each reading currentTask and the opponent alert flags to choose
 * the next state. A delayed transition runs as a coroutine that sets isProcessTask, which makes
 * most thinking methods return early until it fires. InitData must run before any other method,
 * because it fills control and aiRecord.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AIControl : MonoBehaviour{
	private NpcControl control;
	private Transform me;
	private MapInfo map;
	private ConfigAIRecord aiRecord;
	public TaskIndex currentTask;
	/// <summary>
	/// True only while a DelayChangeState coroutine is waiting, so that the thinking methods don't
	/// start a second transition on top of it.
	/// </summary>
	private bool isProcessTask;
	/// <summary>
	/// Kept so ForceStopTask can stop the pending delayed transition.
	/// </summary>
	private IEnumerator waitStartTask;
	/// <summary>
	/// Set by Alert and AlertUltimateMove when the opponent acts, and cleared only by
	/// ResetAlertData.
	/// </summary>
	private bool isOpNormalmove, isOpUltimatemove, isOpAtk, isOpSupermove, isOpCounter;
	public void InitData () {
		me = transform;
		map = GameObject.FindGameObjectWithTag ("MAP").GetComponent<MapInfo> ();
		control = GetComponentInParent<NpcControl> ();
		currentTask = TaskIndex.None;
		// Every rate and range used below is read from this record, so the level sets the NPC's
		// whole behaviour.
		int level = GameManager.I.GetEnemyAILevel ();
		aiRecord = ConfigDataManager.configAI.GetRecord (level);
	}
	/// <summary>
	/// Full 3D distance to the opponent, compared against the record's range fields.
	/// </summary>
	private float GetDistance(){
		return Vector3.Distance (me.position, control._oppenent._trans.position);
	}

	/// <summary>
	/// Sets a task and drops back to idle, so the next IdleStateThinking call carries the task out.
	/// </summary>
	private void ForceWantToDefend(TaskIndex maintask){
		currentTask = maintask;
		control.ChangeState (control.idleState);
	}

	private void ChangeState(BasicState state){
		control.ChangeState (state);
	}

	private void SetTask(TaskIndex task){
		currentTask = task;
	}

	/// <summary>
	/// Random.Range with ints excludes 10000, so the roll is 0..99 and rate acts as a percentage:
	/// rate 30 passes on 0..29. Rate 0 never passes, and 100 or more always does.
	/// </summary>
	public bool WillActive(int rate){
		int percent = Random.Range (0, 10000) % 100;
		if (percent < rate) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// One roll is shared across adjacent bands. With combo 40 and strong 30: 0..39 gives attack,
	/// 40..69 strong attack and 70..99 counter. If the two rates sum to 100 or more, counter is
	/// never chosen.
	/// </summary>
	public TaskIndex ChooseMeleeTask(){
		int percent = Random.Range (0, 10000) % 100;
		if (percent < aiRecord.atk_combo_rate) {
			return TaskIndex.WantToAtk;
		}
		if (percent < aiRecord.atk_combo_rate + aiRecord.atk_strong_rate) {
			return TaskIndex.WantToStrongAtk;
		}
		return TaskIndex.WantToCounter;
	}

	/// <summary>
	/// The flag is raised before the wait and lowered just before the change.
	/// </summary>
	private IEnumerator DelayChangeState(BasicState nextState, float delay){
		isProcessTask = true;
		yield return new WaitForSeconds (delay);
		isProcessTask = false;
		control.ChangeState (nextState);
	}

	/// <summary>
	/// Checks are in priority order, and the first hit wins. Transform comes first when ki is full:
	/// it follows a roll, or happens for certain if the opponent is already at max power. Then, out
	/// of melee range, the NPC charges for certain below 30 KI and on a roll below 100, or else
	/// rolls to transform. Then it rolls for melee, then for ranged skills. If nothing hits, the
	/// task stays None and the next call rolls again.
	/// </summary>
	private void Counter_IDLE(){
		var distance = GetDistance ();
		if (control.IsMaxKi () && !control.isMaxPowerLevel) {
			if (WillActive (aiRecord.transorm_rate) || control._oppenent.isMaxPowerLevel) {
				SetTask (TaskIndex.WantToTransform);
				return;
			}
		}
		if (distance > aiRecord.melee_range) {
			if (control.KI < 30) {
				SetTask (TaskIndex.WantToChargeEnergy);
				return;
			}else if (control.KI < 100 && WillActive(aiRecord.charge_rate)) {
				SetTask (TaskIndex.WantToChargeEnergy);
				return;
			}else if (!control.isMaxPowerLevel && WillActive(aiRecord.transorm_rate)) {
				SetTask (TaskIndex.WantToTransform);
				return;
			}
		}
		if (WillActive (aiRecord.melee_rate)) {
			SetTask (ChooseMeleeTask ());
			return;
		}
		if (distance > aiRecord.melee_range) {
			if (WillActive (aiRecord.normal_skill_rate)) {
				SetTask (TaskIndex.WantToNormalMove);
				return;
			}else if (WillActive (aiRecord.super_skill_rate)) {
				SetTask (TaskIndex.WantToUltimateMove);
				return;
			}
		}
	}

	public void IdleStateThinking(){
		if (control.isTraining) {
			return;
		}
		if (isProcessTask) {
			return;
		}
		if (control._oppenent.isDead) {
			control.ChangeState (control.winState);
			return;
		}
		// Picking a task takes one call and acting on it takes the next.
		if (currentTask == TaskIndex.None) {
			Counter_IDLE ();
			return;
		}
		float distance = GetDistance ();
		// Transform and charge both go through the charge energy state.
		if (currentTask == TaskIndex.WantToTransform || currentTask == TaskIndex.WantToChargeEnergy) {
			ChangeState (control.chargeEnergyState);
		}else if (currentTask == TaskIndex.WantToAtk) {
			// In range, the attack starts after action_delay. Out of range, the NPC moves, and
			// MoveStateThinking closes the distance.
			if (distance < aiRecord.melee_range) {
				waitStartTask = DelayChangeState (control.atkComboState [0], aiRecord.action_delay);
				StartCoroutine (waitStartTask);
			} else {
				ChangeState (control.moveState);
			}
		}else if (currentTask == TaskIndex.WantToStrongAtk) {
			if (distance < aiRecord.strong_atk_range) {
				waitStartTask = DelayChangeState (control.superMoveState, aiRecord.action_delay);
				StartCoroutine (waitStartTask);
			} else {
				ChangeState (control.moveState);
			}
		}else if (currentTask == TaskIndex.WantToCounter) {
			if (distance < aiRecord.melee_range) {
				waitStartTask = DelayChangeState (control.counterState, aiRecord.action_delay);
				StartCoroutine (waitStartTask);
			} else {
				ChangeState (control.moveState);
			}
		}else if (currentTask == TaskIndex.WantToUltimateMove) {
			// Without enough resources for the skill, the NPC charges instead.
			if (control.ultimateMoveState.CanEnterState ()) {
				ChangeState (control.ultimateMoveState);
			} else {
				ChangeState (control.chargeEnergyState);
			}
		}else if (currentTask == TaskIndex.WantToNormalMove) {
			if (control.normalMoveState.CanEnterState ()) {
				ChangeState (control.normalMoveState);
			} else {
				ChangeState (control.chargeEnergyState);
			}
		}
	}

	public void ChargeEnergyStateThinking(bool isMaxKi){
		if (isProcessTask) {
			return;
		}
		// Full ki ends the task and returns to idle before any reaction roll.
		if (isMaxKi) {
			EndCurrentTask ();
			return;
		}
		if (isOpNormalmove && WillActive (aiRecord.defend_rate)) {
			// Block length depends on the threat: 1.5s against a normal move, 3.5s against an
			// ultimate, 1s against an attack.
			control.blockState.SetBlockTime (1.5f);
			ChangeState (control.blockState);
			return;
		}
		if (isOpUltimatemove) {
			if (control.dashState.CanEnterState () && WillActive (aiRecord.dash_counter_rate)) {
				ChangeState (control.dashState);
				return;
			}
			if (WillActive (aiRecord.defend_rate)) {
				control.blockState.SetBlockTime (3.5f);
				ChangeState (control.blockState);
				return;
			}
			if (control.ultimateMoveState.CanEnterState () && WillActive (aiRecord.super_skill_rate)) {
				ForceWantToDefend (TaskIndex.WantToUltimateMove);
				return;
			}
		}
		float distance = GetDistance ();
		if (isOpAtk && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_atk_rate)) {
			control.blockState.SetBlockTime (1f);
			ChangeState (control.blockState);
			return;
		}
		if (isOpSupermove && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_strong_atk_rate)) {
			// A super move from the opponent is answered with a normal attack, and a counter with
			// a strong attack.
			ForceWantToDefend (TaskIndex.WantToAtk);
			return;
		}
		if (isOpCounter && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_counter_rate)) {
			ForceWantToDefend (TaskIndex.WantToStrongAtk);
			return;
		}
		if (distance < aiRecord.defend_move_range && WillActive (aiRecord.melee_rate)) {
			ForceWantToDefend (ChooseMeleeTask ());
		}
	}

	/// <summary>
	/// Reacts to the opponent the same way ChargeEnergyStateThinking does, then steers toward the
	/// target range for the current task.
	/// </summary>
	public void MoveStateThinking(){
		if (isProcessTask) {
			return;
		}
		if (isOpNormalmove && WillActive (aiRecord.defend_rate)) {
			control.blockState.SetBlockTime (1.5f);
			ChangeState (control.blockState);
			return;
		}
		if (isOpUltimatemove) {
			if (control.dashState.CanEnterState () && WillActive (aiRecord.dash_counter_rate)) {
				ChangeState (control.dashState);
				return;
			}
			if (WillActive (aiRecord.defend_rate)) {
				control.blockState.SetBlockTime (3.5f);
				ChangeState (control.blockState);
				return;
			}
			if (control.ultimateMoveState.CanEnterState () && WillActive (aiRecord.super_skill_rate)) {
				ForceWantToDefend (TaskIndex.WantToUltimateMove);
				return;
			}
		}
		float distance = GetDistance ();
		if (isOpAtk && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_atk_rate)) {
			control.blockState.SetBlockTime (1f);
			ChangeState (control.blockState);
			return;
		}
		if (isOpSupermove && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_strong_atk_rate)) {
			ForceWantToDefend (TaskIndex.WantToAtk);
			return;
		}
		if (isOpCounter && distance < aiRecord.defend_move_range && WillActive (aiRecord.counter_counter_rate)) {
			ForceWantToDefend (TaskIndex.WantToStrongAtk);
			return;
		}
		// In melee range, attack and counter start at once, without action_delay, and any other
		// task ends.
		if (distance < aiRecord.melee_range) {
			control.moveState.moveDirection = Vector2.zero;
			if (currentTask == TaskIndex.WantToAtk) {
				ChangeState (control.atkComboState [0]);
			}else if (currentTask == TaskIndex.WantToCounter) {
				ChangeState (control.counterState);
			} else {
				EndCurrentTask ();
			}
		}else if (distance < aiRecord.strong_atk_range) {
			if (currentTask == TaskIndex.WantToStrongAtk) {
				control.moveState.moveDirection = Vector2.zero;
				ChangeState (control.superMoveState);
			} else {
				control.moveState.moveDirection = control.GetOpDirection ();
			}
		} else {
			control.moveState.moveDirection = control.GetOpDirection ();
		}
	}

	/// <summary>
	/// Doesn't check isProcessTask. An opponent attack cuts the block to 0.4s, and close range
	/// allows a counterattack roll.
	/// </summary>
	public void BlockStateThinking(){
		if (isOpAtk) {
			control.blockState.SetBlockTime (0.4f);
		}
		float distance = GetDistance ();
		if (distance < aiRecord.melee_range && WillActive (aiRecord.block_counter_rate)) {
			ForceWantToDefend (ChooseMeleeTask ());
		}
	}

	public void NormalMoveThinging(){
		// A fixed 60% chance to repeat the normal move, independent of the record.
		if (control.normalMoveState.CanEnterState () && WillActive (60)) {
			control.normalMoveState.ResetMove ();
		} else {
			EndCurrentTask ();
		}
	}

	public void StrongAtkThinging(){
		if (control.dashState.CanEnterState () && WillActive (aiRecord.dash_atk_strong_rate)) {
			ChangeState (control.dashState);
		} else {
			EndCurrentTask ();
		}
	}

	public void CounterThinging(){
		float distance = GetDistance ();
		// In melee range, a counter is always followed by an attack task.
		if (distance < aiRecord.melee_range) {
			ForceWantToDefend (TaskIndex.WantToAtk);
		}else if (control.dashState.CanEnterState () && WillActive (aiRecord.dash_atk_counter_rate)) {
			ChangeState (control.dashState);
		} else {
			EndCurrentTask ();
		}
	}

	/// <summary>
	/// comboIndex below 3 moves on to index comboIndex+1, so atkComboState needs entries 0..3. A
	/// hit chains at once. A guarded hit either rolls for a strong attack or chains after 0.05s. A
	/// miss either rolls to stop or chains after 0.1s.
	/// </summary>
	public void AtkComboThinking(int comboIndex, bool isHitOp, bool isHitGuard){
		if (isProcessTask) {
			return;
		}
		if (comboIndex < 3) {
			if (isHitOp) {
				ChangeState (control.atkComboState [comboIndex + 1]);
			}else if (isHitGuard) {
				if (WillActive (aiRecord.counter_block_rate)) {
					ForceWantToDefend (TaskIndex.WantToStrongAtk);
				} else {
					waitStartTask = DelayChangeState (control.atkComboState [comboIndex + 1], 0.05f);
					StartCoroutine (waitStartTask);
				}
			}else if (WillActive (aiRecord.stop_atk_rate)) {
				EndCurrentTask ();
			} else {
				waitStartTask = DelayChangeState (control.atkComboState [comboIndex + 1], 0.1f);
				StartCoroutine (waitStartTask);
			}
		}else if (isHitOp && control.dashState.CanEnterState () && WillActive (aiRecord.dash_atk_combo_rate)) {
			waitStartTask = DelayChangeState (control.dashState, 0.2f);
			StartCoroutine (waitStartTask);
		} else {
			// Only the task is cleared; the state is left for the caller.
			CompleteTask ();
		}
	}

	public void DashAtkThinging(){
		if (isProcessTask) {
			return;
		}
		// Cleared first, so if neither branch sets a task, idle rolls a fresh one later.
		CompleteTask ();
		if (control.ultimateMoveState.CanEnterState () && WillActive (aiRecord.super_skill_rate)) {
			ForceWantToDefend (TaskIndex.WantToUltimateMove);
		}else if (control.dashState.CanEnterState ()) {
			control.dashState.ResetDash ();
		}
	}

	public void ResetAlertData(){
		isOpNormalmove = isOpUltimatemove = isOpAtk = isOpSupermove = isOpCounter = false;
	}

	public void Alert(StateID stateID){
		if (stateID == StateID.AtkComboStateID) {
			isOpAtk = true;
		}else if (stateID == StateID.SuperMoveStateID) {
			isOpSupermove = true;
		}else if (stateID == StateID.CounterStateID) {
			isOpCounter = true;
		}else if (stateID == StateID.NormalMoveStateID) {
			isOpNormalmove = true;
		}
	}

	public void AlertUltimateMove(){
		isOpUltimatemove = true;
	}

	/// <summary>
	/// Unlike EndCurrentTask, this leaves the state unchanged.
	/// </summary>
	public void CompleteTask(){
		currentTask = TaskIndex.None;
	}

	public void EndCurrentTask(){
		currentTask = TaskIndex.None;
		ChangeState (control.idleState);
	}

	/// <summary>
	/// Cancels a pending delayed transition so it can't fire later, but it doesn't change state.
	/// </summary>
	public void ForceStopTask(){
		currentTask = TaskIndex.None;
		if (isProcessTask) {
			StopCoroutine (waitStartTask);
			isProcessTask = false;
		}
	}

}
