/*
 * Copies ControlFreak2 axes and buttons into public fields whenever UpdateInput runs.
 */
using UnityEngine;

public class PlayerInputReader : MonoBehaviour
{
	public float moveX;

	public float moveY;

	public bool attack;

	public bool charge;

	public bool blockPress;

	public bool blockHold;

	public bool ki;

	public bool teleport;

	public bool screenTab;

	public void UpdateInput()
	{
		moveX = ControlFreak2.CF2Input.GetAxis("Horizontal");
		moveY = ControlFreak2.CF2Input.GetAxis("Vertical");
		// Normalizing gives any nonzero direction unit length: (0.3, 0) becomes (1, 0), and (1, 1)
		// becomes about (0.707, 0.707).
		Vector2 vector = new Vector2(moveX, moveY);
		vector.Normalize();
		moveX = vector.x;
		moveY = vector.y;
		attack = ControlFreak2.CF2Input.GetButtonDown("ATK");
		ki = ControlFreak2.CF2Input.GetButtonDown("KI");
		teleport = ControlFreak2.CF2Input.GetButtonDown("TELEPORT");
		// blockPress is true only on the frame BLOCK goes down, while blockHold stays true for as
		// long as it is held.
		blockPress = ControlFreak2.CF2Input.GetButtonDown("BLOCK");
		blockHold = ControlFreak2.CF2Input.GetButton("BLOCK");
		charge = ControlFreak2.CF2Input.GetButton("CHARGE");
		screenTab = ControlFreak2.CF2Input.GetButtonDown("SCREEN_TAB");
	}
}
