/*
 * Button base that holds a reference to another droppable script; DropDo does nothing until
 * overridden.
 */
using UnityEngine;


public class DroppableButtonScript : StandardButtonScript {
	
	public DroppableButtonScript OtherDroppedScript = null;
	
	public DroppableButtonScript(){}
	
	//solo overridde
	public virtual void DropDo(DroppableButtonScript otherDragScript){}
	
}
