/*
 * Base component holding the ship view; its Unity hooks are overridable no-ops, and disabling it
 * calls the virtual Destroy.
 */
using UnityEngine;

using JaltatoRetro;
using telvaTro.Accessibiliy;

public class ShipScript : MonoBehaviour {	
	
	protected GenericViewShip _shipView;
	public GenericViewShip shipView{
		get{ return _shipView; }
		set{ _shipView = value; }}
	
	
	public virtual void Start(){}
	
	public virtual void Update(){}
	
	public virtual void FixedUpdate(){}
	
	public virtual void OnDisable() { Destroy (); }
	
	
	public virtual void Destroy(){}
}
