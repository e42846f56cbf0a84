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

	private Vector3[] mBaseVercs;
	private MeshFilter mMeshFilter;
	private Mesh mMesh;
			
	private void Start()
	{
		
		mMeshFilter = this.GetComponent<MeshFilter>();
		mMesh = mMeshFilter.mesh;
		mBaseVercs = mMesh.vertices;
	}
	
	private void Update()
	{
		Vector3 V;
		float timeSc = Time.time * speed + 0.1365143f;
		float timeSc2 = Time.time * speed + 1.21688f;
		
		int i, c, l = mBaseVercs.Length;
		for (i = 0; i < l; i++)
		{
			V = mBaseVercs[i];
			// Example: with border.x 10, i 23 gives row 2 and column 3, an inner vertex.
			c = (int)(i / border.x);
			
			int _z = i - (int)(c * border.x);
			
			if (c == 0 || c == border.y - 1)
			{
				continue;
			}
			if (_z == 0 || _z == border.x - 1)
			{
				continue;
			}
			// The height lies in 0..scale, since PerlinNoise returns roughly 0..1.
			V.y = (Mathf.PerlinNoise(timeSc + V.x * wawesScale.x, timeSc2 + V.z * wawesScale.y)) * scale;
			
			mBaseVercs[i] = V;
		}
		
		mMesh.vertices = mBaseVercs;
		
		mMesh.RecalculateNormals();
		mMesh.RecalculateBounds ();
	}
	


}
