/*
 * Holds per-object editor settings as serialized fields: ground snapping with a Y offset,
 * per-world availability flags, a Z range, an allowed count, a scrollbar category, a collider
 * size, and start/end X and Y values with a duration and delays.
 */
using System;
using UnityEngine;



[Serializable]
public class InGameEditorObjectParams : MonoBehaviour
{
    public bool snapToGround;
    public float snapYOffset;

    public bool[] availableInWorld;

    public float minZ;
    public float maxZ = 100000f;

    public int numAllowed;

    public InGameEditorScrollbarModeEnum editorScrollbarMode = InGameEditorScrollbarModeEnum.Other;

    public Vector3 boxColliderSize = new Vector3(1.0f, 1.0f, 1.0f);


    public float movingStartX;
    public float movingEndX;
    public float movingStartY;
    public float movingEndY;
    public float movingDuration;
    public float movingStartDelay;
    public float movingCycleDelay;


    // Update is called once per frame
    public virtual void Update()
    {
    }
}


/// <summary>
/// A serializable pair of a GameObject and an integer Z value. It is not a component, so Unity
/// serializes it inside the fields of other objects.
/// </summary>
[System.Serializable]
public class StackableObject
{
    public GameObject _object;
    public int _zValue;
}
