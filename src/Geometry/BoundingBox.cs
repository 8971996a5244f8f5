/*
 * Holds an axis-aligned box whose Min is at most its Max on each axis, whatever order the two
 * corners arrive in, and tests two boxes for overlap.
 */
using System;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Geometry
{
	public class BoundingBox
	{
		private readonly double minX;
		private readonly double minY;
		private readonly double minZ;
		private readonly double maxX;
		private readonly double maxY;
		private readonly double maxZ;

		public BoundingBox(XYZ pt1, XYZ pt2)
		{
			if (pt1 == null) throw new ArgumentException("pt1 is null");
			if (pt2 == null) throw new ArgumentException("pt2 is null");

			// Example: corners (3,0,5) and (1,2,4) give Min (1,0,4) and Max (3,2,5).
			minX = Math.Min(pt1.X, pt2.X);
			minY = Math.Min(pt1.Y, pt2.Y);
			minZ = Math.Min(pt1.Z, pt2.Z);

			maxX = Math.Max(pt1.X, pt2.X);
			maxY = Math.Max(pt1.Y, pt2.Y);
			maxZ = Math.Max(pt1.Z, pt2.Z);
		}

		/// <summary>
		/// bbox must not be null; its Min and Max are re-sorted per axis like any two corners.
		/// </summary>
		public BoundingBox(BoundingBoxXYZ bbox) : this(bbox.Min, bbox.Max)
		{
		}

		public double MinX
		{
			get { return minX; }
		}

		public double MinY
		{
			get { return minY; }
		}

		public double MinZ
		{
			get { return minZ; }
		}

		public double MaxX
		{
			get { return maxX; }
		}

		public double MaxY
		{
			get { return maxY; }
		}

		public double MaxZ
		{
			get { return maxZ; }
		}


		/// <summary>
		/// Boxes overlap unless they are apart on some axis; touching faces, such as MaxX equal to
		/// other.MinX, count as intersecting.
		/// </summary>
		public bool Intersects(BoundingBox other)
		{
			if (MinX > other.MaxX) return false;
			if (MaxX < other.MinX) return false;

			if (MinY > other.MaxY) return false;
			if (MaxY < other.MinY) return false;

			if (MinZ > other.MaxZ) return false;
			if (MaxZ < other.MinZ) return false;

			return true;
		}
	}
}
