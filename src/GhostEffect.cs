/*
 * Leaves a fading trail of pooled ghost sprites behind this object while running. RunGhostFx turns
 * it on with a color, Update spawns a copy every third frame, and each copy despawns after a fixed
 * number of frames. Each frame the live copies are recolored so the newest is most opaque and the
 * oldest reaches zero alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using Spine;

public class GhostEffect : MonoBehaviour
{
    public Transform ghostPrefabs;
    private SpawnPool _ghostPool;
    public SpriteRenderer spriteRenderer;
    private bool _running;
	private Transform player;
	private float _alpha;
	private int _trailCounter;
	private Color _trailColor = new Color(255, 255, 255, 100);
	private List<SpriteRenderer> _trailParts = new List<SpriteRenderer>();
	private int _trailPartNum = 15;

	// Use this for initialization
	void Start ()
	{
		player = transform;
		_ghostPool = PoolManager.Pools ["InGameEffect"];
		_alpha = _trailColor.a;
	}

	public void SetSprSortingOrder(int order)
	{
	}

	public void StopGhostFx()
	{
		_running = false;
	}
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeScale == 0)
		{
			return;
		}

		if (_running)
		{
			// Resetting the counter to 2 gives one part per three unpaused frames; since each part
			// lives 15 frames, about five exist at once.
			if (_trailCounter <= 0)
			{
				AddTrailPart();
				_trailCounter = 2;
			}
			else
			{
				_trailCounter--;
			}
			var alpha = _alpha;
			// Alpha falls evenly from the newest part (last in the list) to the oldest: with alpha
			// 1 and four parts they get 0.75, 0.5, 0.25 and 0.
			var deltaAlpha = _alpha / _trailParts.Count;

			for (int i = _trailParts.Count - 1; i >= 0; i--)
			{
				alpha -= deltaAlpha;
				_trailColor.a = alpha;
				_trailParts[i].color = _trailColor;
			}
		}
	}
	private void AddTrailPart()
	{
		Transform ghost = _ghostPool.Spawn(ghostPrefabs);
		ghost.position = player.position;
		ghost.localScale = player.localScale;
		SpriteRenderer r = ghost.GetComponent<SpriteRenderer>();
    r.color = new Color(255, 255, 255, 100);
    r.flipX = player.localScale.x < 0;
		var renderers = ghost.GetComponentsInChildren<SpriteRenderer>();
    
    r.transform.localRotation = spriteRenderer.transform.localRotation;
    r.sortingLayerName = spriteRenderer.sortingLayerName;
    // The root copy is drawn seven orders above the source sprite on the same layer.
    r.sortingOrder = spriteRenderer.sortingOrder + 7;
		for (int i = 0; i < renderers.Length; ++i) {
      renderers[i].flipX = player.localScale.x < 0;
      renderers[i].color = new Color(255, 255, 255, 100);
    }

		// Only the root renderer is tracked, so only it is faded by Update and handed to the
		// removal coroutine.
		_trailParts.Add (r);

		StartCoroutine (RemoveTrailPart (r));
	}

	IEnumerator RemoveTrailPart(SpriteRenderer trailPartRenderer)
	{
		int count = _trailPartNum;

		while (count-- > 0) {
			yield return null;
		}

		_trailParts.Remove (trailPartRenderer);
		_ghostPool.Despawn (trailPartRenderer.transform);

	}

	public void RunGhostFx(Color _color)
	{
		_running = true;
		_trailColor = _color;
		// The color's alpha becomes the starting point of the per-frame fade.
		_alpha = _trailColor.a;
	}
}
