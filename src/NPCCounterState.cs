/*
 * Plays the computer's counter in two phases that share one clock, _runStateTime. In the stance,
 * canCounterAtk is raised while the fighter lunges with decaying speed. When ReloadState fires,
 * the clock restarts, and ExcuseState spawns each projectile and effect once its timeCreate has
 * passed. CheckNextState hands control to the AI after counterTime once fired, or ends the task at
 * endTime if no hit came. LoadData must run before EnterState, because EnterState reads stateData.
 */
using UnityEngine;

/// <summary>
/// Computer counter stance: lunges forward and waits; a hit taken during the stance (ReloadState)
/// fires the counter, which spawns its projectiles and effects on a timer, then the AI follows up.
/// </summary>
public class NPCCounterState : BasicState
{
    private NpcControl _parent;
    private float _runStateTime;
    private Vector2 _counterDirection = Vector2.zero;
    private float _counterSpeed;
    private bool counterActive = false;
    private CounterStateData stateData;
    private int spawnProjectileIndex = 0;
    private int spawnFXIndex = 0;

    public NPCCounterState(NpcControl fighter)
    {
        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        // Kept raised only for the stance; ExitState lowers it, whatever state comes next.
        _parent.canCounterAtk = true;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER_PREPARE, string.Empty);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(SoundIndex.COUNTER);

        counterActive = false;
        _runStateTime = 0;
        spawnProjectileIndex = 0;
        spawnFXIndex = 0;
        _counterSpeed = stateData.spd;
        _counterDirection = _parent.GetAtkDirection();
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.counterStateData;
        // Registers every effect and projectile prefab with the fighter's effect spawner when the
        // data loads, so spawning later can draw on them.
        AddPrefabs();
    }

    /// <summary>
    /// The counter fires: the clock restarts so projectile times count from here.
    /// </summary>
    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        counterActive = true;
        _runStateTime = 0f;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER, string.Empty);
        _parent.ghostEffect.StopGhostFx();
        _parent.ForceFacingEnemy();
    }

    public override void ExcuseState()
    {
        if (counterActive)
        {
            // The spawn counters count spawned entries, and the "<= i" test lets each index fire
            // once, provided the entries are in ascending timeCreate order. For example, with
            // times 0.1 and 0.3, at 0.2 s index 0 spawns and the count becomes 1; at 0.35 s index
            // 0 is skipped and index 1 spawns.
            int maxCheck = stateData.projectile.Length;
            for (int i = 0; i < maxCheck; i++)
            {
                if (stateData.projectile[i].timeCreate < _runStateTime && spawnProjectileIndex <= i)
                {
                    SpawnProjectile(i);
                    spawnProjectileIndex++;
                }
            }
            maxCheck = stateData.particleFx.Length;
            for (int i = 0; i < maxCheck; i++)
            {
                if (stateData.particleFx[i].timeCreate < _runStateTime && spawnFXIndex <= i)
                {
                    SpawnFX(i);
                    spawnFXIndex++;
                }
            }
        }
        else
        {
            if (_runStateTime < stateData.moveTime)
            {
                Vector2 velocity = _counterDirection * _counterSpeed * Time.deltaTime;
                _parent.moveHandler.moveATK(velocity);
                // The speed shrinks by a factor of friction on every frame, not per second; with
                // spd 600 and friction 0.9, it runs 600, 540, 486.
                _counterSpeed *= stateData.friction;
            }
            else
            {
                _parent.ghostEffect.StopGhostFx();
            }
        }

        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        if (counterActive)
        {
            // counterTime is measured from the moment the counter fired, because ReloadState reset
            // the clock.
            if (_runStateTime > stateData.counterTime)
            {
                // This is called on every frame past counterTime until the AI moves the fighter to
                // another state.
                _parent.aiControl.CounterThinging();
            }
        }
        else if (_runStateTime > stateData.endTime)
        {
            // An unused stance ends the task.
            _parent.aiControl.EndCurrentTask();
        }
    }

    public override void ExitState()
    {
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }

    private void AddPrefabs()
    {
        int maxCheck = stateData.particleFx.Length;
        for (int i = 0; i < maxCheck; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);
        }
        maxCheck = stateData.projectile.Length;
        for (int i = 0; i < maxCheck; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);
        }
    }

    private void SpawnProjectile(int index)
    {
        Transform projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile[index].prefab);
        // The offset is turned into a world position by the fighter, and the projectile is pointed
        // along the attack direction.
        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile[index].offset);
        projectile.right = _parent.GetAtkDirection();
        // The fighter is passed as the skill's owner.
        projectile.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    private void SpawnFX(int index)
    {
        Transform fx = _parent.effectSpam.SpawnPrefab(stateData.particleFx[index].prefab);
        fx.position = _parent.CalculatorSpawnPosition(stateData.particleFx[index].offset);
        fx.right = _parent.GetAtkDirection();
    }
}
