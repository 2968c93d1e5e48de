/*
 * Runs a two-phase counter. EnterState starts a prepare phase that sets canCounterAtk on the
 * fighter and slides it along the attack direction. ReloadState switches to the active phase,
 * restarting the timer, playing the counter animation and facing the enemy. In the active phase,
 * projectiles and particle effects from the counter data spawn as their timeCreate passes, and the
 * state ends at counterTime. A prepare phase that is never triggered ends at endTime into block or
 * idle. LoadData must run first, since it caches the data and registers every prefab with
 * effectSpam.
 */
using UnityEngine;

public class PlayerCounterState : BasicState
{
    PlayerControl _parent;
    float _runStateTime;
    Vector2 _counterDirection = Vector2.zero;
    float _counterSpeed;
    bool counterActive = false;
    CounterStateData stateData;
    int spawnProjectileIndex = 0;
    int spawnFXIndex = 0;

    public PlayerCounterState(PlayerControl fighter)
    {
        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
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
        AddPrefabs();
    }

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
            int maxCheck;

            maxCheck = stateData.projectile.Length;
            // spawnProjectileIndex counts the spawns so far, and an entry fires only while that
            // count has not passed its index. With times 0.1 and 0.3, entry 0 fires once the timer
            // passes 0.1 and entry 1 once it passes 0.3, each one time; this relies on entries
            // being in ascending timeCreate order.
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
                // Friction multiplies the speed once per frame, so spd 500 with friction 0.9 gives
                // 450 and then 405; the decay follows the frame count rather than elapsed time.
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
            if (_runStateTime > stateData.counterTime)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        else
        {
            if (_runStateTime > stateData.endTime)
            {
                if (_parent.inputCtr.blockHold)
                {
                    _parent.ChangeState(_parent.blockState);
                }
                else
                {
                    _parent.ChangeState(_parent.idleState);
                }
            }
        }
    }

    public override void ExitState()
    {
        // canCounterAtk is cleared on any exit, whether from the prepare or the active phase.
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }

    void AddPrefabs()
    {
        int maxCheck;

        maxCheck = stateData.particleFx.Length;
        for (int i = 0; i < maxCheck; i++)
        {
            // Each prefab is registered with effectSpam here, before SpawnProjectile or SpawnFX
            // asks it for an instance.
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);
        }
        maxCheck = stateData.projectile.Length;
        for (int i = 0; i < maxCheck; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);
        }
    }

    void SpawnProjectile(int _index) {
        var projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
        projectile.right = _parent.GetAtkDirection();
        // The projectile's BaseSkill is started with this fighter; particle effects in SpawnFX get
        // no such call.
        projectile.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    void SpawnFX(int _index) {
        var fx = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
        fx.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
        fx.right = _parent.GetAtkDirection();
    }
}
