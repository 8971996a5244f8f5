// Stand-in for the Revit API, not the Revit host: points, boxes, outlines, curves and solids.
// A solid is known only by its axis-aligned bounding box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        internal double this[int axis]
        {
            get { return axis == 0 ? X : axis == 1 ? Y : Z; }
        }

        public XYZ Add(XYZ source)
        {
            return new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        }

        public XYZ Multiply(double value)
        {
            return new XYZ(X * value, Y * value, Z * value);
        }

        internal XYZ CrossProduct(XYZ source)
        {
            return new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        }

        internal XYZ Normalize()
        {
            return Multiply(1 / Math.Sqrt(X * X + Y * Y + Z * Z));
        }
    }

    public class UV
    {
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }

        public XYZ Max { get; set; }

        internal static BoundingBoxXYZ Around(IEnumerable<XYZ> points)
        {
            List<XYZ> all = points.ToList();
            return new BoundingBoxXYZ
            {
                Min = new XYZ(all.Min(p => p.X), all.Min(p => p.Y), all.Min(p => p.Z)),
                Max = new XYZ(all.Max(p => p.X), all.Max(p => p.Y), all.Max(p => p.Z))
            };
        }

        /// <summary>
        /// True when the box meets the space from min to max, bounds included; a null box meets
        /// nothing.
        /// </summary>
        internal static bool Meet(BoundingBoxXYZ box, XYZ min, XYZ max)
        {
            if (box == null)
            {
                return false;
            }

            for (int axis = 0; axis < 3; axis++)
            {
                if (box.Min[axis] > max[axis] || box.Max[axis] < min[axis])
                {
                    return false;
                }
            }

            return true;
        }
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = minimumPoint;
            MaximumPoint = maximumPoint;
        }

        public XYZ MinimumPoint { get; }

        public XYZ MaximumPoint { get; }

        public bool IsEmpty
        {
            get { return MinimumPoint.X > MaximumPoint.X || MinimumPoint.Y > MaximumPoint.Y || MinimumPoint.Z > MaximumPoint.Z; }
        }
    }

    public abstract class Curve
    {
        /// <summary>
        /// Points whose bounding box holds the whole curve.
        /// </summary>
        internal abstract IEnumerable<XYZ> Extent();
    }

    public class Line : Curve
    {
        private XYZ start;
        private XYZ end;

        /// <summary>
        /// No length check is made, unlike Revit, which rejects end points that lie too close
        /// together.
        /// </summary>
        public static Line CreateBound(XYZ start, XYZ end)
        {
            return new Line { start = start, end = end };
        }

        internal override IEnumerable<XYZ> Extent()
        {
            return new[] { start, end };
        }
    }

    public class Arc : Curve
    {
        private XYZ xAxis;
        private XYZ yAxis;

        public XYZ Center { get; private set; }

        public double Radius { get; private set; }

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            return Create(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);
        }

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            // Start and end angles are ignored, so every arc stands for its whole circle, unlike
            // Revit, which builds only the part between the two angles.
            return new Arc { Center = center, Radius = radius, xAxis = xAxis, yAxis = yAxis };
        }

        /// <summary>
        /// The box of the whole circle, which holds any arc of it.
        /// </summary>
        internal override IEnumerable<XYZ> Extent()
        {
            XYZ half = new XYZ(HalfWidth(xAxis.X, yAxis.X), HalfWidth(xAxis.Y, yAxis.Y), HalfWidth(xAxis.Z, yAxis.Z));
            return new[] { Center.Add(half), Center.Add(half.Multiply(-1)) };
        }

        private double HalfWidth(double x, double y)
        {
            return Radius * Math.Sqrt(x * x + y * y);
        }
    }

    public class Plane
    {
        internal XYZ Origin { get; private set; }

        internal XYZ XVec { get; private set; }

        internal XYZ YVec { get; private set; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            XYZ helper = Math.Abs(n.Z) > 0.9 ? new XYZ(1, 0, 0) : new XYZ(0, 0, 1);
            XYZ xVec = helper.CrossProduct(n).Normalize();
            return new Plane { Origin = origin, XVec = xVec, YVec = n.CrossProduct(xVec) };
        }
    }

    public class CurveLoop
    {
        internal readonly List<Curve> Curves = new List<Curve>();

        public void Append(Curve curve)
        {
            Curves.Add(curve);
        }
    }

    public class Solid
    {
        private readonly BoundingBoxXYZ box;

        internal Solid(BoundingBoxXYZ box)
        {
            this.box = box;
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            return new BoundingBoxXYZ { Min = box.Min, Max = box.Max };
        }
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            XYZ shift = extrusionDir.Multiply(extrusionDist);
            List<XYZ> profile = profileLoops.SelectMany(loop => loop.Curves).SelectMany(curve => curve.Extent()).ToList();
            // The solid is just the box around the profile's curve extents and their shifted
            // copies. There is no check that the loops are closed, unlike Revit, which throws for
            // an open profile.
            return new Solid(BoundingBoxXYZ.Around(profile.Concat(profile.Select(p => p.Add(shift)))));
        }
    }

    public class Face
    {
    }

    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
        }

        public ElementId ElementId { get; }
    }
}
