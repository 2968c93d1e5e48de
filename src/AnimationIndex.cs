/*
 * Translates an eAnimationIndex value into the animation clip name used for playback:
 * FindAnimationName casts the enum to its int value and uses it as an index into sAnimationName,
 * so the enum order and the array order must stay aligned entry for entry.
 */
using UnityEngine;

public class AnimationIndex
{
	/// <summary>
	/// Several states share one clip: WIN, INTRO, PREPARE and SHOW_UP all resolve to the same name,
	/// as do HIT_NORMAL_1 and HIT_HARD, and DEAD and FALL.
	/// </summary>
	private const string WIN = "Tranform_2_2";
	private const string INTRO = "Tranform_2_2";
	private const string IDLE = "idle_3_1";
	private const string PREPARE = "Tranform_2_2";
	private const string SHOW_UP = "Tranform_2_2";
	private const string BLOCK = "Block";
	private const string COUNTER = "Push";
	private const string COUNTER_PREPARE = "Counter_prepare";
	private const string CHARGE = "buff_power_2_1_2";
	private const string TRANSFORM = "Tranform_1_1";
	private const string MOVE_UP = "Move_Up";
	private const string MOVE_DOWN = "Move_Down";
	private const string MOVE_FORWARD = "Move_Forward";
	private const string MOVE_BACK = "Move_Back";
	private const string JUMP_UP = "Jump_Up_1_1";
	private const string JUMP_DOWN = "Jump_Down_1_1";
	private const string ATK_COMBO_0 = "Atk_Combo_0";
	private const string ATK_COMBO_1 = "Atk_Combo_7";
	private const string ATK_COMBO_2 = "Atk_Combo_2";
	private const string ATK_COMBO_3 = "Atk_Combo_3";
	private const string SUPER_ATK = "Atk_Strong_1";
	private const string SUPER_ATK_DASH = "Atk_Strong_Dash";
	private const string NORMAL_SKILL_0 = "Normal_Skill_0";
	private const string NORMAL_SKILL_1 = "Normal_Skill_1";
	private const string ULTIMATE_SKILL = "Skill_Ultimate_1";
	private const string HIT_NORMAL_0 = "Hit_Normal_0";
	private const string HIT_NORMAL_1 = "Hit_Normal_1";
	private const string HIT_HARD = "Hit_Normal_1";
	private const string DEAD = "Hit_die";
	private const string FALL = "Hit_die";
	private const string TELEPORT = "Teleport";
	private const string TELEPORT_ATK_UP = "Atk_Combo_1";
	private const string TELEPORT_ATK_DOWN = "Atk_Combo_4";
	private const string TELEPORT_ATK_FORWARD = "Atk_Combo_1";
	private const string TELEPORT_ATK_BACK = "Atk_Combo_5";

	/// <summary>
	/// Members take the default values 0, 1, 2 and so on, which serve as array positions; only the
	/// first 35, WIN through TELEPORT_ATK_BACK, have a name in sAnimationName.
	/// </summary>
	public enum eAnimationIndex
	{
		WIN,
		INTRO,
		IDLE,
		PREPARE,
		SHOW_UP,
		BLOCK,
		COUNTER,
		COUNTER_PREPARE,
		CHARGE,
		TRANSFORM,
		MOVE_UP,
		MOVE_DOWN,
		MOVE_FORWARD,
		MOVE_BACK,
		JUMP_UP,
		JUMP_DOWN,
		ATK_COMBO_0,
		ATK_COMBO_1,
		ATK_COMBO_2,
		ATK_COMBO_3,
		SUPER_ATK,
		SUPER_ATK_DASH,
		NORMAL_SKILL_0,
		NORMAL_SKILL_1,
		ULTIMATE_SKILL,
		HIT_NORMAL_0,
		HIT_NORMAL_1,
		HIT_HARD,
		DEAD,
		FALL,
		TELEPORT,
		TELEPORT_ATK_UP,
		TELEPORT_ATK_DOWN,
		TELEPORT_ATK_FORWARD,
		TELEPORT_ATK_BACK,
		BUFF_POWER_1,
		CSB_4_0,
		CSB_8_0,
		CURSED_ATTACK_DOWN,
		HIT_NORMAL_4,
		HIT_NORMAL_7,
		KI_SKILL_kame1,
		NORMAL_SKILL_6,
		PUSH,
		SKILL_2,
		SPECIAL_SKILL_0,
		ULTIMATE_MOVE_0,
		ULTIMATE_MOVE_2,
		ULTIMATE_SKILL_0
	}

	/// <summary>
	/// Listed in exactly the enum's order; inserting or reordering an entry here without doing the
	/// same in eAnimationIndex shifts every later lookup.
	/// </summary>
	public static string[] sAnimationName = new string[]
	{
		WIN,
		INTRO,
		IDLE,
		PREPARE,
		SHOW_UP,
		BLOCK,
		COUNTER,
		COUNTER_PREPARE,
		CHARGE,
		TRANSFORM,
		MOVE_UP,
		MOVE_DOWN,
		MOVE_FORWARD,
		MOVE_BACK,
		JUMP_UP,
		JUMP_DOWN,
		ATK_COMBO_0,
		ATK_COMBO_1,
		ATK_COMBO_2,
		ATK_COMBO_3,
		SUPER_ATK,
		SUPER_ATK_DASH,
		NORMAL_SKILL_0,
		NORMAL_SKILL_1,
		ULTIMATE_SKILL,
		HIT_NORMAL_0,
		HIT_NORMAL_1,
		HIT_HARD,
		DEAD,
		FALL,
		TELEPORT,
		TELEPORT_ATK_UP,
		TELEPORT_ATK_DOWN,
		TELEPORT_ATK_FORWARD,
		TELEPORT_ATK_BACK
	};

	/// <summary>
	/// Example: IDLE has value 2, so this returns sAnimationName[2], "idle_3_1". A value from
	/// BUFF_POWER_1 onward lies past the array's 35 entries and throws IndexOutOfRangeException.
	/// </summary>
	public static string FindAnimationName(AnimationIndex.eAnimationIndex index)
	{
		return sAnimationName[(int)index];
	}
}
