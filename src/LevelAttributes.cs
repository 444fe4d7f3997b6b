using UnityEngine;

/// <summary>
/// The level's limits: the world rectangle that the play camera stays in, given by the bounds of
/// the Boundary_Camera object's renderer.
/// </summary>
[System.Serializable]
public class LevelAttributes : MonoBehaviour
{
	private static LevelAttributes instance;

	public virtual void Awake()
	{
		instance = this;
	}

	public static LevelAttributes GetInstance()
	{
		if (!instance)
			instance = UnityEngine.Object.FindObjectOfType(typeof(LevelAttributes)) as LevelAttributes;
		return instance;
	}

	public virtual Rect GetCameraBounds()
	{
		GameObject boundary = GameObject.Find("Boundary_Camera");
		MeshRenderer renderer = boundary.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
		return new Rect(renderer.bounds.min.x, renderer.bounds.min.y, renderer.bounds.size.x, renderer.bounds.size.y);
	}
}
