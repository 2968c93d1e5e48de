using UnityEngine;

/// <summary>
/// The camera's pixel scale: world sizes of colliders are multiplied by it.
/// </summary>
public class PixelPerfectCamera : MonoBehaviour
{
	public static float scale = 1f;
}
