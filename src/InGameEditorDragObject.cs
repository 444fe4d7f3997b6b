/*
 * Lets a placed editor object select its host object in the in-game editor UI when it is clicked;
 * the host defaults to the object carrying this component.
 */
using System;
using UnityEngine;


[Serializable]
public class InGameEditorDragObject : MonoBehaviour
{
    public static GameObject draggedObject;
    public static bool skipUndo;
    public static bool noClone;

    public GameObject hostObject;
    public Camera cam;

    private bool canMove;
    private Vector3 offset;
    private float screenXOffset;
    private Vector3 _prevPosition;
    private Quaternion _prevRotation;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        if (!hostObject)
            hostObject = this.gameObject;
    }

    /// <summary>
    /// OnClickDown is not a Unity message, so this runs only when other code sends it.
    /// </summary>
    public virtual void OnClickDown()
    {
        DPGame.gInGameEditorUI.SetSelectedObject(hostObject);
    }

    public virtual void Update()
    {
    }
}
