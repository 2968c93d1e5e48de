/*
 * Jitters the camera's local position and z rotation in a short, decaying burst each time Shake or
 * ShakeShort is called, then snaps back to the local position captured in OnEnable.
 */
using System;
using UnityEngine;

public class CameraShake : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform cachedTransform;

	public UnityEngine.SpriteRenderer FlashFX;

	private float shakeDuration;
	private float shakeAmount;
	private UnityEngine.Vector3 originalPosition;

	public float maxShakeAmount = 0.7f;

	private void Awake()
	{
		cachedTransform = GetComponent(typeof(Transform)) as Transform;
	}

	private void OnEnable()
	{
		originalPosition = cachedTransform.localPosition;
	}

	public void Shake()
	{
		// With the default 0.7, Shake starts at 1.4 for 0.3 s and ShakeShort at 0.35 for 0.15 s.
		shakeAmount = maxShakeAmount * 2f;
		shakeDuration = 0.3f;
	}

	public void ShakeShort()
	{
		shakeAmount = maxShakeAmount / 2f;
		shakeDuration = 0.15f;
	}

	private void Update()
	{
		// Pausing through a timeScale of 0 freezes the shake in place.
		if (UnityEngine.Time.timeScale == 0f)
		{
			return;
		}
		if (shakeDuration > 0f)
		{
			cachedTransform.localPosition = originalPosition + UnityEngine.Random.insideUnitSphere * shakeAmount;
			UnityEngine.Vector3 zero = UnityEngine.Vector3.zero;
			zero.z = UnityEngine.Random.value * shakeAmount;
			cachedTransform.localEulerAngles = zero;
			shakeDuration -= UnityEngine.Time.deltaTime;
			shakeAmount -= UnityEngine.Time.deltaTime * 2f;
		}
		else
		{
			shakeDuration = 0f;
			cachedTransform.localPosition = originalPosition;
			cachedTransform.localEulerAngles = UnityEngine.Vector3.zero;
		}
	}
}
