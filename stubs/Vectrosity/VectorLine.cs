// Stand-in for Vectrosity (VectorLine, LineType): a line that keeps its points, colours and widths; nothing is drawn.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete }

	public class VectorLine
	{
		public Vector3[] points3;
		public bool active = true;
		public bool smoothWidth;
		public bool smoothColor;

		private readonly LineType _lineType;
		private Color32[] _colors;
		private float[] _widths;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
		{
			points3 = points;
			_lineType = lineType;
			int segments = SegmentCount;
			_colors = new Color32[segments];
			_widths = new float[segments];
			SetColor(Color.white);
			SetWidth(width);
		}

		// Continuous lines join every point; discrete lines pair them up.
		private int SegmentCount
		{
			get { return (_lineType == LineType.Continuous) ? System.Math.Max(points3.Length - 1, 0) : points3.Length / 2; }
		}

		public void SetColor(Color32 color)
		{
			for (int i = 0; i < _colors.Length; ++i) _colors[i] = color;
		}

		public void SetColors(Color32[] colors)
		{
			System.Array.Copy(colors, _colors, System.Math.Min(colors.Length, _colors.Length));
		}

		public void SetWidth(float width)
		{
			for (int i = 0; i < _widths.Length; ++i) _widths[i] = width;
		}

		public void SetWidths(float[] widths)
		{
			System.Array.Copy(widths, _widths, System.Math.Min(widths.Length, _widths.Length));
		}

		public void Draw3D() { }

		/// <summary>
		/// This only nulls the reference. Vectrosity's Destroy also removes the line's drawn
		/// objects before nulling it.
		/// </summary>
		public static void Destroy(ref VectorLine line)
		{
			line = null;
		}
	}
}
