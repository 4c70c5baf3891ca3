/*
 * Base node of a 2D GUI tree. Each element keeps a parent, a world matrix and a child list, and
 * Draw, Update and Destroy recurse through the children. AddChild and RemoveChild keep parent
 * links in step and call UpdateMatrix so subclasses can recompute world transforms. A static
 * registry maps a class name to one element, and a static counter gives every new element a
 * distinct default name.
 */
using System.Collections.Generic;
using UnityEngine;
using EventSystem;

public class Element2D : EventDispatcher, IElement2D, ISerializableElement
{

	
	protected static Dictionary< string, IElement2D > _ElementSingletons = new Dictionary< string, IElement2D >();
	public static int ElementCount = 0;
	
	/// <summary>
	/// The first element registered under a class name wins; later calls with the same name are
	/// ignored.
	/// </summary>
	protected static void AddToSingleton(string className, IElement2D element)
	{
		if(_ElementSingletons.ContainsKey(className))
			return;
		_ElementSingletons[ className ] = element;
	}
	
	protected static void RemoveToSingleton(IElement2D element)
	{
		if(_ElementSingletons.ContainsValue(element))
		{
			_ElementSingletons.Remove(element.GetType().Name);
		}
	}
	
	public static IElement2D GetSingleton(string className)
	{
		if(!_ElementSingletons.ContainsKey(className))
			return null;
		return _ElementSingletons[className];
	}
	
	protected IElement2D _Parent;
	public IElement2D Parent
	{
		get
		{
			return _Parent;
		}
		set
		{
			_Parent = value;
		}
	}
	
	protected Matrix4x4 _WorldMatrix;
	public Matrix4x4 WorldMatrix
	{
		get
		{
			return _WorldMatrix;
		}
		set
		{
			_WorldMatrix = value;
		}
	}
	
	protected string ElementName = string.Empty;
	protected List< IElement2D > _Elements = new List< IElement2D >();	
	
	public Element2D()
	{
		// The shared counter yields "Element0", "Element1" and so on, one per constructed element
		// of any subclass.
		ElementName = "Element" + ElementCount;
		ElementCount++;
	}
	
	public virtual void Draw()
	{
		foreach( IElement2D iguanaElement in _Elements )
			iguanaElement.Draw();
	}
	
	public virtual void Update()
	{
		foreach( IElement2D iguanaElement in _Elements )
			iguanaElement.Update();
	}
	
	public virtual void UpdateMatrix()
	{
	}
	
	/// <summary>
	/// The child is appended before it is detached from its old parent, then re-parented and its
	/// matrix recomputed against this node.
	/// </summary>
	public void AddChild( IElement2D element)
	{
		_Elements.Add( element );
		
		if( element.Parent != null )
			element.Parent.RemoveChild( element );
		
		element.Parent = this;
		element.UpdateMatrix();
	}
	
	public void RemoveChild( IElement2D element )
	{
		_Elements.Remove( element );
		element.Parent = null;
		element.UpdateMatrix();
	}
	
	public virtual void Destroy()
	{
		Clear();
		
		if( Parent != null )
			Parent.RemoveChild( this );
		
		RemoveToSingleton( this );
	}
	
	public void Clear()
	{
		// Each child's Destroy calls back into RemoveChild on this node and shrinks _Elements, so
		// the loop walks a copy.
		IElement2D[] elementsCopy = _Elements.ToArray();
		foreach( IElement2D element in elementsCopy )
			element.Destroy();
	}
	
	public virtual string Serialize()
	{
		return ToString();
	}
	
	public virtual void UnSerialize( string str )
	{
		
	}
	
}
