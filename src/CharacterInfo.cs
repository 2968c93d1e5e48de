/*
 * Holds a fighter's tunable data as a ScriptableObject asset: stats, movement, colors, per-move
 * settings, hit reactions and sounds. The nested [Serializable] classes carry no logic; each
 * groups the values for one move or state so Unity can show and save them inside the asset.
 * Projectile and ParticleEffect have the same fields: a prefab Transform, a create time, a
 * position offset and an auto-destroy flag.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class CharacterInfo : ScriptableObject
{
    public string fighterName;
    public string animatorController;
    public int maxHP;
    public int def;

    public float maxKI;

    public Vector2 moveSpd;
    public Color kiColor;


    public Color ghostColor;

    public NormalMoveData normalMoveData;
    public UltimateMoveData ultimateMoveData;

    public UltimateMoveS1Data ultimateMoveS1Data;

    public UltimateMoveS2Data ultimateMoveS2Data;
    public UltimateMoveS3Data ultimateMoveS3Data;

    public SuperMoveData superMoveData;
    public ChargeEnergyData chargeEnergyData;

    /// <summary>
    /// An array, so a fighter can have any number of attack steps, each with its own speed,
    /// friction, timings and SoundIndex.
    /// </summary>
    public AtkStateData[] atkData;
    public CounterStateData counterStateData;
    public DashStateData dashStateData;

    /// <summary>
    /// HitData entries are told apart by their HitDataIndexName field named index.
    /// </summary>
    public HitData[] hitDataList;
    /// <summary>
    /// Entries of the same type that AudioHandle.InitAudio and LoadAudio take; sounds are later
    /// found by their SoundIndex.
    /// </summary>
    public SoundData[] soundData;

    public String ultimateCustom;
    public String[] comboAttackList;
}

[Serializable]
public class NormalMoveData
{
    public Projectile projectile;
    public ParticleEffect particleFx;
    public float endTime;
    public float kiCost;
}

[Serializable]
public class AtkStateData
{
    public float spdMax;
    public SoundIndex atkSound;

    public float friction;

    public float moveTime;

    public float endTime;
    public float changeTime;
}

[Serializable]
public class ChargeEnergyData
{
    public float recoverySpd;
    public float waitTime;
    public float tranformTime;
}

[Serializable]
public class UltimateMoveData
{
    public Projectile projectile;
    public ParticleEffect[] prepareFx;
    public ParticleEffect[] auraFx;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public float kiCost;
    public String animationName;
    public bool isShowAura;
}

/// <summary>
/// Has the same fields as UltimateMoveData minus the prepare and aura effect arrays.
/// </summary>
[Serializable]
public class UltimateMoveS1Data
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public String animationName;
    public float kiCost;
    public bool isShowAura;
}

/// <summary>
/// Adds a projectile count, a randomPos flag and a charge aura prefab to the S1 fields.
/// </summary>
[Serializable]
public class UltimateMoveS2Data
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public String animationName;
    public float kiCost;
    public bool isShowAura;
    public int numProjectile;
    /// <summary>
    /// New instances start with randomPos set to true, unlike every other bool in this file, which
    /// starts false.
    /// </summary>
    public bool randomPos = true;
    public ParticleEffect chargeAuraPrefab;
}

/// <summary>
/// Matches UltimateMoveS2Data except that it has no randomPos flag.
/// </summary>
[Serializable]
public class UltimateMoveS3Data
{
    public Projectile projectile;
    public float endTime;
    public float chargeEnergyTime;
    public float pushSpeed;
    public String animationName;
    public float kiCost;
    public bool isShowAura;
    public int numProjectile;
    public ParticleEffect chargeAuraPrefab;
}

[Serializable]
public class SuperMoveData
{
    public SoundIndex pushSound;
    public SoundIndex atkSound;
    public float moveTime;
    public float endMoveTime;
    public float endAtkTime;
    public float spdMax;

    public float friction;
}

[Serializable]
public class DashStateData
{
    public float waitTime;
    public float changeTime;
    public float endTime;
    public float kiCost;
}

[Serializable]
public class CounterStateData
{
    public float spd;
    public float moveTime;
    public float friction;

    public float endTime;
    public float counterTime;

    public Projectile[] projectile;
    public ParticleEffect[] particleFx;
}

[Serializable]
public class GuardStateData
{
    public SoundIndex hitSound;
    public Transform hitPrefab;
}

[Serializable]
public class HitData
{
    public HitDataIndexName index;
    public HitType hitType;
    public HitDirection hitDirection;
    public int dame;
    public Transform hitFx;
    public SoundIndex hitSound;
    public float pushForce;
    public float friction;
    public float stunTime;
    public float moveTime;
    public bool canCounter;
    public bool canBreakBlock;
}

[Serializable]
public class Projectile
{
    public Transform prefab;
    public float timeCreate;
    public Vector3 offset;
    public bool isAutoDestroy;
}

[Serializable]
public class ParticleEffect
{
    public Transform prefab;
    public float timeCreate;
    public Vector3 offset;
    public bool isAutoDestroy;
}

/// <summary>
/// Like ParticleEffect but with only a prefab and an offset, with no create time or auto-destroy
/// flag.
/// </summary>
[Serializable]
public class CommonParticleEffect
{
    public Transform prefab;

    public Vector3 offset;
}
