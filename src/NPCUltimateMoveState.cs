/*
 * Runs the computer's ultimate attack as a timeline on _runStateTime. LoadData reads the current
 * power's ultimate data and registers its effect prefabs with the pool; it must run before
 * CanEnterState or EnterState, which read stateData. EnterState pays the ki cost and rewinds the
 * timeline, and each ExcuseState tick spawns prepare effects, aura effects and the projectile as
 * their timeCreate passes. ReloadState relays the clash outcome: a clash starts the AI's push
 * exchange, a lost clash becomes a hit and an ended skill returns to idle. ExitState despawns
 * tracked effects and reports the AI task complete.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Computer base ultimate (also the base of the S1-S3 variants): staged prepare and aura effects,
/// one projectile, and a push exchange when the projectile meets the opponent's, where the AI
/// pushes at random gaps.
/// </summary>
public class NPCUltimateMoveState : BasicState
{
    private NpcControl _parent;
    private float _runStateTime;
    /// <summary>
    /// Null until LoadData runs; CanEnterState, EnterState and every tick read it.
    /// </summary>
    private UltimateMoveData stateData;

    /// <summary>
    /// Spawned instances that do not destroy themselves, kept so ExitState can despawn them;
    /// SpawnProjectile also clears the prepare list, and the projectile joins the aura list when it
    /// is not auto-destroyed.
    /// </summary>
    private List<Transform> prepareFxSpawn;
    private List<Transform> auraFxSpawn;
    private bool isSpawnProjectile;

    /// <summary>
    /// Counts of effects spawned so far; with entries in ascending timeCreate order the count
    /// trails the index, so each entry spawns once, in that order.
    /// </summary>
    private int spawnPrepareFxIndex;
    private int spawnAuraFxIndex;

    /// <summary>
    /// Fixed at entry toward the opponent; every spawned effect's right axis is set to it.
    /// </summary>
    private Vector3 atkDirection;
    /// <summary>
    /// Set when a reload reports the projectiles clashing; it drives the push exchange and holds
    /// off the endTime exit.
    /// </summary>
    private bool hitUltimateMove;

    private BaseSkill superSkill;
    /// <summary>
    /// Countdown in seconds to the next push, which fires once it drops below zero; EnterState does
    /// not reset it.
    /// </summary>
    private float _pushUltimateMoveSpd;

    public NPCUltimateMoveState(NpcControl fighter)
    {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;

        prepareFxSpawn = new List<Transform>();
        auraFxSpawn = new List<Transform>();
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.ultimateMoveData;
        AddPrefabs();
    }

    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        // Ki is subtracted without a check here; CanEnterState is the test that KI covers kiCost.
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
        atkDirection = _parent.GetOpDirection();
        _runStateTime = 0;
        spawnAuraFxIndex = 0;
        spawnPrepareFxIndex = 0;
        isSpawnProjectile = false;
        hitUltimateMove = false;
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        if (reloadData != null)
        {
            // Flags are checked in order: a lost clash wins over an ended skill, which wins over a
            // clash.
            SuperSkillReloadParam data = reloadData as SuperSkillReloadParam;
            if (data.isLosehitFight)
            {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                _parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
            }
            else if (data.isEndSkill)
            {
                _parent.ChangeState(_parent.idleState);
            }
            else if (data.isHitSuperSkill)
            {
                hitUltimateMove = true;
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(true);
            }
        }
    }

    public override void ExcuseState()
    {
        // Open to a dash strike only during the charge window; the opponent is alerted only on the
        // tick the flag turns from false to true, not on every tick.
        if (_runStateTime < stateData.chargeEnergyTime)
        {
            if (!_parent.canBeDashAtk)
            {
                _parent._oppenent.AlertUltimateMove();
            }
            _parent.canBeDashAtk = true;
        }
        else
        {
            _parent.canBeDashAtk = false;
        }

        int length = stateData.prepareFx.Length;
        for (int index = 0; index < length; index++)
        {
            if (stateData.prepareFx[index].timeCreate < _runStateTime && spawnPrepareFxIndex <= index)
            {
                SpawnPrepareEffect(index);
                spawnPrepareFxIndex++;
            }
        }

        length = stateData.auraFx.Length;
        for (int index = 0; index < length; index++)
        {
            if (stateData.auraFx[index].timeCreate < _runStateTime && spawnAuraFxIndex <= index)
            {
                SpawnAuraEffect(index);
                spawnAuraFxIndex++;
            }
        }

        // Spawned once, on the first tick past its timeCreate.
        if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile)
        {
            SpawnProjectile();
            isSpawnProjectile = true;
            SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
        }

        if (hitUltimateMove)
        {
            // While the projectiles clash, pushes come at random gaps of 0 to 0.4 s.
            if (_pushUltimateMoveSpd < 0)
            {
                // Each push calls OwnerPushSpeed on the projectile kept by SpawnProjectile, with
                // the data's pushSpeed.
                _pushUltimateMoveSpd = Random.Range(0, 0.4f);
                superSkill.OwnerPushSpeed(stateData.pushSpeed);
            }
            else
            {
                _pushUltimateMoveSpd -= Time.deltaTime;
            }
        }

        // Time advances after the checks and the comparisons are strict, so an effect with
        // timeCreate 0 spawns on the second tick, when _runStateTime equals the first deltaTime.
        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        // During a clash endTime does not end the state; ReloadState's outcomes decide.
        if (!hitUltimateMove && _runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState()
    {
        // Only tracked effects are despawned, since auto-destroying ones were never listed.
        _parent.canBeDashAtk = false;
        if (auraFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(auraFxSpawn);
            auraFxSpawn.Clear();
        }
        if (prepareFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
        _parent.aiControl.CompleteTask();
    }

    public override bool CanEnterState()
    {
        // Ki equal to the cost is enough.
        return _parent.KI >= stateData.kiCost;
    }

    /// <summary>
    /// Registers every prepare, aura and projectile prefab with the effect pool so the spawn
    /// methods can draw from it.
    /// </summary>
    private void AddPrefabs()
    {
        int length = stateData.prepareFx.Length;
        for (int index = 0; index < length; index++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.prepareFx[index].prefab, 1, 5);
        }

        length = stateData.auraFx.Length;
        for (int index = 0; index < length; index++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.auraFx[index].prefab, 1, 5);
        }

        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 1, 1);
    }

    private void SpawnPrepareEffect(int index)
    {
        Transform clonePrepare = _parent.effectSpam.SpawnPrefab(stateData.prepareFx[index].prefab);
        // Placed at the data's offset through the fighter and faced along atkDirection.
        clonePrepare.position = _parent.CalculatorSpawnPosition(stateData.prepareFx[index].offset);
        clonePrepare.right = atkDirection;

        if (!stateData.prepareFx[index].isAutoDestroy)
        {
            prepareFxSpawn.Add(clonePrepare);
        }
    }

    private void SpawnAuraEffect(int index)
    {
        Transform cloneAura = _parent.effectSpam.SpawnPrefab(stateData.auraFx[index].prefab);
        cloneAura.position = _parent.CalculatorSpawnPosition(stateData.auraFx[index].offset);
        cloneAura.right = atkDirection;

        if (!stateData.auraFx[index].isAutoDestroy)
        {
            auraFxSpawn.Add(cloneAura);
        }
    }

    private void SpawnProjectile()
    {
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);

        Transform projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
        projectile.right = atkDirection;

        // Kept for the push exchange in ExcuseState.
        superSkill = projectile.GetComponent<BaseSkill>();
        superSkill.StartSkill(_parent);

        // The hit data is set only when the skill is a KiBlast.
        if (superSkill as KiBlast)
        {
            superSkill.SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1f);
        }

        if (!stateData.projectile.isAutoDestroy)
        {
            auraFxSpawn.Add(projectile);
        }

        // Launching despawns the prepare effects still tracked, so they do not linger past the
        // launch.
        if (prepareFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
    }
}
