/*
 * Pressing M bends this object's mesh: each vertex rises along a circular arc of radius 1.5 times
 * the mesh width, centred at half the width, then drops 8.5.
 */
using UnityEngine;

public class MeshDeformerTallera : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.M))	{
			Deform();
		}
	}

	public void Deform()
	{	
		MeshFilter mf = GetComponent<MeshFilter>();
		// Reading mf.mesh gives this object its own mesh instance, so the shared asset stays
		// unchanged and repeated presses stack.
		Mesh mesh = mf.mesh;
		Vector3[] vertices = mesh.vertices;

		for (int i=0;i<vertices.Length;i++)
		{
			// For width 2, a vertex at x=1 gets y=3 and moves by -5.5.
			float y = Mathf.Sqrt(Mathf.Pow(mesh.bounds.size.x * 1.5f, 2f) - Mathf.Pow( vertices[i].x - (mesh.bounds.size.x / 2f), 2f));
			vertices[i] +=  new Vector3(0, y - 8.5f, 0);
		} 

		mesh.vertices = vertices;
		mesh.RecalculateBounds();

		mesh.RecalculateNormals();
	}
}
