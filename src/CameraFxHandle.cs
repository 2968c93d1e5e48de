/*
 * Keeps an orthographic camera framing two players: after SetP supplies them, Update runs
 * UpdateCamera each frame, which zooms out when they drift apart, shifts toward an off-screen
 * player, clamps the view to MapInfo bounds and eases toward the result. Shake and flash requests
 * go to the CameraShake child and its FlashFX sprite.
 */
using DG.Tweening;

public class CameraFxHandle : SingletonMono<CameraFxHandle>
{
	private UnityEngine.Camera mainCamera;
	private CameraShake cameraShake;
	private UnityEngine.Transform cachedTransform;
	private UnityEngine.Transform player1;
	private UnityEngine.Transform player2;
	private bool isFollowing;
	private float verticalZoomThreshold;
	private MapInfo mapInfo;
	private UnityEngine.Vector3 targetPosition;
	private float targetSize;
	private bool showP1Only;
	private bool showP2Only;

	private float horizontalZoomThreshold = 180f;

	public void SetP(UnityEngine.Transform p1_, UnityEngine.Transform p2_)
	{
		// Needs an object tagged MAP carrying MapInfo; every field is set here and isFollowing is
		// raised last, so the camera does not move before this call.
		mapInfo = UnityEngine.GameObject.FindGameObjectWithTag("MAP").GetComponent<MapInfo>();
		cachedTransform = transform;
		targetPosition = transform.position;
		targetSize = 130f;
		mainCamera = UnityEngine.Camera.main;
		cameraShake = GetComponentInChildren(typeof(CameraShake)) as CameraShake;
		// Computed once from the screen aspect, e.g. 180 * 1080 / 1920 = 101.25 at 1920x1080;
		// later resolution changes are not picked up.
		verticalZoomThreshold = horizontalZoomThreshold * UnityEngine.Screen.height / UnityEngine.Screen.width;
		player1 = p1_;
		player2 = p2_;
		showP1Only = false;
		showP2Only = false;
		isFollowing = true;
	}

	private void FadeOutFlash()
	{
		cameraShake.FlashFX.DOFade(0, 0.2f).SetDelay(0.5f);
	}

	private void Update()
	{
		if (isFollowing)
		{
			UpdateCamera();
		}
	}

	private void UpdateCamera()
	{
		UnityEngine.Vector3 position = player1.position;
		UnityEngine.Vector3 position2 = player2.position;
		if (showP1Only)
		{
			position2 = position;
		}
		else if (showP2Only)
		{
			position = position2;
		}
		float num = UnityEngine.Mathf.Abs(position.y - position2.y);
		float num2 = UnityEngine.Mathf.Abs(position.x - position2.x);
		if (num > verticalZoomThreshold || num2 > horizontalZoomThreshold)
		{
			targetSize = 175f;
		}
		else
		{
			targetSize = 130f;
		}
		// Orthographic size is half the visible height, so size 130 gives a height of 260 and, at
		// 16:9, a width of about 462.
		float num3 = mainCamera.orthographicSize * 2f;
		float num4 = num3 * (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
		UnityEngine.Vector3 vector = (position + position2) / 2f;
		// When player2 is more than half a width from the current camera x, the view is placed so
		// that player1 sits 5 units inside the edge on the side away from player2; the vertical
		// case uses 20.
		if (UnityEngine.Mathf.Abs(position2.x - cachedTransform.position.x) > num4 / 2f)
		{
			if (position.x > position2.x)
			{
				vector.x = position.x - num4 / 2f + 5f;
			}
			else
			{
				vector.x = position.x + num4 / 2f - 5f;
			}
		}
		if (UnityEngine.Mathf.Abs(position2.y - cachedTransform.position.y) > num3 / 2f)
		{
			if (position.y > position2.y)
			{
				vector.y = position.y - num3 / 2f + 20f;
			}
			else
			{
				vector.y = position.y + num3 / 2f - 20f;
			}
		}
		// Edge clamps run bottom, top, left, right, so when the view is larger than the map range,
		// the top and right limits win.
		float num5 = vector.y - num3 / 2f - (mapInfo.ground - 60f);
		if (num5 < 0f)
		{
			vector.y -= num5;
		}
		num5 = vector.y + num3 / 2f - (mapInfo.sky + 20f);
		if (num5 > 0f)
		{
			vector.y -= num5;
		}
		num5 = vector.x - num4 / 2f - (mapInfo.left - 20f);
		if (num5 < 0f)
		{
			vector.x -= num5;
		}
		num5 = vector.x + num4 / 2f - (mapInfo.right + 20f);
		if (num5 > 0f)
		{
			vector.x -= num5;
		}
		vector.z = -30f;
		targetPosition = vector;
		mainCamera.orthographicSize = UnityEngine.Mathf.Lerp(mainCamera.orthographicSize, targetSize, UnityEngine.Time.deltaTime * 7f);
		cachedTransform.position = UnityEngine.Vector3.MoveTowards(cachedTransform.position, targetPosition, 10f);
	}

	public void ShakeNormal()
	{
		cameraShake.Shake();
	}

	public void ShakeNormalWithFlash()
	{
		cameraShake.Shake();
		// Kills running tweens on the sprite first so a new fade does not compete with an older
		// one; this fade reaches 0.3 alpha, then FadeOutFlash hides it again after 0.5 s.
		DG.Tweening.DOTween.Kill(cameraShake.FlashFX);
		cameraShake.FlashFX.DOFade(0.3f, 0.2f).OnComplete(FadeOutFlash);
	}

	public void ShakeShort()
	{
		cameraShake.ShakeShort();
	}

	public void ShowP1()
	{
		showP1Only = true;
		showP2Only = false;
	}

	public void ShowP2()
	{
		showP1Only = false;
		showP2Only = true;
	}

	public void ResetShow()
	{
		showP1Only = false;
		showP2Only = false;
	}

	public void ShowFlash(bool isShow)
	{
		DG.Tweening.DOTween.Kill(cameraShake.FlashFX);
		if (isShow)
		{
			cameraShake.FlashFX.DOFade(0.3f, 0.2f);
		}
		else
		{
			cameraShake.FlashFX.DOFade(0f, 0.2f);
		}
	}
}
