/*
 * Holds the physic materials for level walls and floors; it has no behaviour.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelBoundaryAttributes : MonoBehaviour
{
	public PhysicMaterial wallPhysicMaterial;
	public PhysicMaterial floorPhysicMaterial;

	public virtual void Main()
	{
	}
}
