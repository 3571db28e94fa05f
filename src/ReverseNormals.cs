/*
 * At start, turns this object's mesh inside out. Every normal is negated and the first two indices
 * of each triangle are swapped, which reverses the winding so faces render toward the inside.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class ReverseNormals : MonoBehaviour 
{

	void Start () 
	{

		MeshFilter filter = GetComponent (typeof(MeshFilter)) as MeshFilter;
        
		if (filter != null) 
		{
            
			// filter.mesh gives back this renderer's own mesh instance, so the shared mesh asset
			// is not altered.
			Mesh mesh = filter.mesh;
            
			Vector3[] normals = mesh.normals;
			
			for (int i=0;i<normals.Length;i++)
				
				normals[i] = -normals[i];
			
			mesh.normals = normals;


			for (int m=0;m<mesh.subMeshCount;m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				
				for (int i=0;i<triangles.Length;i+=3)
				{
					int temp = triangles[i + 0];
					
					triangles[i + 0] = triangles[i + 1];
					
					triangles[i + 1] = temp;
				}
				
				mesh.SetTriangles(triangles, m);
			}

        }

        // A collider, where there is one, gets the flipped mesh so it matches what is drawn.
        MeshCollider meshCollider = GetComponent<MeshCollider>();
        if (meshCollider != null) meshCollider.sharedMesh = filter.mesh;

    }

}
