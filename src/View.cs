/*
 * Base component for screens. Each hook is virtual with an empty body or a default result: zero
 * for WalkIn and WalkOut, true for PreWalkIn and PreWalkOut. Subclasses override only the hooks
 * they need.
 */
using UnityEngine;

public class View : MonoBehaviour
{
    public ViewIndex viewID;
    
    public Texture2D[] texturesUnloadWhenDestroy;
    
    //进场动画
    public virtual float WalkIn()
	{
		return 0;
	}

    public virtual bool PreWalkIn()
    {
        return true;
    }

    public virtual bool PreWalkOut()
    {
        return true;
    }
    
	public virtual void WalkedIn()
	{
    }
    
    public virtual void Refresh() { }
    
	//出场动画
	public virtual float WalkOut()
	{
		return 0;
	}

    public virtual void WalkedOut()
    {
    }
    
    public virtual void Setup(ViewParams viewParams)
    {

    }
	
	public void SwitchingView()
	{

	}
}
