/*
 * Base game system with do-nothing virtual lifecycle and touch hooks that subclasses override
 * selectively.
 */
using UnityEngine;



public class GameSystem
{
	public virtual void	Start() {}
	public virtual void	Update() {}
	public virtual void	End(eState nextState) {}
	
	public virtual void TouchBegin(Touch touch) { }
	public virtual void TouchMoved(Touch touch) { }
	public virtual void TouchEnded(Touch touch) { }
}
