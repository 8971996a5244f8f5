using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Welvidor.RevitAPI.Common;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class CommonTests
    {
        [Fact]
        public void DimensionDataAreaAndOrdering()
        {
            // One value makes a round size and two make a rectangle; the expected area π·0.0625 is
            // π·0.25², so the single value acts as a diameter.
            DimensionData round = new DimensionData(0.5);
            DimensionData rectangular = new DimensionData(0.5, 0.25);

            Assert.Equal(Math.PI * 0.0625, round.Area(), 10);
            Assert.Equal(0.125, rectangular.Area(), 10);
            // Ordering goes by area: the round 0.196 beats the rectangle's 0.125, a rotated
            // rectangle of equal area compares as 0, and a size compares as less than null.
            Assert.Equal(1, round.CompareTo(rectangular));
            Assert.Equal(-1, rectangular.CompareTo(round));
            Assert.Equal(0, new DimensionData(0.25, 0.5).CompareTo(rectangular));
            Assert.Equal(-1, round.CompareTo(null));
        }

        [Fact]
        public void DimensionDataEqualityGoesByRoundedText()
        {
            DimensionData rectangular = new DimensionData(0.5, 0.25);

            // Values that differ only beyond the rounding used for the text are equal and share a
            // hash code, while a swapped rectangle, a rectangle with zero height and a plain
            // string are not equal.
            Assert.True(new DimensionData(0.5).Equals(new DimensionData(0.500001)));
            Assert.Equal(new DimensionData(0.5).GetHashCode(), new DimensionData(0.500001).GetHashCode());
            Assert.False(new DimensionData(0.25, 0.5).Equals(rectangular));
            Assert.False(new DimensionData(0.5).Equals(new DimensionData(0.5, 0)));
            Assert.False(rectangular.Equals("0.5x0.25"));
        }

        [Fact]
        public void DimensionDataSwapAndZero()
        {
            DimensionData rectangular = new DimensionData(0.5, 0.25);
            // Swap exchanges width and height in place, so 0.5 by 0.25 becomes 0.25 by 0.5 and is
            // still not round.
            rectangular.Swap();

            Assert.Equal(0.25, rectangular.Width);
            Assert.Equal(0.5, rectangular.Height);
            Assert.False(rectangular.IsRound());
            Assert.False(rectangular.IsZero);
            Assert.True(DimensionData.ZeroDimension.IsZero);
            Assert.Equal(0, DimensionData.ZeroDimension.Area());
            Assert.Equal("0x0", DimensionData.ZeroDimension.ToString());
            // A negative diameter counts as zero, as ZeroDimension does, whose text is 0x0 and
            // whose area is 0.
            Assert.True(new DimensionData(-1).IsZero);
        }

        [Fact]
        public void DrawCircleDrawsInTheMarkersView()
        {
            Document doc = new Document();
            View plan = new View(doc, ViewType.FloorPlan);
            View section = new View(doc, ViewType.Section);
            // The active view is a plan but the marker is given the section, to show that the
            // circle goes to the marker's view and not the document's.
            doc.ActiveView = plan;

            // A size of 304.8 yields a radius of 1, so the value is divided by 304.8 before
            // drawing; passing true lets the call run its own transaction.
            DetailCurve circle = new PointMarker(section).DrawCirle(new XYZ(1, 2, 0), 304.8, true);

            Arc arc = Assert.IsType<Arc>(circle.GeometryCurve);
            Assert.Equal(1, arc.Radius, 10);
            Assert.Equal(1, arc.Center.X);
            Assert.Equal(2, arc.Center.Y);
            Assert.Equal(section.Id, circle.OwnerViewId);
            Assert.Same(circle, doc.GetElement(circle.Id));
            // A three-dimensional view gives null instead of a circle.
            Assert.Null(new PointMarker(new View(doc, ViewType.ThreeD)).DrawCirle(new XYZ(1, 2, 0), 304.8, true));
        }

        [Fact]
        public void DrawCircleWithoutItsOwnTransactionNeedsTheCallers()
        {
            Document doc = new Document();
            doc.ActiveView = new View(doc, ViewType.FloorPlan);
            PointMarker marker = new PointMarker(doc.ActiveView);
            XYZ point = new XYZ(0, 0, 0);

            // With false and no open transaction the call throws; inside the caller's started
            // transaction it draws, and more than one circle can be drawn before the single
            // commit.
            Assert.Throws<InvalidOperationException>(() => marker.DrawCirle(point, 10, false));
            using (Transaction t = new Transaction(doc, "caller"))
            {
                t.Start();
                Assert.NotNull(marker.DrawCirle(point, 10, false));
                Assert.NotNull(marker.DrawCirle(point, 20, false));
                t.Commit();
            }
        }

        [Fact]
        public void AddToSelectionAddsEachFormButSkipsInvalidIds()
        {
            Document doc = new Document();
            // Five levels, one for each form the selection accepts: an element, an id, a list of
            // elements, a list of ids and an element set.
            Level a = new Level(doc), b = new Level(doc), c = new Level(doc), d = new Level(doc), e = new Level(doc);
            Selection selection = new UIDocument(doc).Selection;
            ElementSet set = new ElementSet();
            set.Insert(e);

            selection.AddToSelection(a);
            selection.AddToSelection(b.Id);
            // The invalid id and a null id are both skipped without error, unlike a null Element,
            // which throws, so the count stays at five.
            selection.AddToSelection(ElementId.InvalidElementId);
            selection.AddToSelection((ElementId)null);
            selection.AddToSelection(new List<Element> { c });
            selection.AddToSelection(new List<ElementId> { d.Id });
            selection.AddToSelection(set);

            Assert.Equal(5, selection.Count());
            // Both readers give the elements back in the order they were added.
            Assert.Equal(new Element[] { a, b, c, d, e }, selection.SelectionElements(doc));
            Assert.Equal(new Element[] { a, b, c, d, e }, selection.SelectionElementSet(doc).Cast<Element>());
        }

        [Fact]
        public void SetSelectionReplacesTheSelection()
        {
            Document doc = new Document();
            Level a = new Level(doc), b = new Level(doc), c = new Level(doc);
            Selection selection = new UIDocument(doc).Selection;
            ElementSet set = new ElementSet();
            set.Insert(c);

            // Each call replaces the whole selection, so a is gone as soon as b's id is set.
            selection.SetSelection(a);
            Assert.True(selection.SelectionContains(a));
            selection.SetSelection(b.Id);
            Assert.False(selection.SelectionContains(a));
            // Containment goes by id value: a new ElementId built from b's integer counts as
            // selected.
            Assert.True(selection.SelectionContains(new ElementId(b.Id.IntegerValue)));
            selection.SetSelection(new List<Element> { a, b });
            Assert.Equal(new Element[] { a, b }, selection.SelectionElements(doc));
            selection.SetSelection(new List<ElementId> { c.Id });
            Assert.Equal(new Element[] { c }, selection.SelectionElements(doc));
            // References keep their given order, b before a.
            selection.SetSelection(new List<Reference> { new Reference(b), new Reference(a) });
            Assert.Equal(new Element[] { b, a }, selection.SelectionElements(doc));
            selection.SetSelection(set);
            Assert.Equal(new Element[] { c }, selection.SelectionElements(doc));
            selection.ClearSelection();
            Assert.Equal(0, selection.Count());
        }

        [Fact]
        public void SelectionHelpersRejectNullArguments()
        {
            Document doc = new Document();
            Level level = new Level(doc);
            Selection selection = new UIDocument(doc).Selection;
            Selection none = null;

            // The helpers are extension methods, so a null selection still reaches them and is
            // rejected under the name sel; each other null argument is named as well.
            Assert.Equal("sel", Assert.Throws<ArgumentNullException>(() => none.Count()).ParamName);
            Assert.Equal("sel", Assert.Throws<ArgumentNullException>(() => none.SetSelection(level)).ParamName);
            Assert.Equal("elem", Assert.Throws<ArgumentNullException>(() => selection.AddToSelection((Element)null)).ParamName);
            Assert.Equal("ids", Assert.Throws<ArgumentNullException>(() => selection.SetSelection((IEnumerable<ElementId>)null)).ParamName);
            Assert.Equal("doc", Assert.Throws<ArgumentNullException>(() => selection.SelectionElements(null)).ParamName);
            Assert.Equal("eId", Assert.Throws<ArgumentNullException>(() => selection.SelectionContains((ElementId)null)).ParamName);
        }
    }
}
