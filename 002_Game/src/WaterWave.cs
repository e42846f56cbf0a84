/*
 * Animates a water mesh each frame by setting each inner vertex's height from Perlin noise of time
 * and its x and z, then recalculating normals and bounds. border gives the grid's vertex columns
 * (x) and rows (y); vertices on the outer ring keep their height.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Wawe/Wave Water")]
[RequireComponent(typeof(Plane))]
public class WaterWave : MonoBehaviour
{
	public float scale = 2f;
	public float speed = 0.7f;
	public Vector2 wawesScale = new Vector2(0.25f, 1.5f);
	public Vector2 border = Vector2.zero;	

	private Vector3[] mVertices;
	private MeshFilter mMeshFilter;
	private Mesh mMesh;
			
	private void Start()
	{
		
		mMeshFilter = this.GetComponent<MeshFilter>();
		mMesh = mMeshFilter.mesh;
		mVertices = mMesh.vertices;
	}
	
	private void Update()
	{
		Vector3 vertex;
		float timeSc = Time.time * speed + 0.1365143f;
		float timeSc2 = Time.time * speed + 1.21688f;
		
		int i, row, length = mVertices.Length;
		for (i = 0; i < length; i++)
		{
			vertex = mVertices[i];
			// Example: with border.x 10, i 23 gives row 2 and column 3, an inner vertex.
			row = (int)(i / border.x);
			
			int column = i - (int)(row * border.x);
			
			if (row == 0 || row == border.y - 1)
			{
				continue;
			}
			if (column == 0 || column == border.x - 1)
			{
				continue;
			}
			// The height lies in 0..scale, since PerlinNoise returns roughly 0..1.
			vertex.y = (Mathf.PerlinNoise(timeSc + vertex.x * wawesScale.x, timeSc2 + vertex.z * wawesScale.y)) * scale;
			
			mVertices[i] = vertex;
		}
		
		mMesh.vertices = mVertices;
		
		mMesh.RecalculateNormals();
		mMesh.RecalculateBounds ();
	}
	


}
