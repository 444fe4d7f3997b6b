using UnityEngine;

/// <summary>
/// Marks a level object that scrolls with the view; the editor's copies keep it.
/// </summary>
[System.Serializable]
public class ParallaxMover : MonoBehaviour
{
}
