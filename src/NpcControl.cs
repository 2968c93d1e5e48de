/*
 * Runs a computer-controlled fighter as a state machine on top of BaseCharacter. InitFighter
 * stores the power-level data, binds the player-two hub and the AIControl, then LoadComponent
 * wires Unity components and FindComponentRefrences builds one state object per behavior and loads
 * the first level's stats. Each frame Update runs the current state, lets it pick a transition,
 * then clears the AI's alert data. Incoming hits are routed by hit type to handlers that either
 * restart the current state (block, counter, repeated hit) or apply damage and switch to a hit
 * state. Outgoing hits look up hit data by currentHitDataIndex and forward it to the opponent.
 */
using DragonDance;
using UnityEngine;

public class NpcControl : BaseCharacter
{
	public NPCIdleState idleState;

	public NPCMoveState moveState;

	/// <summary>
	/// Only entries 0 to 3 are created and reloaded; the last two slots stay null.
	/// </summary>
	public NPCAtkComboState[] atkComboState;

	public NPCDashState dashState;

	public NPCBlockState blockState;

	public NPCCounterState counterState;

	public NPCChargeEnergyState chargeEnergyState;

	public NPCNormalMoveState normalMoveState;

	public NPCUltimateMoveState ultimateMoveState;

	public NPCSuperMoveState superMoveState;

	public NPCHitNormalState hitNormalState;

	public NPCHitHardState hitHardState;

	public NPCDeadState deadState;

	public NPCWinState winState;

	[HideInInspector]
	public AIControl aiControl;

	private int lastAtkComboIndex;

	public override void InitFighter(CharacterInfo[] _lvPowerInfo)
	{
		inTraining = SingletonMono<GameManager>.I.gameMode == GameMode.TRANING;

		// Stored before LoadComponent and FindComponentRefrences, because both read
		// currentPowerData for the name, sounds and state setup.
		powerInfoList = _lvPowerInfo;
		hub = SingletonMono<InGameGUI>.I.p2Hub;
		aiControl = GetComponent<AIControl>();
		aiControl.InitData();

		LoadComponent();
		FindComponentRefrences();
	}

	private void LoadComponent()
	{
		this.gameObject.name = "NPC_" + currentPowerData.fighterName;
		_trans = transform;
		attackOriginTransform = _trans.Find("BODY");
		// Empty child of BODY at zero offset and unit scale. CalculatorSpawnPosition uses it to
		// turn BODY-local offsets into world positions.
		GameObject gameObject = new GameObject();
		gameObject.transform.SetParent(attackOriginTransform);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		auxTransform = gameObject.transform;
		effectSpam = GetComponent<FighterEffectSpam>();
		effectSpam.Init();
		// Exact string match: any other spelling gets no extra effect.
		if (currentPowerData.fighterName == "Ultra Instinct Goku" || currentPowerData.fighterName == "Ultra Instinct Vegeta")
		{
			effectSpam.AddUltraFX();
		}
		audioHandle = GetComponent<AudioHandle>();
		audioHandle.InitAudio(currentPowerData.soundData);
		ghostEffect = GetComponentInChildren<GhostEffect>();
		animator = GetComponent<SpineAnimator>();
		moveHandler = GetComponent<FighterMoveController2D>();
		attackOriginTransform.Find("SPRITE").transform.localScale = new Vector3(15f, 15f, 1f);
		Vector3 localScale = attackOriginTransform.localScale;
		// Keeps only the sign of each X/Y scale component, so BODY scale (-2, 3, 1) becomes (-1,
		// 1, 1). Z is left untouched.
		attackOriginTransform.localScale = new Vector3(localScale.x / Mathf.Abs(localScale.x) * 1f, localScale.y / Mathf.Abs(localScale.y) * 1f, localScale.z);
	}

	private void FindComponentRefrences()
	{
		idleState = new NPCIdleState(this);
		moveState = new NPCMoveState(this);
		atkComboState = new NPCAtkComboState[6];
		for (int i = 0; i < 4; i++)
		{
			atkComboState[i] = new NPCAtkComboState(this, i);
		}
		dashState = new NPCDashState(this);
		blockState = new NPCBlockState(this);
		counterState = new NPCCounterState(this);
		chargeEnergyState = new NPCChargeEnergyState(this);
		normalMoveState = new NPCNormalMoveState(this);
		// The ultimate variant is chosen by ultimateCustom. Any other value, including null, falls
		// back to the base state.
		if (currentPowerData.ultimateCustom == "S1")
		{
			ultimateMoveState = new NPCUltimateMoveS1State(this);
		}
		else if (currentPowerData.ultimateCustom == "S2")
		{
			ultimateMoveState = new NPCUltimateMoveS2State(this);
		}
		else if (currentPowerData.ultimateCustom == "S3")
		{
			ultimateMoveState = new NPCUltimateMoveS3State(this);
		}
		else
		{
			ultimateMoveState = new NPCUltimateMoveState(this);
		}
		superMoveState = new NPCSuperMoveState(this);
		hitNormalState = new NPCHitNormalState(this);
		hitHardState = new NPCHitHardState(this);
		deadState = new NPCDeadState(this);
		winState = new NPCWinState(this);
		// Stats and state data are loaded before currentState is set. NullState gives StartFight's
		// ChangeState something to exit.
		LoadLevelPower();
		currentState = new NullState();
	}

	/// <summary>
	/// Once deadFlag is set, every transition is ignored. This is why OnDead switches to deadState
	/// before calling base.OnDead.
	/// </summary>
	public void ChangeState(BasicState nextState)
	{
		if (deadFlag)
		{
			return;
		}
		currentState.ExitState();
		currentState = nextState;
		currentState.EnterState();
	}

	public void PowerUpLevel()
	{
		// Incremented first and checked after. With three levels at index 2, it becomes 3, fails
		// the check and is clamped back to 2, so nothing reloads.
		currentLVPower++;
		if (currentLVPower < powerInfoList.Length)
		{
			// The skin is swapped only when the controller name differs between levels.
			if (!previousPowerData.animatorController.Equals(currentPowerData.animatorController))
			{
				ChangeAnim(currentPowerData.animatorController);
			}
			superThreshold = currentPowerData.maxKI;
			KI = KI;
			maxHp = currentPowerData.maxHP;
			// Adds only the gain in max HP, so damage already taken carries over: 60 of 100 HP
			// with a new max of 150 gives 110.
			HP += (maxHp - previousPowerData.maxHP);
			attackComboIndex = currentPowerData.def;
			if (currentPowerData.ultimateCustom == "S1")
			{
				ultimateMoveState = new NPCUltimateMoveS1State(this);
			}
			else if (currentPowerData.ultimateCustom == "S2")
			{
				ultimateMoveState = new NPCUltimateMoveS2State(this);
			}
			else if (currentPowerData.ultimateCustom == "S3")
			{
				ultimateMoveState = new NPCUltimateMoveS3State(this);
			}
			else
			{
				ultimateMoveState = new NPCUltimateMoveState(this);
			}
			LoadData();
			audioHandle.LoadAudio(currentPowerData.soundData);
		}
		else
		{
			currentLVPower = powerInfoList.Length - 1;
		}
	}

	/// <summary>
	/// Full reset of the current level: HP goes to max and KI to half the threshold, so a maxKI of
	/// 100 starts at 50.
	/// </summary>
	public void LoadLevelPower()
	{
		ChangeAnim(currentPowerData.animatorController);
		superThreshold = currentPowerData.maxKI;
		KI = superThreshold / 2f;
		maxHp = currentPowerData.maxHP;
		HP = maxHp;
		attackComboIndex = currentPowerData.def;
		LoadData();
	}

	private void ChangeAnim(string animNAme)
	{
		animator.ChangeSkin(animNAme);
	}

	private void Update()
	{
		// Alerts raised through AlertAI are visible to this state logic and are then cleared by
		// the next line.
		currentState.ExcuseState();
		currentState.CheckNextState();
		aiControl.ResetAlertData();
	}

	public void SetAtkIndex(int index)
	{
		lastAtkComboIndex = index;
	}

	public void UpdateFacingEnemy()
	{
		// Equal X counts as the opponent being on the left.
		if (_oppenent._trans.position.x > _trans.position.x)
		{
			isFacingRight = true;
			attackOriginTransform.localScale = new Vector3(1f, 1f, 1f);

			if (moveHandler.isGrounded)
			{
				attackOriginTransform.right = Vector3.right;
			}
			else
			{
				// In the air, BODY's right axis is rotated to point at the opponent. On the ground
				// it stays horizontal.
				Vector3 vector = _oppenent._trans.position - _trans.position;
				vector.Normalize();
				attackOriginTransform.right = vector;
			}
		}
		else
		{
			isFacingRight = false;
			attackOriginTransform.localScale = new Vector3(-1f, 1f, 1f);
			if (moveHandler.isGrounded)
			{
				attackOriginTransform.right = Vector3.right;
			}

			else
			{
				// The vector points away from the opponent because the -1 X scale mirrors local
				// +X, so the mirrored body still aims at the opponent.
				Vector3 vector2 = _trans.position - _oppenent._trans.position;
				vector2.Normalize();
				attackOriginTransform.right = vector2;
			}
		}

	}

	/// <summary>
	/// Aims at the opponent even when grounded and leaves isFacingRight unchanged.
	/// </summary>
	public void ForceFacingEnemy()
	{
		Vector3 vector;
		if (_oppenent._trans.position.x > _trans.position.x)
		{
			attackOriginTransform.localScale = new Vector3(1f, 1f, 1f);
			vector = _oppenent._trans.position - _trans.position;
		}
		else
		{
			attackOriginTransform.localScale = new Vector3(-1f, 1f, 1f);
			vector = _trans.position - _oppenent._trans.position;
		}
		vector.Normalize();
		attackOriginTransform.right = vector;
	}

	/// <summary>
	/// On the ground the direction is purely horizontal along _trans.right, flipped by
	/// isFacingRight. In the air it points straight at the opponent.
	/// </summary>
	public Vector3 GetAtkDirection()
	{
		if (moveHandler.isGrounded)
		{
			if (isFacingRight)
			{
				return _trans.right;
			}
			return -_trans.right;
		}
		return (_oppenent._trans.position - _trans.position).normalized;
	}

	public Vector3 GetSkillDirection()
	{
		// Unit vector from this fighter to the opponent. It becomes zero when both stand at the
		// same position.
		return (_oppenent._trans.position - _trans.position).normalized;
	}

	public Vector3 GetOpDirection()
	{
		return (_oppenent._trans.position - _trans.position).normalized;
	}

	/// <summary>
	/// The offset is in BODY's local space. With BODY's X scale at -1, an offset of (2, 0, 0) lands
	/// to the fighter's left in world space.
	/// </summary>
	public Vector3 CalculatorSpawnPosition(Vector3 offset)
	{
		auxTransform.localPosition = offset;
		return auxTransform.position;
	}

	private void LoadData()
	{
		idleState.LoadData();
		moveState.LoadData();
		// Only these states get LoadData; block, charge, hit, dead and win states are skipped.
		for (int i = 0; i < 4; i++)
		{
			atkComboState[i].LoadData();
		}
		dashState.LoadData();
		superMoveState.LoadData();
		counterState.LoadData();
		normalMoveState.LoadData();
		ultimateMoveState.LoadData();
		int num =currentPowerData.hitDataList.Length;
		for (int j = 0; j < num; j++)
		{
			if (currentPowerData.hitDataList[j].hitFx != null)
			{
				// A pool entry is added for each hit data entry that has an effect, so an effect
				// shared by several entries is added once per entry.
				effectSpam.AddNewPrefab(currentPowerData.hitDataList[j].hitFx, 1, 10);
			}
		}
	}

	public override void OnResume()
	{
		// Only the KI charge loop sound is resumed, and OnPause pauses only that sound.
		audioHandle.ResumeSound(SoundIndex.KI_CHARGE_LOOP);
	}

	public override void OnPause()
	{
		audioHandle.PauseSound(SoundIndex.KI_CHARGE_LOOP);
	}

	public override void StartFight()
	{
		ChangeState(idleState);
		// Reads the BoxCollider2D on BODY, so BODY must carry one by the time the fight starts.
		effectSpam.SetBodySize(attackOriginTransform.GetComponent<BoxCollider2D>().size);
	}

	public void StopFacingEnemy()
	{
		attackOriginTransform.right = Vector3.right;
	}

	public override void AlertAI(StateID stateID)
	{
		aiControl.Alert(stateID);
	}

	public override void AlertUltimateMove()
	{
		aiControl.AlertUltimateMove();
	}

	public bool IsMaxKi()
	{
		// Exact float comparison, true only when KI equals the threshold exactly.
		return KI == superThreshold;
	}

	public void RecoveryKI()
	{
		KI += 5f;
	}

	public override void OnGetHit(HitData hit, Vector3 position)
	{
		if (hit.hitType == HitType.Normal)
		{
			OnGetHitNormal(hit, position);
		}
		else if (hit.hitType == HitType.Hard)
		{
			OnGetHitHard(hit, position);
		}
		else if (hit.hitType == HitType.Broken)
		{
			OnGetHitBroken(hit, position);
		}
		// The camera shakes for every hit with a direction, even a blocked one.
		if (hit.hitDirection != HitDirection.None)
		{
			SingletonMono<CameraFxHandle>.I.ShakeShort();
		}
		// Checked after the handler has run, so it reflects the state the hit left this fighter
		// in.
		if (currentState.ID != StateID.BlockStateID)
		{
			SingletonMono<InGameGUI>.I.OnP2GetHit();
		}
	}

	private void OnGetHitNormal(HitData hitMessage, Vector3 hitPosition)
	{
		// Blocking takes no damage and just restarts the block state.
		if (currentState.ID == StateID.BlockStateID)
		{
			currentState.ReloadState();
		}
		else if (canCounterAtk && currentState.ID == StateID.CounterStateID && hitMessage.canCounter)
		{
			// A successful counter sends the COUNTER hit back to the opponent, and this fighter
			// takes no damage. The effect appears one unit from the hit point toward the opponent.
			HitData hitDataByName = GetHitData(HitDataIndexName.COUNTER);
			_oppenent.OnGetHit(hitDataByName, Vector3.zero);
			currentState.ReloadState();
			if (hitDataByName.hitFx != null)
			{
				Transform transform = effectSpam.SpawnPrefab(hitDataByName.hitFx);
				transform.position = hitPosition + GetOpDirection();
			}
		}
		else if (currentState.ID == StateID.HitNormalStateID)
		{
			GetDame(hitMessage.dame);
			hitNormalState.hitData = hitMessage;
			hitNormalState.ReloadState();
		}
		else
		{
			GetDame(hitMessage.dame);
			hitNormalState.hitData = hitMessage;
			ChangeState(hitNormalState);
		}
	}

	/// <summary>
	/// Same precedence as OnGetHitNormal, but with no counter effect spawned and with hitHardState
	/// as the target.
	/// </summary>
	private void OnGetHitHard(HitData hitMessage, Vector3 attackObj)
	{
		if (currentState.ID == StateID.BlockStateID)
		{
			currentState.ReloadState();
		}
		else if (canCounterAtk && currentState.ID == StateID.CounterStateID && hitMessage.canCounter)
		{
			HitData hitDataByName = GetHitData(HitDataIndexName.COUNTER);
			_oppenent.OnGetHit(hitDataByName, Vector3.zero);
			currentState.ReloadState();
		}
		else if (currentState.ID == StateID.HitHardStateID)
		{
			GetDame(hitMessage.dame);
			hitHardState.hitData = hitMessage;
			hitHardState.ReloadState();
		}
		else
		{
			GetDame(hitMessage.dame);
			hitHardState.hitData = hitMessage;
			ChangeState(hitHardState);
		}
	}

	public override void OnWin()
	{
		ChangeState(winState);
	}

	public override void OnDead()
	{
		if (deadFlag)
		{
			return;
		}
		// In survival mode the fight continues while CheckEndSurvivalMode returns false. Otherwise
		// the opponent wins and the battle ends.
		if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL)
		{
			if (!SingletonMono<GameManager>.I.CheckEndSurvivalMode())
			{
			    SingletonMono<InGameGUI>.I.ActShowNewEnemy();
			}
			else
			{
				_oppenent.OnWin();
				SingletonMono<InGameManager>.I.BattleEnd(true);
				SingletonMono<InGameGUI>.I.ActEndFight(true);
			}
		}
		else
		{
			_oppenent.OnWin();
			SingletonMono<InGameManager>.I.BattleEnd(true);
			SingletonMono<InGameGUI>.I.ActEndFight(true);
		}
		ChangeState(deadState);
		base.OnDead();
	}

	/// <summary>
	/// A broken hit ignores block and counter: it always deals damage and uses the normal hit
	/// state.
	/// </summary>
	private void OnGetHitBroken(HitData hitMessage, Vector3 position)
	{
		if (currentState.ID == StateID.HitNormalStateID)
		{
			GetDame(hitMessage.dame);
			hitNormalState.hitData = hitMessage;
			hitNormalState.ReloadState();
		}
		else
		{
			GetDame(hitMessage.dame);
			hitNormalState.hitData = hitMessage;
			ChangeState(hitNormalState);
		}
	}

	public override void hitOpponent(Vector3 position)
	{
		// A super move lands nothing against an opponent that is in its attack combo; the method
		// returns before sending a hit.
		if (stateID == StateID.SuperMoveStateID && _oppenent.stateID == StateID.AtkComboStateID)
		{
			return;
		}
		HitData hitDataByName = GetHitData(currentHitDataIndex);
		// When the opponent will counter, nothing is spawned or reloaded here. The opponent's
		// OnGetHit handles the counter.
		if (_oppenent.canCounterAtk && _oppenent.stateID == StateID.CounterStateID && hitDataByName.canCounter)
		{
		}
		else if (_oppenent.stateID == StateID.BlockStateID && !hitDataByName.canBreakBlock)
		{
			AtkReloadParam reloadParams = new AtkReloadParam(false, true);
			currentState.ReloadState(reloadParams);

			if (stateID == StateID.AtkComboStateID)
			{
				// Block effects and sound play only for combo attacks.
				effectSpam.SpawnBlockFX(position);
				audioHandle.PlaySound(SoundIndex.HIT_3);
			}

		}
		else
		{
			if (hitDataByName == null)
			{
				Debug.LogError(currentHitDataIndex);
			}
			if (hitDataByName.hitFx != null)
			{
				Transform transform = effectSpam.SpawnPrefab(hitDataByName.hitFx);
				// The effect is placed 10 units from the contact point toward the opponent.
				transform.position = position + GetOpDirection()* 10f;
			}
			audioHandle.PlaySound(hitDataByName.hitSound);
			if (stateID == StateID.AtkComboStateID)
			{
				AtkReloadParam reloadParams = new AtkReloadParam(true, false);
				currentState.ReloadState(reloadParams);
			}
		}
		// A push hit restarts the current state in addition to any reload above.
		if (currentHitDataIndex == HitDataIndexName.SUPER_ATK_PUSH)
		{
			currentState.ReloadState();
		}
		// Unless the early return was taken, the hit data is always forwarded, including when it
		// was blocked or will be countered.
		_oppenent.OnGetHit(hitDataByName, position);
	}

	private void GetDame(int amountDame)
	{
		// BoostPower scales damage by 1.3 before rounding, so 10 damage becomes 13.
		HP -= Mathf.RoundToInt((float)amountDame * (SingletonMono<GameManager>.I.BoostPower ? 1.3f : 1f));
	}
}
