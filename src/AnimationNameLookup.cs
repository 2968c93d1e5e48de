/*
 * Maps each AnimationIndex.eAnimationIndex value to an animation clip name. The enum's integer
 * value is used as an index into a fixed table that the static constructor builds once.
 * FindAnimationName checks neither bounds nor null, so a value past the table's end throws
 * IndexOutOfRangeException, and many slots give null. Some names, such as "Atk_Combo_8" and
 * "Hit_die", fill more than one slot.
 */
using UnityEngine;

public class AnimationNameLookup
{
	public static string[] sAnimationName;

	public static string FindAnimationName(AnimationIndex.eAnimationIndex index)
	{
		// The enum is cast to int and read from the table, e.g. value 5 gives "Block" and value 9
		// gives null.
		return sAnimationName[(int)index];
	}

	/// <summary>
	/// The static constructor runs before the class is first used, so the table is filled before
	/// FindAnimationName can read it.
	/// </summary>
	static AnimationNameLookup()
	{
		sAnimationName = new string[]
		{
			"Tranform_8_8",
			"Tranform_7_0",
			"idle_8_2",
			"Tranform_5_6",
			"Tranform_3_2",
			"Block",
			"Push",
			"Counter_prepare",
			"buff_power_3_5_0",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Atk_Combo_8",
			null,
			"Jump_Down_0_7",
			null,
			null,
			"Atk_Strong_0",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Atk_Combo_7",
			"Hit_die",
			null,
			null,
			null,
			null,
			null,
			"Jump_Up_1_1",
			null,
			null,
			null,
			"Atk_Combo_1",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Normal_Skill_1",
			null,
			null,
			"Hit_die",
			"Atk_Combo_0",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Atk_Combo_4",
			null,
			"Move_Down",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Move_Forward",
			null,
			"Hit_Normal_1",
			null,
			null,
			null,
			"Atk_Combo_8",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			"Hit_Normal_7",
			null,
			"Skill_Ultimate_5",
			null,
			null,
			"Teleport",
			null,
			"Normal_Skill_6",
			"Move_Back",
			null,
			null,
			"Atk_Combo_8",
			"Hit_Normal_4",
			null,
			null,
			null,
			null,
			null,
			"Atk_Combo_1"
		};
	}
}
