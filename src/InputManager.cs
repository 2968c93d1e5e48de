/*
 * Polls Control Freak 2 input on each UpdateInput call into public fields that callers read until
 * the next poll; most buttons are true only on the frame they go down, while blockHold and charge
 * stay true while held.
 */
using UnityEngine;
using ControlFreak2;

public class InputManager {

	[HideInInspector]
	public float moveX;
	[HideInInspector]
	public float moveY;

	[HideInInspector]
	public bool attack;
	[HideInInspector]
	public bool charge;
	[HideInInspector]
	public bool blockPress;
	[HideInInspector]
	public bool blockHold;
	[HideInInspector]
	public bool ki;
	[HideInInspector]
	public bool teleport;
	[HideInInspector]
	public bool screenTab;

	public InputManager (){

	}
	public void UpdateInput () {

		moveX = CF2Input.GetAxis ("Horizontal");
		moveY = CF2Input.GetAxis ("Vertical");
		// Normalizing drops stick magnitude: (0.3, 0) becomes (1, 0), so any tilt counts as full,
		// while a zero vector stays zero.
		Vector2 value = new Vector2 (moveX, moveY);
		value.Normalize ();
		moveX = value.x;
		moveY = value.y;
		attack = CF2Input.GetButtonDown ("ATK");
		ki = CF2Input.GetButtonDown ("KI");
		teleport = CF2Input.GetButtonDown ("TELEPORT");
		blockPress = CF2Input.GetButtonDown ("BLOCK");
		blockHold = CF2Input.GetButton ("BLOCK");
		charge = CF2Input.GetButton ("CHARGE");
		screenTab = CF2Input.GetButtonDown ("SCREEN_TAB");

	}

}
