/*
 * Contract for a serializable 2D node with update, draw, child handling, destruction and a world
 * matrix.
 */
using UnityEngine;

public interface IElement2D : ISerializableElement{
	void Update();
	void Draw();
	
	void AddChild(IElement2D element);
	void RemoveChild(IElement2D element);
	
	void Destroy();
	
	void UpdateMatrix();
	IElement2D Parent {get; set;}
	Matrix4x4 WorldMatrix {get; set;}
}
