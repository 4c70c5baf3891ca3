/*
 * Frame hooks for subclasses: Start runs Initialize, and each Update runs UpdateInputs.
 */
using UnityEngine;


public class View_StickManager : BaseBehaviour
{
	public View_StickManager ()
	{
	}
	
	public void Start()
	{
		Initialize ();
	}
	
	protected virtual void Initialize(){}
	
	public void Update()
	{	
		UpdateInputs();
	}
	
	protected virtual void UpdateInputs(){}

}
