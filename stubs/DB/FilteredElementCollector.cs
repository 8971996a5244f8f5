// Stand-in for the Revit API, not the Revit host: a collector walks the document's elements
// and keeps those that pass every condition added to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document document;
        private readonly List<Func<Element, bool>> conditions = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            this.document = document;
        }

        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            // Visibility in a view is reduced to ownership: any element that is neither a type nor
            // a view passes if it has no owner view or belongs to this one. Revit instead tests
            // what the view actually shows.
            conditions.Add(e => !(e is ElementType) && !(e is View) &&
                (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            HashSet<ElementId> ids = new HashSet<ElementId>(elementIds);
            conditions.Add(e => ids.Contains(e.Id));
        }

        public FilteredElementCollector OfClass(Type type)
        {
            return WherePasses(new ElementClassFilter(type));
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            return WherePasses(new ElementCategoryFilter(category));
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            conditions.Add(filter.PassesFilter);
            return this;
        }

        public FilteredElementCollector WhereElementIsElementType()
        {
            return WherePasses(new ElementIsElementTypeFilter());
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            return WherePasses(new ElementIsElementTypeFilter(true));
        }

        public IList<Element> ToElements()
        {
            return this.ToList();
        }

        public Element FirstElement()
        {
            return this.FirstOrDefault();
        }

        /// <summary>
        /// Enumeration works with no condition added and then yields every element in the document,
        /// unlike Revit, which throws when a collector with no filter applied is iterated.
        /// </summary>
        public IEnumerator<Element> GetEnumerator()
        {
            return document.Elements.Where(e => conditions.All(passes => passes(e))).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId categoryId;

        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId((int)category))
        {
        }

        public ElementCategoryFilter(ElementId categoryId)
        {
            this.categoryId = categoryId;
        }

        public override bool PassesFilter(Element element)
        {
            return element.Category != null && element.Category.Id == categoryId;
        }
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        private readonly bool inverted;

        public ElementClassFilter(Type type, bool inverted = false)
        {
            this.type = type;
            this.inverted = inverted;
        }

        public override bool PassesFilter(Element element)
        {
            return type.IsInstanceOfType(element) != inverted;
        }
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool inverted;

        public ElementIsElementTypeFilter(bool inverted = false)
        {
            this.inverted = inverted;
        }

        public override bool PassesFilter(Element element)
        {
            return (element is ElementType) != inverted;
        }
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly ElementFilter first;
        private readonly ElementFilter second;

        public LogicalAndFilter(ElementFilter first, ElementFilter second)
        {
            this.first = first;
            this.second = second;
        }

        public override bool PassesFilter(Element element)
        {
            return first.PassesFilter(element) && second.PassesFilter(element);
        }
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;

        public LogicalOrFilter(IList<ElementFilter> filters)
        {
            if (filters.Count == 0)
            {
                throw new ArgumentException("At least one filter is needed.", "filters");
            }

            this.filters = new List<ElementFilter>(filters);
        }

        public override bool PassesFilter(Element element)
        {
            return filters.Any(f => f.PassesFilter(element));
        }
    }

    public class ElementOwnerViewFilter : ElementFilter
    {
        private readonly ElementId viewId;

        public ElementOwnerViewFilter(ElementId viewId)
        {
            this.viewId = viewId;
        }

        public override bool PassesFilter(Element element)
        {
            return element.OwnerViewId == viewId;
        }
    }

    public class BoundingBoxContainsPointFilter : ElementFilter
    {
        private readonly XYZ point;

        public BoundingBoxContainsPointFilter(XYZ point)
        {
            this.point = point;
        }

        public override bool PassesFilter(Element element)
        {
            return BoundingBoxXYZ.Meet(element.BoundingBox, point, point);
        }
    }

    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;

        public BoundingBoxIntersectsFilter(Outline outline)
        {
            this.outline = outline;
        }

        public override bool PassesFilter(Element element)
        {
            return BoundingBoxXYZ.Meet(element.BoundingBox, outline.MinimumPoint, outline.MaximumPoint);
        }
    }

    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly BoundingBoxXYZ solidBox;

        public ElementIntersectsSolidFilter(Solid solid)
        {
            solidBox = solid.GetBoundingBox();
        }

        /// <summary>
        /// Only bounding boxes are compared, so an element whose box overlaps the solid's box
        /// passes without touching the solid itself. Revit tests the actual geometry.
        /// </summary>
        public override bool PassesFilter(Element element)
        {
            return BoundingBoxXYZ.Meet(element.BoundingBox, solidBox.Min, solidBox.Max);
        }
    }

    public class FamilySymbolFilter : ElementFilter
    {
        private readonly ElementId familyId;

        public FamilySymbolFilter(ElementId familyId)
        {
            this.familyId = familyId;
        }

        public override bool PassesFilter(Element element)
        {
            FamilySymbol symbol = element as FamilySymbol;
            return symbol != null && symbol.Family.Id == familyId;
        }
    }

    public class FamilyInstanceFilter : ElementFilter
    {
        private readonly ElementId symbolId;

        public FamilyInstanceFilter(Document document, ElementId symbolId)
        {
            this.symbolId = symbolId;
        }

        public override bool PassesFilter(Element element)
        {
            FamilyInstance instance = element as FamilyInstance;
            return instance != null && instance.Symbol.Id == symbolId;
        }
    }

    public class ExtensibleStorageFilter : ElementFilter
    {
        private readonly Guid schemaGuid;

        public ExtensibleStorageFilter(Guid schemaGuid)
        {
            this.schemaGuid = schemaGuid;
        }

        public override bool PassesFilter(Element element)
        {
            return element.HasEntity(schemaGuid);
        }
    }
}
