using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Geometry
{
	/// <summary>
	/// Utilitary methods for creating some geometry
	/// </summary>
	public static class GeometryUtils
	{
		/// <summary>
		/// Create cylinder
		/// </summary>
		/// <param name="point">center</param>
		/// <param name="radius_mm">radius in mm</param>
		/// <param name="direction">normal direction</param>
		/// <param name="length_mm">length in mm</param>
		/// <returns>solid</returns>
		public static Solid CreateCylinder(XYZ point, double radius_mm, XYZ direction, double length_mm)
		{
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}

			if (direction == null)
			{
				throw new ArgumentNullException("direction");
			}

			// Only the radius is bounded; length is passed on unchecked.
			if (radius_mm < 0.3)
			{
				throw new ArgumentException("Too small radius. Radius should be at least 0.3mm");
			}

			var radius = UnitUtils.ConvertToInternalUnits(radius_mm, DisplayUnitType.DUT_MILLIMETERS);
			var length = UnitUtils.ConvertToInternalUnits(length_mm, DisplayUnitType.DUT_MILLIMETERS);

			// Both half arcs lie in the plane through point normal to direction, and together they
			// close the circle profile.
			var plane = Plane.CreateByNormalAndOrigin(direction, point);
			Arc arc1, arc2;
			try
			{
				arc1 = Arc.Create(plane, radius, 0, Math.PI);
				arc2 = Arc.Create(plane, radius, Math.PI, 2 * Math.PI);
			}
			catch (ArgumentException)
			{
				// Null, not an exception, when the arcs cannot be built; callers must check for
				// null.
				return null;
			}

			var curveLoop = new CurveLoop();
			curveLoop.Append(arc1);
			curveLoop.Append(arc2);

			var profile = new List<CurveLoop>();
			profile.Add(curveLoop);

			Solid solid = null;
			try
			{
				// Extruded along direction by the converted length, starting at the profile plane,
				// so point is the centre of one end face, not the middle of the cylinder.
				solid = GeometryCreationUtilities.CreateExtrusionGeometry(profile, direction, length);
			}
			catch (ArgumentException)
			{
				return null;
			}

			return solid;
		}

		/// <summary>
		/// Create outline
		/// </summary>
		/// <param name="point">min point</param>
		/// <param name="direction">outline direction</param>
		/// <param name="length_mm">length in mm</param>
		/// <returns>outline, or null if it is empty</returns>
		public static Outline CreateOutline(XYZ point, XYZ direction, double length_mm)
		{
			var length = UnitUtils.ConvertToInternalUnits(length_mm, DisplayUnitType.DUT_MILLIMETERS);
			// Math.Abs keeps the far corner on the direction side even for a negative length.
			var maxPoint = point.Add(direction.Multiply(Math.Abs(length)));
			var outline = new Outline(point, maxPoint);
			if (outline == null || outline.IsEmpty)
			{
				// Per-axis minimum and maximum for directions with negative components, where point is
				// not the minimum corner.
				var box = new BoundingBox(point, maxPoint);
				outline = new Outline(new XYZ(box.MinX, box.MinY, box.MinZ), new XYZ(box.MaxX, box.MaxY, box.MaxZ));
			}

			if (outline == null || outline.IsEmpty)
			{
				// Still empty, for example at zero length or zero direction, gives null.
				return null;
			}

			return outline;
		}
	}
}
