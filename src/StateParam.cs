/*
 * Parameter objects passed to BasicState.ReloadState: the empty base type and subclasses that
 * carry flags for attacks (hit and blocked), super skills (ended, hit, lost) and grabs. The grab
 * flags are not set by its constructor, so they start false until assigned.
 */
using UnityEngine;

public class ReloadStateParam {
	public ReloadStateParam(){
		
	}
}

public class AtkReloadParam : ReloadStateParam
{
	public bool isHitOP;
	public bool isHitBlock;

	public AtkReloadParam (bool isHitOP_, bool isHitBlock_)
	{
		isHitOP = isHitOP_;
		isHitBlock = isHitBlock_;
	}
}

public class SuperSkillReloadParam : ReloadStateParam
{
	public bool isEndSkill;
	public bool isHitSuperSkill;
	public bool isLosehitFight;

	public SuperSkillReloadParam (bool isEndSkill_ = false, bool isHitSuperSkill_ = false, bool isLosehitFight_ = false)
	{
		isEndSkill = isEndSkill_;
		isHitSuperSkill = isHitSuperSkill_;
		isLosehitFight = isLosehitFight_;
	}
}

public class GrabReloadParam : ReloadStateParam
{
	public bool isGrab;
	public bool isGrabAtk;

	public GrabReloadParam ()
	{
		
	}
}
