using UnityEngine;

public static class PrimitiveHelpers
{
	/// <summary>
	/// A new object with a unit quad in the XY plane, shifted by offset, drawn with the material.
	/// </summary>
	public static GameObject CreateQuad(Material material, Vector3 offset)
	{
		GameObject quad = new GameObject("Quad");
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] {
			new Vector3(-0.5f, -0.5f, 0) + offset,
			new Vector3(0.5f, -0.5f, 0) + offset,
			new Vector3(0.5f, 0.5f, 0) + offset,
			new Vector3(-0.5f, 0.5f, 0) + offset };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		(quad.AddComponent(typeof(MeshFilter)) as MeshFilter).mesh = mesh;
		(quad.AddComponent(typeof(MeshRenderer)) as MeshRenderer).material = material;
		return quad;
	}
}
