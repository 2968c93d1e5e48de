/*
 * Drives the player fighter through a set of reusable state objects. InitFighter builds components
 * and states, loads the current power level and leaves a NullState, which StartFight replaces with
 * idle. Each frame, Update reads input, runs the current state and then lets it pick the next one
 * through ChangeState, which also tells the opponent's AI. Incoming hits go through OnGetHit,
 * which picks blocking, countering or a hit-reaction state and scales damage by difficulty and
 * tutorial mode; outgoing hits go through hitOpponent. PowerUpLevel moves to the next power entry,
 * rebuilding the ultimate state and reloading state data.
 */
using BattleScence;
using MoreMountains.NiceVibrations;
using Spine.Unity;
using UnityEngine;

public class PlayerControl : BaseCharacter
{

    #region state control
    [HideInInspector]
    public InputManager inputCtr;

    /// <summary>
    /// InitStates creates these once and ChangeState switches between them; only the ultimate state
    /// is replaced later, by PowerUpLevel.
    /// </summary>
    public PlayerIdleState idleState;
    public PlayerMoveState moveState;
    /// <summary>
    /// InitStates fills indices 0 to 3 and LoadStates loads the same four.
    /// </summary>
    public PlayerAtkComboState[] atkComboState;
    public PlayerDashState dashState;
    public PlayerBlockState blockState;
    public PlayerCounterState counterState;
    public PlayerChargeEnergyState chargeEnergyState;
    public PlayerNormalMoveState normalMoveState;
    public PlayerUltimateMoveState ultimateMoveState;
    public PlayerSuperMoveState superMoveState;
    public PlayerHitNormalState hitNormalState;
    public PlayerHitHardState hitHardState;
    public PlayerDeadState deadState;
    public PlayerWinState winState;


    #endregion

    #region valueReate
    /// <summary>
    /// Runs after InitFighter: leaving the NullState through ChangeState enters idle, and the
    /// effect spawner gets the BODY collider size.
    /// </summary>
    public override void StartFight()
    {
        ChangeState(idleState);
        effectSpam.SetBodySize(attackOriginTransform.GetComponent<BoxCollider2D>().size);
    }
    public void UpdateFacingEnemy()
    {
        // On the ground the aim stays horizontal and only the x scale flips; in the air, BODY
        // points along the line to the opponent.
        Vector3 direction;
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            isFacingRight = true;
            attackOriginTransform.localScale = new Vector3(1, 1, 1);
            if (moveHandler.isGrounded)
            {
                direction = Vector3.right;
            }
            else
            {
                direction = _oppenent._trans.position - _trans.position;
                direction.Normalize();
            }
        }
        else
        {
            isFacingRight = false;
            attackOriginTransform.localScale = new Vector3(-1, 1, 1);
            if (moveHandler.isGrounded)
            {
                direction = Vector3.right;
            }
            else
            {
                // The difference is reversed because of the -1 x scale: with self at (3,4) and the
                // opponent at (0,0) this gives (0.6,0.8), and the mirrored axis then points along
                // (-0.6,-0.8), toward the opponent.
                direction = _trans.position - _oppenent._trans.position;
                direction.Normalize();
            }
        }
        attackOriginTransform.right = direction;
    }
    /// <summary>
    /// Resets only the rotation; the x-scale flip set by the facing methods stays.
    /// </summary>
    public void StopFacingEnemy()
    {
        attackOriginTransform.right = Vector3.right;
    }
    public void RecoveryKI()
    {
        KI += 5;
    }
    /// <summary>
    /// auxTransform is a child of BODY, so offset is read in the body's local space, including its
    /// flip and rotation, and the matching world point is returned.
    /// </summary>
    public Vector3 CalculatorSpawnPosition(Vector3 offset)
    {
        auxTransform.localPosition = offset;
        return auxTransform.position;
    }
    /// <summary>
    /// On the ground this returns the character's right or left, depending on facing; in the air it
    /// returns the unit vector toward the opponent.
    /// </summary>
    public Vector3 GetAtkDirection()
    {
        if (moveHandler.isGrounded)
        {
            if (isFacingRight)
            {
                return _trans.right;
            }
            else
            {
                return -_trans.right;
            }
        }
        else
        {
            return (_oppenent._trans.position - _trans.position).normalized;
        }
    }
    #endregion
    /// <summary>
    /// Advances one power level; past the last entry it clamps the index back and changes nothing
    /// else.
    /// </summary>
    public void PowerUpLevel()
    {
        currentLVPower++;
        if (currentLVPower < powerInfoList.Length)
        {
            // The skin is swapped only when the animator controller string differs between the two
            // levels.
            if (!previousPowerData.animatorController.Equals(currentPowerData.animatorController))
            {
                ChangeSkin(currentPowerData.animatorController);
            }
            superThreshold = currentPowerData.maxKI;
            maxHp = (int)(currentPowerData.maxHP * ((SingletonMono<GameManager>.I.BoostHp) ? 1.5f : 1.0f));
            // HP rises by the gain in max HP, so damage already taken is kept; for example, going
            // from 1000 to 1500 with BoostHp gives 2250 - 1500 = +750.
            HP += (maxHp - (int)(previousPowerData.maxHP * ((SingletonMono<GameManager>.I.BoostHp) ? 1.5f : 1.0f)));
            attackComboIndex = currentPowerData.def;
            // A new ultimate state object replaces the old one, so LoadStates below loads the
            // version that matches the new level.
            if (currentPowerData.ultimateCustom == "S1")
            {
                ultimateMoveState = new PlayerUltimateMoveS1State(this);
            }
            else if (currentPowerData.ultimateCustom == "S2")
            {
                ultimateMoveState = new PlayerUltimateMoveS2State(this);
            }
            else if (currentPowerData.ultimateCustom == "S3")
            {
                ultimateMoveState = new PlayerUltimateMoveS3State(this);
            }
            else
            {
                ultimateMoveState = new PlayerUltimateMoveState(this);
            }
            LoadStates();
            audioHandle.LoadAudio(currentPowerData.soundData);
        }
        else
        {
            currentLVPower = powerInfoList.Length - 1;
        }
    }
    #region Override method
    public override void OnPause()
    {
        audioHandle.PauseSound(SoundIndex.KI_CHARGE_LOOP);
    }
    public override void OnResume()
    {
        audioHandle.ResumeSound(SoundIndex.KI_CHARGE_LOOP);
    }
    /// <summary>
    /// Unlike UpdateFacingEnemy, this always aims along the line to the opponent, even on the
    /// ground, and leaves isFacingRight unchanged.
    /// </summary>
    public void ForceFacingEnemy()
    {
        Vector3 direction;
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            attackOriginTransform.localScale = new Vector3(1, 1, 1);
            direction = _oppenent._trans.position - _trans.position;
        }
        else
        {
            attackOriginTransform.localScale = new Vector3(-1, 1, 1);
            direction = _trans.position - _oppenent._trans.position;
        }
        direction.Normalize();
        attackOriginTransform.right = direction;
    }
    public override void OnWin()
    {
        ChangeState(winState);
    }
    /// <summary>
    /// Ends the battle as a loss and declares the opponent the winner before switching to the dead
    /// state.
    /// </summary>
    public override void OnDead()
    {
        SingletonMono<InGameManager>.I.BattleEnd(false);
        SingletonMono<InGameGUI>.I.ActEndFight(false);
        _oppenent.OnWin();
        ChangeState(deadState);
        base.OnDead();
    }
    /// <summary>
    /// Expert difficulty multiplies damage by 1.2 and a tutorial match halves it, truncating each
    /// time: 33 becomes 39, then 19 if both apply.
    /// </summary>
    void DecreHP(int dameValue)
    {
        if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.EXPERT)
        {
            dameValue = (int)(dameValue * 1.2f);
        }
        if (SingletonMono<GameManager>.I.IsTutorialMatch)
        {
            dameValue = (int)((float)dameValue / 2);
        }
        HP -= dameValue;
    }
    /// <summary>
    /// Dispatches on hit type. Screen shake and vibration follow any hit that has a direction,
    /// blocked ones included, while the GUI hit notice is skipped during a block.
    /// </summary>
    public override void OnGetHit(HitData hit, Vector3 position)
    {
        if (hit.hitType == HitType.Normal)
        {
            HandleHitNormal(hit, position);
        }
        else if (hit.hitType == HitType.Hard)
        {
            HandleHitHard(hit, position);
        }
        else if (hit.hitType == HitType.Broken)
        {
            HandleHitBroken(hit, position);
        }
        if (hit.hitDirection != HitDirection.None)
        {
            SingletonMono<CameraFxHandle>.I.ShakeShort();
            if (SingletonMono<DataManager>.I.isVibrateOn)
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
        }
        if (currentState.ID != StateID.BlockStateID)
            SingletonMono<InGameGUI>.I.OnP1GetHit();
    }

    private void HandleHitNormal(HitData _hitData, Vector3 _position)
    {
        // A block absorbs the hit with no damage; the block state is only restarted.
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
        }
        else if (canCounterAtk && currentState.ID == StateID.CounterStateID && _hitData.canCounter)
        {
            HitData _hit = GetHitData(HitDataIndexName.COUNTER);
            _oppenent.OnGetHit(_hit, Vector3.zero);
            currentState.ReloadState(null);
            if (_hit.hitFx != null)
            {
                Transform _fx = effectSpam.SpawnPrefab(_hit.hitFx);
                _fx.position = _position + GetOpDirection();
            }
        }
        else if (currentState.ID == StateID.HitNormalStateID)
        {
            DecreHP(_hitData.dame);
            hitNormalState.hitData = _hitData;
            hitNormalState.ReloadState(null);
        }
        else
        {
            DecreHP(_hitData.dame);
            hitNormalState.hitData = _hitData;
            ChangeState(hitNormalState);
        }
    }
    private void HandleHitHard(HitData _hitData, Vector3 _position)
    {
        // Uses the same order of checks as HandleHitNormal, but a counter spawns no FX and the
        // hard-hit state is used.
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
        }
        else if (canCounterAtk && currentState.ID == StateID.CounterStateID && _hitData.canCounter)
        {
            HitData _hit = GetHitData(HitDataIndexName.COUNTER);
            _oppenent.OnGetHit(_hit, Vector3.zero);
            currentState.ReloadState(null);
        }
        else if (currentState.ID == StateID.HitHardStateID)
        {
            DecreHP(_hitData.dame);
            hitHardState.hitData = _hitData;
            hitHardState.ReloadState(null);
        }
        else
        {
            DecreHP(_hitData.dame);
            hitHardState.hitData = _hitData;
            ChangeState(hitHardState);
        }
    }
    private void HandleHitBroken(HitData _hitData, Vector3 _position)
    {
        // Broken hits skip the block and counter checks, always deal damage and use the normal
        // hit-reaction state.
        if (currentState.ID == StateID.HitNormalStateID)
        {
            DecreHP(_hitData.dame);
            hitNormalState.hitData = _hitData;
            hitNormalState.ReloadState(null);
        }
        else
        {
            DecreHP(_hitData.dame);
            hitNormalState.hitData = _hitData;
            ChangeState(hitNormalState);
        }
    }
    /// <summary>
    /// No hit is made when a super move meets an opponent who is in a combo attack.
    /// </summary>
    public override void hitOpponent(Vector3 position)
    {
        if (stateID == StateID.SuperMoveStateID && _oppenent.stateID == StateID.AtkComboStateID)
        {
            return;
        }
        HitData _hitData = GetHitData(currentHitDataIndex);
        // A counterable hit into a countering opponent gets no attacker-side effects here;
        // OnGetHit below still passes it to the opponent.
        if (_oppenent.canCounterAtk && _oppenent.stateID == StateID.CounterStateID && _hitData.canCounter)
        {
        }
        else if (_oppenent.stateID == StateID.BlockStateID && !_hitData.canBreakBlock)
        {
            AtkReloadParam reloadParam = new AtkReloadParam(false, true);
            currentState.ReloadState(reloadParam);
            if (stateID == StateID.AtkComboStateID)
            {
                effectSpam.SpawnBlockFX(position);
                audioHandle.PlaySound(SoundIndex.HIT_3);
            }
        }
        else
        {
            if (_hitData.hitFx != null)
            {
                Transform _fx = effectSpam.SpawnPrefab(_hitData.hitFx);
                // The FX is placed 10 units past the contact point, toward the opponent.
                _fx.position = position + GetOpDirection() * 10;
            }
            audioHandle.PlaySound(_hitData.hitSound);
            if (stateID == StateID.AtkComboStateID)
            {
                AtkReloadParam reloadParam = new AtkReloadParam(true, false);
                currentState.ReloadState(reloadParam);
            }
        }
        // The push super attack reloads its state after every hit, blocked or not.
        if (currentHitDataIndex == HitDataIndexName.SUPER_ATK_PUSH)
        {
            currentState.ReloadState(null);
        }
        _oppenent.OnGetHit(_hitData, position);
    }
    /// <summary>
    /// Must run before StartFight. powerInfoList is set first because InitComponents reads
    /// currentPowerData, and InitStates relies on the components that InitComponents sets up.
    /// </summary>
    public override void InitFighter(CharacterInfo[] _lvPowerInfo)
    {
        inTraining = SingletonMono<GameManager>.I.gameMode == GameMode.TRANING;
        powerInfoList = _lvPowerInfo;
        hub = SingletonMono<InGameGUI>.I.p1Hub;
        InitComponents();
        InitStates();
    }
    /// <summary>
    /// Needs the states built and effectSpam initialised; it also registers each hit FX prefab of
    /// the current level with the effect spawner.
    /// </summary>
    private void LoadStates()
    {
        idleState.LoadData();
        moveState.LoadData();
        for (int i = 0; i < 4; i++)
        {
            atkComboState[i].LoadData();
        }
        dashState.LoadData();
        superMoveState.LoadData();
        counterState.LoadData();
        normalMoveState.LoadData();
        ultimateMoveState.LoadData();
        int _count = currentPowerData.hitDataList.Length;
        for (int i = 0; i < _count; i++)
        {
            if (currentPowerData.hitDataList[i].hitFx != null)
            {
                effectSpam.AddNewPrefab(currentPowerData.hitDataList[i].hitFx, 1, 10);
            }
        }
    }
    /// <summary>
    /// Sets up a fresh fight at the current level. KI starts at the full threshold with BoostKi, or
    /// half of it otherwise, so a threshold of 100 gives 50.
    /// </summary>
    public void LoadLevelPower()
    {
        ChangeSkin(currentPowerData.animatorController);
        superThreshold = currentPowerData.maxKI;
        KI = (SingletonMono<GameManager>.I.BoostKi) ? superThreshold / 1f : superThreshold / 2f;
        maxHp = (int)(currentPowerData.maxHP * ((SingletonMono<GameManager>.I.BoostHp) ? 1.5f : 1.0f));
        HP = maxHp;
        // In survival mode, HP carried over from earlier replaces max HP when it is positive, and
        // it is doubled under BoostHp.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL
            && SingletonMono<GameManager>.I.currentHP > 0)
        {
            HP = SingletonMono<GameManager>.I.currentHP * ((SingletonMono<GameManager>.I.BoostHp) ? 2 : 1);
        }
        attackComboIndex = currentPowerData.def;
        LoadStates();
    }
    public Vector3 GetOpDirection()
    {
        return (_oppenent._trans.position - _trans.position).normalized;
    }
    /// <summary>
    /// Does nothing once deadFlag is set. Otherwise it exits the old state before entering the new
    /// one, then alerts the opponent's AI with the new state ID.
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
        _oppenent.AlertAI(currentState.ID);
    }
    private void ChangeSkin(string _skinCode)
    {
        animator.ChangeSkin(_skinCode);
    }
    private void InitComponents()
    {
        gameObject.name = "Player_" + currentPowerData.fighterName;
        _trans = transform;
        attackOriginTransform = _trans.Find("BODY");
        // This child of BODY becomes auxTransform, which CalculatorSpawnPosition moves to turn
        // local offsets into world positions.
        GameObject spawnPoint = new GameObject();
        spawnPoint.transform.SetParent(attackOriginTransform);
        spawnPoint.transform.localPosition = Vector3.zero;
        spawnPoint.transform.localScale = Vector3.one;
        auxTransform = spawnPoint.transform;
        effectSpam = GetComponent<FighterEffectSpam>();
        effectSpam.Init();
        // These two fighter names get an extra effect.
        if (currentPowerData.fighterName == "Ultra Instinct Goku" || currentPowerData.fighterName == "Ultra Instinct Vegeta")
        {
            effectSpam.AddUltraFX();
        }
        audioHandle = GetComponent<AudioHandle>();
        audioHandle.InitAudio(currentPowerData.soundData);
        ghostEffect = GetComponentInChildren<GhostEffect>();
        animator = GetComponent<SpineAnimator>();
        moveHandler = GetComponent<FighterMoveController2D>();
        inputCtr = new InputManager();
        attackOriginTransform.Find("SPRITE").localScale = new Vector3(15, 15, 1);
        Vector3 bodyScale = attackOriginTransform.localScale;
        // Reduces the BODY scale to 1 on x and y while keeping each sign and leaving z unchanged;
        // for example, (-2,3,1) becomes (-1,1,1).
        attackOriginTransform.localScale = new Vector3(bodyScale.x / Mathf.Abs(bodyScale.x) * 1f, bodyScale.y / Mathf.Abs(bodyScale.y) * 1f, bodyScale.z);
    }
    /// <summary>
    /// Builds every state and then calls LoadLevelPower to load their data; currentState is set to
    /// NullState last, so the first ChangeState has a state to exit.
    /// </summary>
    void InitStates()
    {
        idleState = new PlayerIdleState(this);
        moveState = new PlayerMoveState(this);

        atkComboState = new PlayerAtkComboState[6];
        for (int i = 0; i < 4; i++)
        {
            atkComboState[i] = new PlayerAtkComboState(this, i);
        }

        dashState = new PlayerDashState(this);
        blockState = new PlayerBlockState(this);
        counterState = new PlayerCounterState(this);
        chargeEnergyState = new PlayerChargeEnergyState(this);
        normalMoveState = new PlayerNormalMoveState(this);
        if (currentPowerData.ultimateCustom == "S1")
        {
            ultimateMoveState = new PlayerUltimateMoveS1State(this);
        }
        else if (currentPowerData.ultimateCustom == "S2")
        {
            ultimateMoveState = new PlayerUltimateMoveS2State(this);
        }
        else if (currentPowerData.ultimateCustom == "S3")
        {
            ultimateMoveState = new PlayerUltimateMoveS3State(this);
        }
        else
        {
            ultimateMoveState = new PlayerUltimateMoveState(this);
        }

        superMoveState = new PlayerSuperMoveState(this);

        hitNormalState = new PlayerHitNormalState(this);
        hitHardState = new PlayerHitHardState(this);
        deadState = new PlayerDeadState(this);
        winState = new PlayerWinState(this);

        LoadLevelPower();
        currentState = new NullState();
    }
    #endregion
    #region unity method
    /// <summary>
    /// Input is polled before the state runs, so ExcuseState and CheckNextState see this frame's
    /// input; inputLocked stops all three steps.
    /// </summary>
    void Update()
    {
        if (inputLocked)
        {
            return;
        }
        inputCtr.UpdateInput();
        currentState.ExcuseState();
        currentState.CheckNextState();
    }
    #endregion
}
