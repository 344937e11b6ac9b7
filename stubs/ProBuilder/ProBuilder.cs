// Small working replacement for the ProBuilder2.Common members HighlightNearestFace calls: it really
// builds a plane of quads (four vertices a face) and keeps a colour a vertex and a material a face.
using UnityEngine;

namespace ProBuilder2.Common
{
	public enum Axis { Right, Left, Up, Down, Forward, Backward }

	public class pb_Face
	{
		public int[] distinctIndices;
		public Material material;
	}

	public static class pb_Constant
	{
		public static readonly Material DefaultMaterial = new Material();
	}

	public class pb_Object : MonoBehaviour
	{
		public Vector3[] vertices;
		public pb_Face[] faces;
		public Color[] colors;
		public void SetFaceMaterial(pb_Face[] _faces, Material _material) { foreach (pb_Face f in _faces) f.material = _material; }
		public void SetFaceColor(pb_Face _face, Color _color) { foreach (int i in _face.distinctIndices) colors[i] = _color; }
		public void ToMesh() { }
		public void Refresh() { }
		public void RefreshColors() { }
	}

	public static class pb_ShapeGenerator
	{
		/// <summary>A plane centred on its origin, split into (widthCuts + 1) by (heightCuts + 1) quads,
		/// facing the given axis (Up: lying in X and Z).</summary>
		public static pb_Object PlaneGenerator(float _width, float _height, int _widthCuts, int _heightCuts, Axis _axis, bool _smooth)
		{
			int cols = _widthCuts + 1, rows = _heightCuts + 1;
			pb_Object pb = new GameObject("Plane").AddComponent<pb_Object>();
			pb.vertices = new Vector3[cols * rows * 4];
			pb.colors = new Color[pb.vertices.Length];
			pb.faces = new pb_Face[cols * rows];
			float cw = _width / cols, ch = _height / rows;
			for (int r = 0, n = 0; r < rows; r++)
				for (int c = 0; c < cols; c++, n++)
				{
					float x0 = -_width / 2 + c * cw, z0 = -_height / 2 + r * ch;
					Vector2[] corners = { new Vector2(x0, z0), new Vector2(x0 + cw, z0), new Vector2(x0, z0 + ch), new Vector2(x0 + cw, z0 + ch) };
					int[] idx = new int[4];
					for (int k = 0; k < 4; k++)
					{
						idx[k] = n * 4 + k;
						pb.vertices[idx[k]] = Orient(corners[k], _axis);
						pb.colors[idx[k]] = Color.white;
					}
					pb.faces[n] = new pb_Face { distinctIndices = idx };
				}
			return pb;
		}
		static Vector3 Orient(Vector2 _p, Axis _axis)
		{
			switch (_axis)
			{
				case Axis.Up: case Axis.Down: return new Vector3(_p.x, 0, _p.y);
				case Axis.Right: case Axis.Left: return new Vector3(0, _p.y, _p.x);
				default: return new Vector3(_p.x, _p.y, 0);
			}
		}
	}
}
