/*
 * Checks BoundingBox corner ordering and intersection, GeometryUtils cylinder and outline
 * building, and scaling a screen rectangle by DPI. Lengths passed to GeometryUtils come back
 * divided by 304.8, i.e. millimetres in and feet out: a radius of 304.8 gives a box 2 wide. Points
 * are compared per coordinate within 1e-9.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Welvidor.RevitAPI.Geometry;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class GeometryTests
    {
        private static readonly XYZ Origin = new XYZ(0, 0, 0);

        private static void AssertPoint(double x, double y, double z, XYZ point)
        {
            Assert.Equal(new[] { x, y, z }, new[] { point.X, point.Y, point.Z }, new Tolerance());
        }

        private static BoundingBox Box(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            return new BoundingBox(new XYZ(minX, minY, minZ), new XYZ(maxX, maxY, maxZ));
        }

        [Fact]
        public void BoundingBoxTakesItsCornersInAnyOrder()
        {
            BoundingBox box = Box(2, 0, 5, 0, 3, 1);

            // Corners (2,0,5) and (0,3,1) become min (0,0,1) and max (2,3,5), each axis sorted on
            // its own.
            Assert.Equal(new[] { 0.0, 0, 1, 2, 3, 5 }, new[] { box.MinX, box.MinY, box.MinZ, box.MaxX, box.MaxY, box.MaxZ });
            Assert.Throws<ArgumentException>(() => new BoundingBox(null, Origin));
        }

        [Fact]
        public void BoundingBoxesIntersectWhenTheyTouchOrOverlap()
        {
            BoundingBox box = Box(0, 0, 0, 1, 1, 1);

            // Boxes sharing only the corner (1,1,1) still intersect.
            Assert.True(box.Intersects(Box(1, 1, 1, 2, 2, 2)));
            Assert.True(box.Intersects(Box(0.5, -1, 0.5, 0.6, 2, 0.6)));
            // Each of these is apart on one axis alone: X, then Y, then Z.
            Assert.False(box.Intersects(Box(-2, 0, 0, -1, 1, 1)));
            Assert.False(box.Intersects(Box(0, 1.5, 0, 1, 2, 1)));
            Assert.False(box.Intersects(Box(0, 0, 1.5, 1, 1, 2)));
        }

        [Fact]
        public void CreateCylinderExtrudesACircleFromThePoint()
        {
            Solid solid = GeometryUtils.CreateCylinder(new XYZ(1, 2, 3), 304.8, new XYZ(0, 0, 1), 609.6);

            // Centre (1,2,3) with radius 304.8 mm (1 ft) gives X 0 to 2 and Y 1 to 3; height 609.6
            // mm (2 ft) up Z gives Z 3 to 5.
            AssertPoint(0, 1, 3, solid.GetBoundingBox().Min);
            AssertPoint(2, 3, 5, solid.GetBoundingBox().Max);
            // 0.2 mm is about 0.00066 ft, and this radius is expected to throw.
            Assert.Throws<ArgumentException>(() => GeometryUtils.CreateCylinder(Origin, 0.2, new XYZ(0, 0, 1), 10));
            Assert.Throws<ArgumentNullException>(() => GeometryUtils.CreateCylinder(Origin, 10, null, 10));
        }

        [Fact]
        public void CreateOutlineOrdersTheCornersPerAxis()
        {
            Outline up = GeometryUtils.CreateOutline(Origin, new XYZ(0, 0, 1), 304.8);
            Outline down = GeometryUtils.CreateOutline(Origin, new XYZ(0, 0, -1), 304.8);

            AssertPoint(0, 0, 0, up.MinimumPoint);
            AssertPoint(0, 0, 1, up.MaximumPoint);
            AssertPoint(0, 0, -1, down.MinimumPoint);
            AssertPoint(0, 0, 0, down.MaximumPoint);
            // Direction (1,-1,0) with 1 ft gives the far corner (1,-1,0), so the direction is
            // scaled as given, not normalized first; sorting per axis then yields min (0,-1,0) and
            // max (1,0,0).
            Outline mixed = GeometryUtils.CreateOutline(Origin, new XYZ(1, -1, 0), 304.8);
            AssertPoint(0, -1, 0, mixed.MinimumPoint);
            AssertPoint(1, 0, 0, mixed.MaximumPoint);
        }

        [Fact]
        public void GetScaledRectangleDividesByTheScreenScale()
        {
            // Under Xvfb, System.Drawing reads the screen's DPI from the X resources.
            string resources = Path.GetTempFileName();
            // 144 DPI is 1.5 times 96, so 300,150,600,450 becomes 200,100,400,300.
            File.WriteAllText(resources, "Xft.dpi: 144\n");
            Environment.SetEnvironmentVariable("XENVIRONMENT", resources);

            Rectangle scaled = new Rectangle(300, 150, 600, 450).GetScaledRectangle();
            File.Delete(resources);

            Assert.Equal(new[] { 200, 100, 400, 300 }, new[] { scaled.Left, scaled.Top, scaled.Right, scaled.Bottom });
            Assert.Throws<ArgumentNullException>(() => ((Rectangle)null).GetScaledRectangle());
        }

        /// <summary>
        /// GetHashCode returns 0 so values within the tolerance never hash apart; Assert.Equal only
        /// compares pairs.
        /// </summary>
        private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b)
            {
                return Math.Abs(a - b) < 1e-9;
            }

            public int GetHashCode(double value)
            {
                return 0;
            }
        }
    }
}
