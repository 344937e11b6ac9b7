/*
 * Builds a subdivided ProBuilder plane at startup. Each frame, it moves this object along a
 * Perlin-noise path above the plane and colors the face nearest to it blue. Update resets the
 * previous face to white, measures every face by the average of its vertices and pushes the colors
 * to the mesh.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
	private pb_Object target;	
	private pb_Face nearest;
	public float travel = 50f;
	public float speed = 0.2f;
	
	void Start() {
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);
		target.ToMesh();
		target.Refresh();
		
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler( new Vector3(65f, 0f, 0f) );
	}
	
	void Update() {
		float s = Time.time * speed;
		// PerlinNoise returns roughly 0 to 1, so x and z stay within about travel; at speed 0.2
		// and 10 seconds, s is 2, sampling (2,2) and (3,3).
		Vector3 p = new Vector3(Mathf.PerlinNoise(s, s) * travel, 2f, Mathf.PerlinNoise(s+1f, s+1f) * travel);
		transform.position = p;
		
		if(target == null) {
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}
		
		// Vertex positions are local to the plane, so the probe is converted into that space
		// before distances are compared.
		Vector3 p2 = target.transform.InverseTransformPoint(transform.position);
		
		if( nearest != null )
			target.SetFaceColor(nearest, Color.white);
		
		int l = target.faces.Length;
		float shortest = float.PositiveInfinity;
		nearest = target.faces[0];
		for(int i = 0; i < l; i++) {
			float t_dist = Vector3.Distance(p2, FaceCenter(target, target.faces[i]));
			
			if(t_dist < shortest) {
				shortest = t_dist;
				nearest = target.faces[i];
			}
		}
				
		target.SetFaceColor(nearest, Color.blue);
		target.RefreshColors();
	}

	Vector3 FaceCenter(pb_Object pb, pb_Face face) {
		Vector3[] v = pb.vertices;

		Vector3 center = Vector3.zero;
		foreach(int i in face.distinctIndices)
		{
			center.x += v[i].x;
			center.y += v[i].y;
			center.z += v[i].z;
		}

		float div = face.distinctIndices.Length;
		center.x /= div;
		center.y /= div;
		center.z /= div;


		return center;
	}
}
