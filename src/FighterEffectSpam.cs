/*
 * Spawns and removes one fighter's visual effects: pooled jump, move, smoke, block, aura and
 * ground-charge effects from the shared "InGameEffect" pool, plus super aura and ultra effects
 * that are instantiated outside the pool and parented to the fighter. Init must run before any
 * other method, because it caches the child transforms, creates a helper spawn point under the
 * fighter root and registers each effect prefab with the pool. Effects are placed by moving that
 * helper point to a per-effect local offset and reading its world position. Both aura methods
 * record their spawned transforms in one shared list, so hiding either aura despawns them
 * together.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class FighterEffectSpam : MonoBehaviour
{
    /// <summary>
    /// First child of this object; effects are parented under it or copy its rotation.
    /// </summary>
    private Transform fighterRoot;
    /// <summary>
    /// Child named "SPRITE" under the fighter root; aura effects are centered on its world
    /// position, and Find returns null if no such child exists.
    /// </summary>
    private Transform scalviRansform;
    /// <summary>
    /// Helper created in Init under fighterRoot; each CalculatorSpawnPosition call overwrites its
    /// local position, so it keeps the last offset used.
    /// </summary>
    private Transform spawnPoint;
    private AudioHandle audioHandle;
    [Header("Shost Prefabs Object")] public Transform ghostPrefab;
    [Header("Aura Prefabs Object")] public FighterEffectItem auraPrefab;
    public FighterEffectItem chargeKiGround1Prefab;
    public FighterEffectItem chargeKiGround2Prefab;
    [Header("Tranform Aura Prefabs Object")]
    public FighterEffectItem tranformAuraPrefab;
    [Header("Super Aura Object")] public FighterEffectItem superAuraFx;
    [Header("Move Prefabs Object")] public FighterEffectItem jumpFXPrefab;
    public FighterEffectItem moveFXPrefab;
    public FighterEffectItem smokeFXPrefab;
    [Header("Hit Prefabs Object")] public FighterEffectItem groundSmash;
    public FighterEffectItem blockFxPrefab;
    [Header("Ultra FX")] public FighterEffectItem UltraFXPrefab;
    private SpawnPool spawnPool;
    private Vector3 bodySize = Vector3.one;
    /// <summary>
    /// Pooled transforms from ShowAura and ShowAuraTranform; the hide branch of either method
    /// despawns all of them, whichever method spawned them.
    /// </summary>
    private List<Transform> activeAuras;
    private GameObject superAuraObject;

    public void Init()
    {
        activeAuras = new List<Transform>();
        audioHandle = GetComponent<AudioHandle>();
        fighterRoot = transform.GetChild(0);
        scalviRansform = fighterRoot.Find("SPRITE");
        var gameObject = new GameObject("SpamEffPoint");
        gameObject.transform.SetParent(fighterRoot);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        spawnPoint = gameObject.transform;
        spawnPool = PoolManager.Pools["InGameEffect"];
        // The second argument sets how many instances the pool creates up front, so the ghost
        // prefab gets 10 and calls without it get one.
        AddPrefab(ghostPrefab, 10, 30);
        AddPrefab(auraPrefab.prefab);
        AddPrefab(tranformAuraPrefab.prefab);
        AddPrefab(chargeKiGround1Prefab.prefab);
        AddPrefab(chargeKiGround2Prefab.prefab);
        AddPrefab(jumpFXPrefab.prefab, 1, 5);
        AddPrefab(smokeFXPrefab.prefab, 1, 20);
        AddPrefab(moveFXPrefab.prefab, 1, 20);
        AddPrefab(groundSmash.prefab);
        AddPrefab(blockFxPrefab.prefab, 1, 10);
        // Must follow the spawn point setup, since CreateSuperAura positions the aura through
        // spawnPoint.
        CreateSuperAura();
    }

    public void SpawnJumpFX()
    {
        audioHandle.PlaySound(SoundIndex.JUMP);
        var poolManager = spawnPool.Spawn(jumpFXPrefab.prefab);
        poolManager.position = CalculatorSpawnPosition(jumpFXPrefab.offset);
    }

    public void DespawnPrefab(Transform prefab)
    {
        spawnPool.Despawn(prefab);
    }

    public void SpawnGroundSmashFX()
    {
    }

    public void ShowAura(bool isShow, bool isOnGround, Color auraColor)
    {
        if (isShow)
        {
            audioHandle.PlaySound(SoundIndex.KI_CHARGE_START);
            audioHandle.PlaySound(SoundIndex.KI_CHARGE_LOOP);
            var poolManager = spawnPool.Spawn(auraPrefab.prefab);
            // The aura prefab must carry a SpriteRenderer, or GetComponent returns null and this
            // line throws.
            poolManager.GetComponent<SpriteRenderer>().color = auraColor;
            poolManager.position = scalviRansform.position;
            poolManager.localRotation = fighterRoot.localRotation;
            poolManager.localScale = Vector3.Scale(auraPrefab.prefab.localScale, bodySize);
            activeAuras.Add(poolManager);
            // Both ground-charge effects are added to activeAuras so that hiding the aura also
            // removes them.
            if (isOnGround)
            {
                var poolManager2 = spawnPool.Spawn(chargeKiGround1Prefab.prefab);
                poolManager2.position = CalculatorSpawnPosition(chargeKiGround1Prefab.offset);
                activeAuras.Add(poolManager2);
                var poolManager3 = spawnPool.Spawn(chargeKiGround2Prefab.prefab);
                poolManager3.position = CalculatorSpawnPosition(chargeKiGround2Prefab.offset);
                activeAuras.Add(poolManager3);
            }
        }
        else
        {
            // Only the loop sound is stopped here.
            audioHandle.StopSoundSmooth(SoundIndex.KI_CHARGE_LOOP);
            var count = activeAuras.Count;
            // The count is read before the loop, and the list is cleared only after every entry
            // has been despawned.
            for (var i = 0; i < count; i++) spawnPool.Despawn(activeAuras[i]);
            activeAuras.Clear();
        }
    }

    public void SpawnBlockFX(Vector3 position)
    {
        var poolManager = spawnPool.Spawn(blockFxPrefab.prefab);
        poolManager.position = position;
    }

    public void SpawnSmokeFX()
    {
        var poolManager = spawnPool.Spawn(smokeFXPrefab.prefab);
        poolManager.position = CalculatorSpawnPosition(smokeFXPrefab.offset);
    }

    public void Despawn(Transform prefab, float time)
    {
        spawnPool.Despawn(prefab, time);
    }

    public void AddUltraFX()
    {
        // Not pooled: each call creates a new object under the fighter, and nothing in this class
        // destroys it.
        var gameObject = Instantiate(UltraFXPrefab.prefab.gameObject);
        // The return value is discarded; the call is made to move spawnPoint to the offset so the
        // next line can read it.
        CalculatorSpawnPosition(UltraFXPrefab.offset);
        gameObject.transform.position = spawnPoint.position;
        gameObject.transform.rotation = spawnPoint.rotation;
        gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, bodySize);
        // SetParent keeps the world pose already set, because worldPositionStays defaults to true.
        gameObject.transform.SetParent(fighterRoot);
    }

    private void CreateSuperAura()
    {
        superAuraObject = Instantiate(superAuraFx.prefab.gameObject);
        CalculatorSpawnPosition(superAuraFx.offset);
        superAuraObject.transform.position = spawnPoint.position;
        superAuraObject.transform.rotation = spawnPoint.rotation;
        superAuraObject.transform.localScale =
            Vector3.Scale(superAuraObject.transform.localScale, bodySize);
        superAuraObject.transform.SetParent(fighterRoot);
        // Starts hidden; ShowSuperFX toggles this single instance.
        superAuraObject.SetActive(false);
    }

    public void ShowSuperFX(bool isShow)
    {
        // The null check covers calls made before Init has created the aura.
        if (superAuraObject != null) superAuraObject.SetActive(isShow);
    }

    /// <summary>
    /// The offset is local to fighterRoot, so rotation and scale apply: with an unrotated, unscaled
    /// root at (3,0,0), an offset of (0,1,0) gives (3,1,0).
    /// </summary>
    public Vector3 CalculatorSpawnPosition(Vector3 offset)
    {
        spawnPoint.localPosition = offset;
        return spawnPoint.position;
    }

    public Vector3 CalculatorSpawnPosition2(Vector3 offset)
    {
        // Unlike CalculatorSpawnPosition, this ignores the root's rotation and scale and leaves
        // spawnPoint unchanged: a root at (2,0,0) and an offset of (1,1,0) give (3,1,0) even when
        // the root is flipped.
        return fighterRoot.position + offset * 1f;
    }

    public void SpawnMoveFX(bool isFlip)
    {
        var poolManager = spawnPool.Spawn(moveFXPrefab.prefab);
        poolManager.position = CalculatorSpawnPosition(moveFXPrefab.offset);
        // flipX mirrors the sprite to match the direction of movement.
        poolManager.GetComponent<SpriteRenderer>().flipX = isFlip;
    }

    public void SetBodySize(Vector3 body)
    {
    }

    public Transform SpawnPrefab(Transform prefab)
    {
        return spawnPool.Spawn(prefab);
    }

    /// <summary>
    /// Shares activeAuras with ShowAura, but its hide branch stops no sound.
    /// </summary>
    public void ShowAuraTranform(bool isShow, Color auraColor)
    {
        if (isShow)
        {
            var poolManager = spawnPool.Spawn(tranformAuraPrefab.prefab);
            poolManager.GetComponent<SpriteRenderer>().color = auraColor;
            poolManager.position = scalviRansform.position;
            poolManager.localRotation = fighterRoot.localRotation;
            poolManager.localScale = Vector3.Scale(tranformAuraPrefab.prefab.localScale, bodySize);
            activeAuras.Add(poolManager);
        }
        else
        {
            var count = activeAuras.Count;
            for (var i = 0; i < count; i++) spawnPool.Despawn(activeAuras[i]);
            activeAuras.Clear();
        }
    }

    /// <summary>
    /// Each transform is despawned, but the caller's list is not cleared and still holds the
    /// references.
    /// </summary>
    public void DespawnPrefabs(List<Transform> prefabs)
    {
        var count = prefabs.Count;
        for (var i = 0; i < count; i++) spawnPool.Despawn(prefabs[i]);
    }

    public void ActiveSuperAuraFX()
    {
        // Unlike CreateSuperAura, each call makes a new active copy that is not stored in
        // superAuraObject, so ShowSuperFX does not affect it.
        var gameObject = Instantiate(superAuraFx.prefab.gameObject);
        CalculatorSpawnPosition(superAuraFx.offset);
        gameObject.transform.position = spawnPoint.position;
        gameObject.transform.rotation = spawnPoint.rotation;
        gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, bodySize);
        gameObject.transform.SetParent(fighterRoot);
    }

    public void AddNewPrefab(Transform prefab, int preloadAmount = 1, int limitAmount = 1)
    {
        AddPrefab(prefab, preloadAmount, limitAmount);
    }

    private void AddPrefab(Transform prefab, int preloadAmount = 1,
        int limitAmount = 1)
    {
        // Pools are keyed by prefab name, so a later prefab with the same name is skipped and the
        // first registration's settings stay.
        if (!spawnPool.prefabPools.ContainsKey(prefab.name))
        {
            var prefabPool = new PrefabPool(prefab);
            prefabPool.preloadAmount = preloadAmount;
            // With culling off, the pool keeps despawned instances instead of destroying the ones
            // above its preload count.
            prefabPool.cullDespawned = false;
            spawnPool.CreatePrefabPool(prefabPool);
        }
    }
}
