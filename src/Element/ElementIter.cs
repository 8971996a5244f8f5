using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.ExtensibleStorage;
using Welvidor.RevitAPI.Geometry;

namespace Welvidor.RevitAPI.Element
{
    using Element = Autodesk.Revit.DB.Element;
    using View = Autodesk.Revit.DB.View;

    /// <summary>
    /// Iterating over Revit Elements, Types, Element Types Families etc.
    /// </summary>
    public static class ElementIter
    {
        /// <summary>
        /// Returns list of electrical systems in the Revit document.
        /// Circuit wiring can be obtained only from electrical systems
        /// that have circuit number assigned.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <returns>List of document electrical systems</returns>
        public static List<ElectricalSystem> ElectricalSystems(this Document document)
        {
            // Collect all electrical circuit elements:
            List<Element> mepElements = document.ElementInstances(BuiltInCategory.OST_ElectricalCircuit);
            List<ElectricalSystem> electricalSystems = new List<ElectricalSystem>();
            foreach(Element elem in mepElements)
            {
                // The category collector can return more than ElectricalSystem objects, so the
                // type check keeps just the systems.
                if (elem is ElectricalSystem)
                {   
                    ElectricalSystem es = elem as ElectricalSystem;
                    // Only systems with a circuit number are returned, because circuit wiring can
                    // be read only from numbered systems.
                    if (es.CircuitNumber != null)
                    {
                        electricalSystems.Add(es);
                    }
                }
            }

            return electricalSystems;
        }

        /// <summary>
        /// Returns list of all element instances for given parameter category.
        /// If there are no instances in the document, then empty list is returned.
        /// DirectShapes are left out of the result list.
        /// </summary>
        /// <param name="document">Revit document to iterate</param>
        /// <param name="category">Elements category to retrieve instances for</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstances(this Document document, BuiltInCategory category)
        {
            return document.ElementInstances(category, false);
        }

        /// <summary>
        /// Returns list of all element instances for given parameter category.
        /// If there are no instances in the document, then empty list is returned.
        /// It is possible to depreciate DirectShapes from the result list, returading 
        /// non-direct shape elements only.
        /// </summary>
        /// <param name="document">Revit document to iterate</param>
        /// <param name="category">Elements category to retrieve instances for</param>
        /// <param name="allowDirectShapes">Flag to tell whether DirectShapes should be included to results or not</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstances(this Document document, BuiltInCategory category, bool allowDirectShapes)
        {
            ElementCategoryFilter cfilter = new ElementCategoryFilter(category);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WhereElementIsNotElementType();
            fec.WherePasses(cfilter); 
            
            if(!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            // WherePasses with an inverted ElementClassFilter drops DirectShape elements, so
            // category-matched DirectShapes are left out unless allowDirectShapes is true.
            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns list of element instances that are placed on given view.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Elements category to retrieve instances for</param>
        /// <param name="viewId">View on which to draw. Views are specific subclasses of Revit's abstract Element class, but are not part of "DB.Element" class hierarchy.
        /// Views have an integer unique identifier, just like elements. Views can be retrieved through a call to Revit Document's "GetElement()" method.</param>
        /// <returns>List of path reinforcements</returns>
        public static List<Element> ElementInstances(this Document document, BuiltInCategory category, ElementId viewId)
        {
            return document.ElementInstances(category, viewId, false);
        }

        /// <summary>
        /// Returns list of element instances that are placed on given view.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Elements category to retrieve instances for</param>
        /// <param name="viewId">View on which to draw. Views are specific subclasses of Revit's abstract Element class, but are not part of "DB.Element" class hierarchy.
        /// Views have an integer unique identifier, just like elements. Views can be retrieved through a call to Revit Document's "GetElement()" method.</param>
        /// <param name="allowDirectShapes">If true, then element does not test for exact category. Direct shapes do not have fine categories, creator codes are basic.</param>
        /// <returns>List of path reinforcements</returns>
        public static List<Element> ElementInstances(this Document document, BuiltInCategory category, ElementId viewId,
            bool allowDirectShapes)
        {
            ElementCategoryFilter cfilter = new ElementCategoryFilter(category);
            // ElementOwnerViewFilter keeps only view-owned elements such as annotations; model
            // elements merely visible in the view have no owner view and are not returned.
            ElementOwnerViewFilter vfilter = new ElementOwnerViewFilter(viewId);
            LogicalAndFilter catViewFilter = new LogicalAndFilter(cfilter, vfilter);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WhereElementIsNotElementType();
            fec.WherePasses(catViewFilter);

            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns filtered element by Revit category list. Visible in specific view,
        /// not the whole document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="categories">List of Revit builtin categories</param>
        /// <returns>Filtered elements</returns>
        public static List<Element> ElementInstances(this Document document, List<BuiltInCategory> categories)
        {
            return document.ElementInstances(categories, false);
        }

        /// <summary>
        /// Returns filtered element by Revit category list. Visible in specific view,
        /// not the whole document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="categories">List of Revit builtin categories</param>
        /// <param name="allowDirectShapes">Flag to tell whether DirectShapes should be included to results or not</param>
        /// <returns>Filtered elements</returns>
        public static List<Element> ElementInstances(this Document document, List<BuiltInCategory> categories, bool allowDirectShapes)
        {
            List<ElementFilter> filters = new List<ElementFilter>();
            ElementCategoryFilter cfilter;
            for (int i = 0; i < categories.Count; i++)
            {
                cfilter = new ElementCategoryFilter(categories[i]);
                filters.Add(cfilter);
            }

            // An empty categories list gives LogicalOrFilter no filters; the list must hold at
            // least one category.
            LogicalOrFilter catFilter = new LogicalOrFilter(filters);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WhereElementIsNotElementType();
            fec = fec.WherePasses(catFilter);

            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns filtered element by Revit category list. Visible in specific view,
        /// not the whole document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="categories">List of Revit builtin categories</param>
        /// <param name="viewId">Revit view containing the elements</param>
        /// <returns>Filtered elements</returns>
        public static List<Element> ElementInstances(this Document document, List<BuiltInCategory> categories, ElementId viewId)
        {
            return document.ElementInstances(categories, viewId, false);
        }

        /// <summary>
        /// Returns filtered element by Revit category list. Visible in specific view,
        /// not the whole document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="categories">List of Revit builtin categories</param>
        /// <param name="viewId">Revit view containing the elements</param>
        /// <param name="allowDirectShapes">Flag to tell whether DirectShapes should be included to results or not</param>
        /// <returns>Filtered elements</returns>
        public static List<Element> ElementInstances(this Document document, List<BuiltInCategory> categories, ElementId viewId,
            bool allowDirectShapes)
        {
            List<ElementFilter> filters = new List<ElementFilter>();
            ElementCategoryFilter cfilter;
            for (int i = 0; i < categories.Count; i++)
            {
                cfilter = new ElementCategoryFilter(categories[i]);
                filters.Add(cfilter);
            }

            // An empty categories list gives LogicalOrFilter no filters; the list must hold at
            // least one category.
            LogicalOrFilter catFilter = new LogicalOrFilter(filters);

            // Unlike the single-category overload with a view id, this collector is scoped to the
            // view itself, so it returns elements visible in the view rather than elements owned
            // by it.
            FilteredElementCollector fec = new FilteredElementCollector(document, viewId);
            fec.WhereElementIsNotElementType();
            fec = fec.WherePasses(catFilter);

            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns all element instances for the Document for the given typeFilter List.
        /// </summary>
        /// <param name="document">Revit document to iterate</param>
        /// <param name="viewId">Revit view containing the elements</param>
        /// <param name="typeFilter">Allowed Revit types</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstances(this Document document, ElementId viewId, List<Type> typeFilter)
        {
            List<ElementFilter> filters = new List<ElementFilter>();

            for (int i = 0; i < typeFilter.Count; i++)
            {
                filters.Add(new ElementClassFilter(typeFilter[i]));
            }
            // An empty typeFilter list gives LogicalOrFilter no filters; the list must hold at
            // least one type.
            LogicalOrFilter classFilter = new LogicalOrFilter(filters);

            FilteredElementCollector fec = new FilteredElementCollector(document, viewId);
            fec.WhereElementIsNotElementType();
            fec.WherePasses(classFilter);

            return new List<Element>(fec.ToElements());
        }


        /// <summary>
        /// Returns list of element instances that are placed on given view.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="viewId">View on which to draw. Views are specific subclasses of Revit's abstract Element class, but are not part of "DB.Element" class hierarchy.
        /// Views have an integer unique identifier, just like elements. Views can be retrieved through a call to Revit Document's "GetElement()" method.</param>
        /// <returns>List of path reinforcements</returns>
        public static List<Element> ElementInstances(this Document document, ElementId viewId)
        {
            return document.ElementInstances(viewId, false);
        }

        /// <summary>
        /// Returns list of element instances that are placed on given view.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="viewId">View on which to draw. Views are specific subclasses of Revit's abstract Element class, but are not part of "DB.Element" class hierarchy.
        /// Views have an integer unique identifier, just like elements. Views can be retrieved through a call to Revit Document's "GetElement()" method.</param>
        /// <param name="allowDirectShapes">If true, then element does not test for exact category. Direct shapes do not have fine categories, creator codes are basic.</param>
        /// <returns>List of path reinforcements</returns>
        public static List<Element> ElementInstances(this Document document, ElementId viewId,
            bool allowDirectShapes)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document, viewId);
            fec.WhereElementIsNotElementType();

            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Get all elements that contain given XYZ point 
        /// in their bounding box. Allow DirectShapes.
        /// </summary>
        /// <param name="document">The Revit document to iterate</param>
        /// <param name="point">Point to find containing elements</param>
        /// <returns>List of elements with BB containing the given point</returns>
        public static List<Element> ElementInstances(this Document document, XYZ point)
        {
            // Both element types and instances can pass here, because the collector is not limited
            // to instances; anything whose bounding box contains the point is returned.
            BoundingBoxContainsPointFilter filter = new BoundingBoxContainsPointFilter(point);
            FilteredElementCollector fec = new FilteredElementCollector(document);

            return new List<Element>(fec.WherePasses(filter).ToElements());
        }

        /// <summary>
        /// Get all elements that contain given XYZ point 
        /// in their bounding box. 
        /// </summary>
        /// <param name="document">The Revit document to iterate</param>
        /// <param name="point">Point to find containing elements</param>
        /// <param name="allowDirectShapes">Flag to tell whether DirectShapes should be included to results or not</param>
        /// <returns>List of elements with BB containing the given point</returns>
        public static List<Element> ElementInstances(this Document document, XYZ point, bool allowDirectShapes)
        {
            // As in the overload without the flag, types are not excluded; only the DirectShape
            // exclusion differs.
            BoundingBoxContainsPointFilter filter = new BoundingBoxContainsPointFilter(point);
            FilteredElementCollector fec = new FilteredElementCollector(document);

            fec.WherePasses(filter);
            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns list of element instances of given type.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="elemType">Element type</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstances(this Document document, ElementType elemType)
        {
            // Both loadable family instances and system host objects such as walls are collected,
            // because either kind can carry a type of the given category.
            List<ElementFilter> instTypes = new List<ElementFilter>();
            instTypes.Add(new ElementClassFilter(typeof(FamilyInstance)));
            instTypes.Add(new ElementClassFilter(typeof(HostObject)));
            LogicalOrFilter filter = new LogicalOrFilter(instTypes);

            // The category filter narrows the candidates before the per-element type id comparison
            // below, which is the step that actually matches elemType.
            ElementCategoryFilter cat = new ElementCategoryFilter(elemType.Category.Id);

            LogicalAndFilter filter2 = new LogicalAndFilter(cat, filter);
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(filter2);
            IList<Element> result = fec.ToElements();

            List<Element> retval = new List<Element>();
            ElementId elemId;
            foreach (Element e in result)
            {
                elemId = e.GetTypeId();
                // Type ids are compared by IntegerValue, so two distinct ElementId objects that
                // refer to the same type still match.
                if (elemId != null && elemId.IntegerValue == elemType.Id.IntegerValue)
                {
                    retval.Add(e);
                }
            }

            return retval;
        }

        /// <summary>
        /// Element instances inside circle on XY Plane over XYZ search point with given radius in millimeters.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="searchPoint">XYZ search point</param>
        /// <param name="searchRadius_mm">Search radius in millimeters</param>
        /// <param name="searchDirection">Search direction. If z coordinate of the normal vector is zero, than 
        /// in the reality the thickness of the circle is 300mm. For two dimmensional searching says <param name="searchDepth_mm"></param> </param>
        /// vector should be on plane z=0 for best results. Revit maximizes the vector Z coordinate to 30mm, so solid 
        /// cylinder can be differenced from vector.</param>
        /// <param name="searchDepth_mm">Search depth in millimeters</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <returns>List of elements in your design space</returns>
        public static List<Element> ElementInstancesInSearchCircle(
            this Document document, XYZ searchPoint, double searchRadius_mm, XYZ searchDirection, double searchDepth_mm, BuiltInCategory category)
        {
            return document.ElementInstancesInSearchCircle(searchPoint, searchRadius_mm, searchDirection,
                searchDepth_mm, category, false);
        }

        /// <summary>
        /// Element instances inside circle over XYZ search point with given radius in millimeters.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="searchPoint">XYZ search point</param>
        /// <param name="searchRadius_mm">Search radius in millimeters</param>
        /// <param name="searchDirection">Search direction. If z coordinate of the normal vector is zero, than 
        /// in the reality the thickness of the circle is 300mm. For two dimmensional searching says <param name="searchDepth_mm"></param> </param>
        /// vector should be on plane z=0 for best results. Revit maximizes the vector Z coordinate to 30mm, so solid 
        /// cylinder can be differenced from vector.</param>
        /// <param name="searchDepth_mm">Search depth in millimeters</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of elements in your design space</returns>
        public static List<Element> ElementInstancesInSearchCircle(
            this Document document, XYZ searchPoint, double searchRadius_mm, XYZ searchDirection, double searchDepth_mm, BuiltInCategory category,
            bool allowDirectShapes)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (searchPoint == null) throw new ArgumentNullException("searchPoint");
            if (searchDirection == null) throw new ArgumentNullException("searchDirection");
            // Radius and depth are in millimetres; a radius under 0.3 is rejected before any
            // geometry is built.
            if (searchRadius_mm < 0.3)
                throw new ArgumentException("Too small radius. Radius should be at least 0.3mm");
            if (searchDepth_mm <= 0)
                throw new ArgumentException("Search depth should be greater than zero");

            // List for Result
            List<Element> collectedElems = new List<Element>();

            // Collect first upper bounding box filtered elements.
            List<Element> bbElems = new List<Element>();
            // Create bounding box outline from search circle 1/2
            Outline outline = GeometryUtils.CreateOutline(searchPoint, searchDirection, searchDepth_mm);
            // A null outline means no search box could be made, so an empty list is returned
            // rather than searching the whole model.
            if (outline == null) return collectedElems;

            // Collect upperBB elements 1/2
            bbElems = document.ElementInstancesIntersecting(outline, category, allowDirectShapes);

            // Minimize elements for solids searching 1/1
            if (bbElems.Count == 0) return bbElems;
            // The bounding-box hits become the id set for the second collector, so the costly
            // solid intersection runs only on those candidates.
            List<ElementId> ElementIdList = bbElems.Select(elem => elem.Id).ToList();

            // Solid not defined
            Solid cylinderVolume = GeometryUtils.CreateCylinder(searchPoint, searchRadius_mm, searchDirection, searchDepth_mm);
            // A null cylinder gives an empty result even when bounding-box hits were found.
            if (cylinderVolume == null) return collectedElems;

            // Collect elements 2/2
            FilteredElementCollector filter = new FilteredElementCollector(document, ElementIdList);
            // INVALID means no category limit, so only the solid filter is applied.
            if (category == BuiltInCategory.INVALID)
            {
                filter.WherePasses(new ElementIntersectsSolidFilter(cylinderVolume));
            }
            else
            {
                filter.OfCategory(category).WherePasses(new ElementIntersectsSolidFilter(cylinderVolume));
            }

            // Result
            collectedElems.AddRange(filter.ToElements());
            return collectedElems;
        }

        /// <summary>
        /// Element instances inside circle on XY Plane over XYZ search point with given radius in millimeters.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="searchPoint">XYZ search point</param>
        /// <param name="searchRadius_mm">Search radius in millimeters</param>
        /// <param name="searchDirection">Search direction. If z coordinate of the normal vector is zero, than 
        /// in the reality the thickness of the circle is 300mm. For two dimmensional searching says <param name="searchDepth_mm"></param> </param>
        /// vector should be on plane z=0 for best results. Revit maximizes the vector Z coordinate to 30mm, so solid 
        /// cylinder can be differenced from vector.</param>
        /// <param name="searchDepth_mm">Search depth in millimeters</param>
        /// <param name="categories">builtInCategories Built-In Revit categories</param>
        /// <returns>List of elements in your design space</returns>
        public static List<Element> ElementInstancesInSearchCircle(
            this Document document, XYZ searchPoint, double searchRadius_mm, XYZ searchDirection, double searchDepth_mm,
            List<BuiltInCategory> categories)
        {
            return document.ElementInstancesInSearchCircle(searchPoint, searchRadius_mm, searchDirection,
                searchDepth_mm, categories, false);
        }

        /// <summary>
        /// Element instances inside circle on XY Plane over XYZ search point with given radius in millimeters.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="searchPoint">XYZ search point</param>
        /// <param name="searchRadius_mm">Search radius in millimeters</param>
        /// <param name="searchDirection">Search direction. If z coordinate of the normal vector is zero, than 
        /// in the reality the thickness of the circle is 300mm. For two dimmensional searching says <param name="searchDepth_mm"></param> </param>
        /// vector should be on plane z=0 for best results. Revit maximizes the vector Z coordinate to 30mm, so solid 
        /// cylinder can be differenced from vector.</param>
        /// <param name="searchDepth_mm">Search depth in millimeters</param>
        /// <param name="categories">Built-In Revit categories</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of elements in your design space</returns>
        public static List<Element> ElementInstancesInSearchCircle(
            this Document document, XYZ searchPoint, double searchRadius_mm, XYZ searchDirection, double searchDepth_mm,
            List<BuiltInCategory> categories, bool allowDirectShapes)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (searchPoint == null) throw new ArgumentNullException("searchPoint");
            if (searchDirection == null) throw new ArgumentNullException("searchDirection");
            if (searchRadius_mm < 0.3)
                throw new ArgumentException("Too small radius. Radius should be at least 0.3mm");
            if (searchDepth_mm <= 0)
                throw new ArgumentException("Search depth should be greater than zero");

            // List for Result
            List<Element> collectedElems = new List<Element>();

            // Collect first upper bounding box filtered elements.
            List<Element> bbElems = new List<Element>();
            // Create bounding box outline from search circle 1/2
            Outline outline = GeometryUtils.CreateOutline(searchPoint, searchDirection, searchDepth_mm);
            // A null outline means no search box could be made, so an empty list is returned.
            if (outline == null) return collectedElems;

            // Collect upperBB elements 1/2
            bbElems = document.ElementInstancesIntersecting(outline, categories, allowDirectShapes);

            // Minimize elements for solids searching 1/1
            if (bbElems.Count == 0) return bbElems;
            List<ElementId> ElementIdList = bbElems.Select(elem => elem.Id).ToList();

            // Solid not defined
            Solid cylinderVolume = GeometryUtils.CreateCylinder(searchPoint, searchRadius_mm, searchDirection, searchDepth_mm);
            // A null cylinder gives an empty result even when bounding-box hits were found.
            if (cylinderVolume == null) return collectedElems;

            // Collect elements 2/2
            List<ElementFilter> f = new List<ElementFilter>();
            ElementCategoryFilter c;
            for (int i = 0; i < categories.Count; i++)
            {
                c = new ElementCategoryFilter(categories[i]);
                f.Add(c);
            }

            // An empty categories list gives LogicalOrFilter no filters; the list must hold at
            // least one category.
            LogicalOrFilter orCategoryFilter = new LogicalOrFilter(f);
            LogicalAndFilter solidAndCategoryFilter = new LogicalAndFilter(orCategoryFilter, new ElementIntersectsSolidFilter(cylinderVolume));
            // This second pass collects from the bounding-box candidates only.
            FilteredElementCollector filter = new FilteredElementCollector(document, ElementIdList);

            // Result
            filter.WhereElementIsNotElementType();
            filter.WherePasses(solidAndCategoryFilter);
            collectedElems.AddRange(filter.ToElements());
            return collectedElems;
        }

        /// <summary>
        /// Element instances inside bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="bb">Bounding box containing</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <returns>List of elements</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, BoundingBoxXYZ bb, BuiltInCategory category)
        {
            return document.ElementInstancesIntersecting(bb, category, false);
        }

        /// <summary>
        /// Element instances inside bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="bb">Bounding box containing</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of elements</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, BoundingBoxXYZ bb, BuiltInCategory category,
            bool allowDirectShapes)
        {
            // The outline is built from bb.Min and bb.Max as they are; any Transform on the
            // BoundingBoxXYZ is not applied.
            Outline outline = new Outline(bb.Min, bb.Max);
            BoundingBoxIntersectsFilter bbPointsIntersects = new BoundingBoxIntersectsFilter(outline);

            FilteredElementCollector filter = new FilteredElementCollector(document);
            if (category != BuiltInCategory.INVALID)
            {
                filter.OfCategory(category).WherePasses(bbPointsIntersects);
            }
            else
            {
                filter.WherePasses(bbPointsIntersects);
            }

            if (!allowDirectShapes)
                filter = filter.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            List<Element> elems = new List<Element>();
            elems.AddRange(filter.ToElements());

            return elems;

        }

        /// <summary>
        /// Element instances inside the view that intersect with the bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="view">Revit view</param>
        /// <param name="bb">Given bounding box</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <returns>List of elements in the bounding box primed on the given view</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, View view, BoundingBoxXYZ bb, BuiltInCategory category)
        {
            return document.ElementInstancesIntersecting(view, bb, category, false);
        }

        /// <summary>
        /// Element instances inside the view that intersect with the bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="view">Revit view</param>
        /// <param name="bb">Given bounding box</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of elements in the bounding box primed on the given view</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, View view, BoundingBoxXYZ bb, BuiltInCategory category,
            bool allowDirectShapes)
        {
            // The outline is built from bb.Min and bb.Max as they are; any Transform on the
            // BoundingBoxXYZ is not applied.
            Outline outline = new Outline(bb.Min, bb.Max);
            BoundingBoxIntersectsFilter bbPointsIntersects = new BoundingBoxIntersectsFilter(outline);

            // The collector is scoped to the view, so only elements visible in that view are
            // tested against the box.
            FilteredElementCollector filter = new FilteredElementCollector(document, view.Id);
            if (category != BuiltInCategory.INVALID)
            {
                filter.OfCategory(category).WherePasses(bbPointsIntersects);
            }
            else
            {
                filter.WherePasses(bbPointsIntersects);
            }

            if (!allowDirectShapes)
                filter = filter.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            List<Element> elems = new List<Element>();
            elems.AddRange(filter.ToElements());

            return elems;
        }

        /// <summary>
        /// Element instances inside bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="outline">Bounding area</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <returns>List of Revit elements</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, Outline outline, BuiltInCategory category)
        {
            return document.ElementInstancesIntersecting(outline, category, false);
        }

        /// <summary>
        /// Element instances inside bounding box.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="outline">Bounding area</param>
        /// <param name="category">BuiltInCategory of elements to include. If declared BuiltInCategory.INVALID, then all elements
        /// are collected. WARNING: This can be very heavy duty procedure for big models.</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of Revit elements</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, Outline outline, BuiltInCategory category,
            bool allowDirectShapes)
        {
            List<Element> elementsCollected = new List<Element>();

            // An empty outline returns an empty list before any collector is built.
            if (outline.IsEmpty) return elementsCollected;

            BoundingBoxIntersectsFilter bbPointsIntersects = new BoundingBoxIntersectsFilter(outline);

            FilteredElementCollector filter = new FilteredElementCollector(document);
            if (category != BuiltInCategory.INVALID)
            {
                filter.OfCategory(category).WherePasses(bbPointsIntersects);
            }
            else
            {
                filter.WherePasses(bbPointsIntersects);
            }

            if (!allowDirectShapes)
                filter = filter.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            elementsCollected.AddRange(filter.ToElements());

            return elementsCollected;
        }

        /// <summary>
        /// Returns list of element instances by elements category list.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="outline">Bounding area</param>
        /// <param name="categories">List of Revit built in categories</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, Outline outline, List<BuiltInCategory> categories)
        {
            return document.ElementInstancesIntersecting(outline, categories, false);
        }

        /// <summary>
        /// Returns list of element instances by elements category list.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="outline">Bounding area</param>
        /// <param name="categories">List of Revit built in categories</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of element instances</returns>
        public static List<Element> ElementInstancesIntersecting(this Document document, Outline outline, List<BuiltInCategory> categories,
            bool allowDirectShapes)
        {
            List<Element> elementsCollected = new List<Element>();

            // An empty outline returns an empty list before any collector is built.
            if (outline.IsEmpty) return elementsCollected;

            BoundingBoxIntersectsFilter bbPointsIntersects = new BoundingBoxIntersectsFilter(outline);

            // One collector runs per category and results are appended, so a category listed twice
            // adds its elements twice.
            foreach (BuiltInCategory category in categories)
            {
                FilteredElementCollector filter = new FilteredElementCollector(document);
                filter.OfCategory(category).WherePasses(bbPointsIntersects);

                if (!allowDirectShapes)
                    filter = filter.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

                elementsCollected.AddRange(filter.ToElements());
            }

            return elementsCollected;
        }

        /// <summary>
        /// Returns list of elements of given category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Category for elements</param>
        /// <returns>List of Revit elements</returns>
        public static List<Element> Elements(this Document document, BuiltInCategory category)
        {
            return document.Elements(category, false);
        }

        /// <summary>
        /// Returns list of elements of given category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Category for elements</param>
        /// <param name="allowDirectShapes">If true, also direct shapes are collected.</param>
        /// <returns>List of Revit elements</returns>
        public static List<Element> Elements(this Document document, BuiltInCategory category, bool allowDirectShapes)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            // No instance-or-type filter is applied, so element types of the category are returned
            // together with instances.
            fec.OfCategory(category);

            if (!allowDirectShapes)
                fec = fec.WherePasses(new ElementClassFilter(typeof(DirectShape), true));

            return new List<Element>(fec.ToElements());
        }

        /// <summary>
        /// Returns all element types of the Document with the given name.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="elementTypeName">Name of the element type</param>
        /// <returns>List of element types</returns>
        public static List<ElementType> ElementTypes(this Document document, string elementTypeName)
        {
            ElementIsElementTypeFilter ef = new ElementIsElementTypeFilter();
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(ef);

            IList<Element> collected = fec.ToElements();
            List<ElementType> retval = new List<ElementType>();

            foreach (Element element in collected)
            {
                // Every collected element is an element type, so the cast is expected to succeed;
                // names are matched ignoring case.
                ElementType elType = element as ElementType;
                if (elType.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    retval.Add(elType);
                }
            }

            return retval;

        }

        /// <summary>
        /// Returns all element types of the Document for the given category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Revit Category</param>
        /// <returns>List of element types</returns>
        public static List<ElementType> ElementTypes(this Document document, BuiltInCategory category)
        {
            FilteredElementCollector fec = document.ElementTypesCollector(category);
            IList<Element> fecElements = fec.ToElements();
            List<ElementType> list = new List<ElementType>();
            foreach (Element fecElement in fecElements)
            {
                // ElementTypesCollector keeps only element types, so each cast is expected to
                // yield an ElementType.
                list.Add(fecElement as ElementType);
            }
            return list;

        }

        /// <summary>
        /// Returns all element types of the Document for the given class.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="type">Type of the Element</param>
        /// <returns>List of element types</returns>
        public static List<ElementType> ElementTypes(this Document document, Type type)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            // Only element types are kept, and OfClass then limits them to the given class.
            fec.WhereElementIsElementType().OfClass(type);
            IList<Element> fecElements = fec.ToElements();
            List<ElementType> list = new List<ElementType>();
            foreach (Element fecElement in fecElements)
            {
                list.Add(fecElement as ElementType);
            }
            return list;

        }

        /// <summary>
        /// Returns all ElementType elements by Type and the name.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="type">Type of the Element</param>
        /// <param name="elementTypeName">Name for ElementType</param>
        /// <returns>List of Element Types</returns>
        public static List<ElementType> ElementTypes(this Document document, Type type, string elementTypeName)
        {
            // Name matching ignores case, so "Type A" and "type a" both match.
            List<ElementType> col = document.ElementTypes(type);
            List<ElementType> filtered = new List<ElementType>();

            foreach (ElementType t in col)
            {
                if (t.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    filtered.Add(t);
                }
            }

            return filtered;
        }

        /// <summary>
        /// Returns all Element Types by category and the name.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Element Type category</param>
        /// <param name="elementTypeName">Name for ElementType</param>
        /// <returns>List of element types</returns>
        public static List<ElementType> ElementTypes(this Document document, BuiltInCategory category, string elementTypeName)
        {
            // Name matching ignores case, so "Type A" and "type a" both match.
            List<ElementType> col = document.ElementTypes(category);
            List<ElementType> filtered = new List<ElementType>();

            foreach (ElementType t in col)
            {
                if (t.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    filtered.Add(t);
                }
            }

            return filtered;
        }

        /// <summary>
        /// Returns collector of the element types of the given category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <returns>Collector of ElementTypes</returns>
        public static FilteredElementCollector ElementTypesCollector(this Document document, BuiltInCategory category)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            // The collector is returned unevaluated, so callers can chain more filters before
            // calling ToElements.
            fec.WhereElementIsElementType().WherePasses(new ElementCategoryFilter(category));

            return fec;
        }

        /// <summary>
        /// Returns FamilySymbol by TypeName and FamilyName.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="familyName">Family Name</param>
        /// <param name="elementTypeName">Element Type Name</param>
        /// <returns>FamilySymbol</returns>
        public static FamilySymbol FamilySymbol(this Document document, BuiltInCategory category, string familyName, string elementTypeName)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);
            // The category and class filters are combined with AND, so only family symbols of the
            // given category are scanned.
            ElementClassFilter fType = new ElementClassFilter(typeof(FamilySymbol));
            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fType);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(andFilter);

            IList<Element> result = fec.ToElements();

            foreach (Element e in result)
            {
                FamilySymbol fs = e as FamilySymbol;
                // Both the type name and the family name must match, ignoring case; the first
                // match in collector order is returned.
                if (fs.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    if (fs.Family.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                    {
                        return fs;
                    }
                }
            }
            // Null means no symbol matched both names.
            return null;
        }

        /// <summary>
        /// Returns FamilySymbol by TypeName and FamilyName.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="familyName">Family Name</param>
        /// <param name="elementTypeName">Element Type Name</param>
        /// <returns>FamilySymbol</returns>
        public static FamilySymbol FamilySymbol(this Document document, string familyName, string elementTypeName)
        {
            // Without a category every family symbol in the document is scanned.
            ElementClassFilter fType = new ElementClassFilter(typeof(FamilySymbol));
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(fType);

            IList<Element> result = fec.ToElements();

            foreach (Element e in result)
            {
                FamilySymbol fs = e as FamilySymbol;
                if (fs.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    if (fs.Family.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                    {
                        return fs;
                    }
                }
            }
            // Null means no symbol matched both names.
            return null;
        }

        /// <summary>
        /// Returns list of FamilySymbols by BuiltInCategory and family id.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="familyId">Family Id</param>
        /// <returns>Family Symbols</returns>
        public static List<FamilySymbol> FamilySymbols(this Document document, BuiltInCategory category, ElementId familyId)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);

            // FamilySymbolFilter keeps the symbols that belong to the family with familyId.
            FamilySymbolFilter fsFilter = new FamilySymbolFilter(familyId);
            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fsFilter);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(andFilter);

            IList<Element> result = fec.ToElements();
            List<FamilySymbol> fSymbols = new List<FamilySymbol>();

            foreach (Element e in result)
            {
                FamilySymbol fs = e as FamilySymbol;
                fSymbols.Add(fs);
            }
            return fSymbols;
        }

        /// <summary>
        /// Returns Revit Family by its nave and category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="familyName">Name of the family</param>
        /// <returns>Revit Family</returns>
        public static Family Family(this Document document, BuiltInCategory category, string familyName)
        {
            List<Family> families = document.Families(category);

            foreach (Family fam in families)
            {
                if (fam.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                {
                    return fam;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns Revit Family by its nave and category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="familyName">Name of the family</param>
        /// <returns>Revit Family</returns>
        public static Family Family(this Document document, string familyName)
        {
            ElementClassFilter fType = new ElementClassFilter(typeof(Family));
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(fType);

            IList<Element> result = fec.ToElements();
            foreach (Element fam in result)
            {
                if (fam.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                {
                    return fam as Family;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns unique families found in the document for the given element type.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <returns>List of Revit Families</returns>
        public static List<Family> Families(this Document document, BuiltInCategory category)
        {
            // Families are reached through their symbols, so a family of this category with no
            // symbols is not found.
            List<FamilySymbol> fsymbols = ElementIterGeneric.ElementTypes<FamilySymbol>(document, category);

            // Keying by family name keeps only the first family seen for each name; names are
            // compared case-sensitively here.
            Dictionary<string, Family> uniqueFamilies = new Dictionary<string, Family>();
            foreach (FamilySymbol fselem in fsymbols)
            {
                if (fselem != null)
                {
                    if (!uniqueFamilies.ContainsKey(fselem.Family.Name))
                    {
                        uniqueFamilies.Add(fselem.Family.Name, fselem.Family);
                    }
                }
            }

            return new List<Family>(uniqueFamilies.Values);
        }

        /// <summary>
        /// Returns list of family instances of the family of a given category
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="familyName">The name of the family</param>
        /// <returns> List of family instances</returns>
        public static List<FamilyInstance> FamilyInstances(this Document document, BuiltInCategory category, string familyName)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);
            ElementClassFilter fType = new ElementClassFilter(typeof(FamilyInstance));

            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fType);

            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document);
            filteredElementCollector.WherePasses(andFilter);

            IList<Element> result = filteredElementCollector.ToElements();
            List<FamilyInstance> familyInstances = new List<FamilyInstance>();

            foreach (Element e in result)
            {
                FamilyInstance fi = e as FamilyInstance;
                // Only the family name is compared, ignoring case; the type name is not checked.
                if (fi.Symbol.Family.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                {
                    familyInstances.Add(fi);
                }
            }
            return familyInstances;

        }

        /// <summary>
        /// Returns FamilyInstance by BuiltInCategory, FamilyName and ElementTypeName
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="familyName">Name of the family</param>
        /// <param name="typeName">Name of the type</param>
        /// <returns>Family instance</returns>
        public static FamilyInstance FamilyInstance (this Document document, 
            BuiltInCategory category, string familyName, string typeName)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);
            ElementClassFilter fType = new ElementClassFilter(typeof(FamilyInstance));

            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fType);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(andFilter);

            IList<Element> result = fec.ToElements();

            foreach (Element e in result)
            {
                FamilyInstance fi = e as FamilyInstance;
                // Both family name and type name must match, ignoring case; the first match is
                // returned.
                if (fi.Symbol.Family.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase) &&
                    fi.Symbol.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return fi;
                }
            }
            return null;

        }

        /// <summary>
        /// Returns first instance of specific element type.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="fam">RevitFamily</param>
        /// <returns> First instance of specific element type</returns>
        public static Element FirstInstanceOfFamily(this Document document, Family fam)
        {
            // FamilySymbolFilter selects every symbol of the family, so each symbol is checked in
            // turn for a placed instance.
            FamilySymbolFilter fsFilter = new FamilySymbolFilter(fam.Id);

            // Nested query
            FilteredElementCollector s = new FilteredElementCollector(document);
            s.WherePasses(fsFilter);

            IList<Element> fsymbols = s.ToElements();
            Element result;
            foreach (Element f in fsymbols)
            {
                s = new FilteredElementCollector(document);
                // The category id of the symbol is cast back to BuiltInCategory to narrow the
                // instance search with a quick filter.
                s.OfCategory((BuiltInCategory)f.Category.Id.IntegerValue);
                s.WherePasses(new FamilyInstanceFilter(document, f.Id));
                // FirstElement stops at the first instance, so the search ends as soon as any
                // symbol has one.
                result = s.FirstElement();
                if (result != null)
                {
                    return result;
                }

            }

            // Null means no symbol of the family has a placed instance.
            return null;
        }

        /// <summary>
        /// Returns first instance of given element type on document. 
        /// This search method is more dynamic than plain builtin category search because
        /// multiple classes can refer to same builtin category.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="elemType">Element type</param>
        /// <returns>Element instance or null</returns>
        public static Element FirstInstanceOfType(this Document document, ElementType elemType)
        {
            // Both loadable family instances and system host objects are candidates, because
            // either kind can use the given type.
            List<ElementFilter> instTypes = new List<ElementFilter>();
            instTypes.Add(new ElementClassFilter(typeof(FamilyInstance)));
            instTypes.Add(new ElementClassFilter(typeof(HostObject)));
            LogicalOrFilter filter = new LogicalOrFilter(instTypes);

            ElementCategoryFilter cat = new ElementCategoryFilter(elemType.Category.Id);

            LogicalAndFilter filter2 = new LogicalAndFilter(cat, filter);
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(filter2);
            IList<Element> result = fec.ToElements();

            ElementId elemId;
            foreach (Element e in result)
            {
                elemId = e.GetTypeId();
                if (elemId != null && elemId.IntegerValue == elemType.Id.IntegerValue)
                {
                    // The first element in collector order whose type id equals elemType.Id is
                    // returned.
                    return e;
                }
            }
            // Null means no instance of the type exists in the document.
            return null;
        }

        #region Mechanical

        /// <summary>
        /// Returns all mechanical systems in the document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <returns>List of Revit mechanical system instances</returns>
        public static List<MechanicalSystem> MechanicalSystems(this Document document)
        {
            ElementClassFilter msType = new ElementClassFilter(typeof(MechanicalSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();
            List<MechanicalSystem> mSystem = new List<MechanicalSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                MechanicalSystem ms = result[i] as MechanicalSystem;
                if (ms != null)
                {
                    mSystem.Add(ms);
                }
            }
            return mSystem;
        }

        /// <summary>
        /// Returns all mechanical systems in the document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="systemClassification">Classification of the mechanical system</param>
        /// <returns>List of Revit mechanical system instances</returns>
        public static List<MechanicalSystem> MechanicalSystems(this Document document, DuctSystemType systemClassification)
        {
            ElementClassFilter msType = new ElementClassFilter(typeof(MechanicalSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();
            List<MechanicalSystem> mSystem = new List<MechanicalSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                MechanicalSystem ms = result[i] as MechanicalSystem;
                if (ms.SystemType == systemClassification)
                {
                    mSystem.Add(ms);
                }
            }
            return mSystem;
        }

        /// <summary>
        /// Returns all mechanical systems in the document.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="mechanicalSystemTypeId">Unique Revit Id of the mechanical system type</param>
        /// <returns>List of Revit mechanical system instances</returns>
        public static List<MechanicalSystem> MechanicalSystems(this Document document, ElementId mechanicalSystemTypeId)
        {
            ElementClassFilter msType = new ElementClassFilter(typeof(MechanicalSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();
            List<MechanicalSystem> mSystem = new List<MechanicalSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                MechanicalSystem ms = result[i] as MechanicalSystem;
                if (ms.GetTypeId().IntegerValue == mechanicalSystemTypeId.IntegerValue)
                {
                    mSystem.Add(ms);
                }
            }
            return mSystem;
        }

        /// <summary>
        /// Returns mechanical system by mechanical classification and system name.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="systemClassification">Mechanical system type</param>
        /// <param name="sysName">Mechanical system name</param>
        /// <returns>Mechanical system instance</returns>
        public static MechanicalSystem MechanicalSystem(this Document document, DuctSystemType systemClassification, string sysName)
        {
            List<MechanicalSystem> list = document.MechanicalSystems(systemClassification);

            foreach (MechanicalSystem ms in list)
            {
                // Name matching here is case-sensitive, unlike the type name lookups above.
                if (ms.Name.Equals(sysName))
                {
                    return ms;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns MechanicalSystemType by its type name
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="systemTypeName">MechanicalSystemType type name</param>
        /// <returns>Revit Mechanical system type instance</returns>
        public static MechanicalSystemType MechanicalSystemType(this Document document, string systemTypeName)
        {
            // OST_DuctSystem types are matched by name ignoring case, then the first one that is a
            // MechanicalSystemType is returned.
            List<ElementType> eTypes = document.ElementTypes(BuiltInCategory.OST_DuctSystem, systemTypeName);
            foreach (ElementType et in eTypes)
            {
                if (et is MechanicalSystemType mst)
                {
                    return mst;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns list of mechanical system types.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <param name="systemClassification">Mechanical system type, if MEPSystemClassification.Undefined
        /// than all systems are returned.</param>
        /// <returns>List of mechanical system types</returns>
        public static List<MechanicalSystemType> MechanicalSystemTypes(this Document document,
            MEPSystemClassification systemClassification)
        {
            ElementClassFilter msType = new ElementClassFilter(typeof(MechanicalSystemType));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();
            List<MechanicalSystemType> mSystemType = new List<MechanicalSystemType>();

            for (int i = 0; i < result.Count; i++)
            {
                MechanicalSystemType mstype = result[i] as MechanicalSystemType;
                // Undefined acts as a wildcard, so every mechanical system type is returned for
                // it.
                if (mstype.SystemClassification == systemClassification || systemClassification == MEPSystemClassification.Undefined)
                {
                    mSystemType.Add(mstype);
                }
            }
            return mSystemType;
        }

        /// <summary>
        /// Returns list of all mechanical system types.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <returns>List of mechanical system types</returns>
        public static List<MechanicalSystemType> MechanicalSystemTypes(this Document document)
        {
            ElementClassFilter msType = new ElementClassFilter(typeof(MechanicalSystemType));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();
            List<MechanicalSystemType> mSystemType = new List<MechanicalSystemType>();

            for (int i = 0; i < result.Count; i++)
            {
                MechanicalSystemType mstype = result[i] as MechanicalSystemType;
                mSystemType.Add(mstype);
            }
            return mSystemType;
        }

        #endregion

        #region MEP

        /// <summary>
        /// Element instances in the given revit document that can be counted
        /// to be part of MEP system.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <returns>List of revit elements belonging to MEP systems</returns>
        public static List<Element> MEPelementInstances(this Document document)
        {
            List<BuiltInCategory> categories = new List<BuiltInCategory>();
            categories.Add(BuiltInCategory.OST_DuctTerminal);
            categories.Add(BuiltInCategory.OST_MechanicalEquipment);
            categories.Add(BuiltInCategory.OST_DuctCurves);
            categories.Add(BuiltInCategory.OST_DuctFitting);
            categories.Add(BuiltInCategory.OST_DuctAccessory);
            categories.Add(BuiltInCategory.OST_PipeCurves);
            categories.Add(BuiltInCategory.OST_PipeFitting);
            categories.Add(BuiltInCategory.OST_PipeAccessory);
            categories.Add(BuiltInCategory.OST_MechanicalEquipment);
            categories.Add(BuiltInCategory.OST_PlumbingFixtures);
            categories.Add(BuiltInCategory.OST_Sprinklers);
            categories.Add(BuiltInCategory.OST_CommunicationDevices);
            categories.Add(BuiltInCategory.OST_DataDevices);
            categories.Add(BuiltInCategory.OST_ElectricalEquipment);
            categories.Add(BuiltInCategory.OST_ElectricalFixtures);
            categories.Add(BuiltInCategory.OST_FireAlarmDevices);
            categories.Add(BuiltInCategory.OST_LightingDevices);
            categories.Add(BuiltInCategory.OST_LightingFixtures);
            categories.Add(BuiltInCategory.OST_NurseCallDevices);
            categories.Add(BuiltInCategory.OST_SecurityDevices);
            categories.Add(BuiltInCategory.OST_TelephoneDevices);
            categories.Add(BuiltInCategory.OST_Wire);
            categories.Add(BuiltInCategory.OST_CableTray);
            categories.Add(BuiltInCategory.OST_CableTrayFitting);
            categories.Add(BuiltInCategory.OST_Conduit);
            categories.Add(BuiltInCategory.OST_ConduitFitting);

            return document.ElementInstances(categories);
        }

        /// <summary>
        /// Get different MEP net systems from the Revit document:
        /// i.e ventilation systems, piping systems and electrical systems.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="ventilationSystems">Ventilation systems container to be filled.</param>
        /// <param name="pipingSystems">Piping systems container to be filled.</param>
        /// <param name="electricalSystems">Electrical systems container to be filled.</param>
        public static void MEPSystems(this Document document, List<MechanicalSystem> ventilationSystems,
            List<PipingSystem> pipingSystems, List<ElectricalSystem> electricalSystems)
        {
            // One pass over all MEPSystem elements fills all three lists; the caller owns the
            // lists and they are appended to, not cleared.
            ElementClassFilter msType = new ElementClassFilter(typeof(MEPSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(msType);

            IList<Element> result = fec.ToElements();

            for (int i = 0; i < result.Count; i++)
            {
                ElectricalSystem es = null;
                PipingSystem ps = null;
                MechanicalSystem ms = null;

                // Each system is tested as mechanical, then piping, then electrical, so it goes
                // into at most one list; systems of other kinds are skipped.
                ms = result[i] as MechanicalSystem;
                if (ms == null)
                {
                    ps = result[i] as PipingSystem;
                    if (ps == null)
                    {
                        es = result[i] as ElectricalSystem;
                    }
                }

                if (ms != null) ventilationSystems.Add(ms);
                if (ps != null) pipingSystems.Add(ps);
                if (es != null) electricalSystems.Add(es);
            }
        }

        /// <summary>
        /// Returns list of piping systems.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <returns>List of piping systems</returns>
        public static List<PipingSystem> PipingSystems(this Document document)
        {
            ElementClassFilter psType = new ElementClassFilter(typeof(PipingSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(psType);

            IList<Element> result = fec.ToElements();
            List<PipingSystem> pSystem = new List<PipingSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                PipingSystem ps = result[i] as PipingSystem;
                if (ps != null)
                {
                    pSystem.Add(ps);
                }
            }
            return pSystem;
        }

        /// <summary>
        /// Returns list of piping systems of the given pipe system type.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <param name="systemClassification">Pipe system type</param>
        /// <returns>List of piping systems</returns>
        public static List<PipingSystem> PipingSystems(this Document document, PipeSystemType systemClassification)
        {
            ElementClassFilter psType = new ElementClassFilter(typeof(PipingSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(psType);

            IList<Element> result = fec.ToElements();
            List<PipingSystem> pSystem = new List<PipingSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                PipingSystem ps = result[i] as PipingSystem;
                if (ps != null)
                {
                    if (ps.SystemType == systemClassification)
                    {
                        pSystem.Add(ps);
                    }
                }
            }
            return pSystem;
        }

        /// <summary>
        /// Returns list of piping systems.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <param name="pipingSystemTypeId">Unique Revit Id of the piping system type</param>
        /// <returns>List of piping systems</returns>
        public static List<PipingSystem> PipingSystems(this Document document, ElementId pipingSystemTypeId)
        {
            ElementClassFilter psType = new ElementClassFilter(typeof(PipingSystem));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(psType);

            IList<Element> result = fec.ToElements();
            List<PipingSystem> pSystem = new List<PipingSystem>();

            for (int i = 0; i < result.Count; i++)
            {
                PipingSystem ps = result[i] as PipingSystem;
                if (ps != null)
                {
                    if (ps.GetTypeId().IntegerValue == pipingSystemTypeId.IntegerValue)
                    {
                        pSystem.Add(ps);
                    }
                }
            }
            return pSystem;
        }

        /// <summary>
        /// Returns Revit PipingSystem by unique name such as 'LP CHW'
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="systemClassification">Pipe system type</param>
        /// <param name="sysName">Name of the piping system, such as 'LP CHW'</param>
        /// <returns>Revit pipe system</returns>
        public static PipingSystem PipingSystem(this Document document, PipeSystemType systemClassification, string sysName)
        {
            List<PipingSystem> list = document.PipingSystems(systemClassification);

            foreach (PipingSystem ps in list)
            {
                // Name matching here is case-sensitive, unlike the type name lookups above.
                if (ps.Name.Equals(sysName))
                {
                    return ps;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns PipingSystemType by its name:
        /// i.e. "Domestic Warm Water", "Sanitary", "Vent", "Fire Protection Wet"
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="systemTypeName">System name to search for</param>
        /// <returns>Revit piping system</returns>
        public static PipingSystemType PipingSystemType (this Document document, string systemTypeName)
        {
            // OST_PipingSystem types are matched by name ignoring case, then the first one that is
            // a PipingSystemType is returned.
            List<ElementType> eTypes = document.ElementTypes (BuiltInCategory.OST_PipingSystem, systemTypeName);
            foreach (ElementType et in eTypes)
            {
                if (et is PipingSystemType pst)
                {
                    return pst;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns list of piping system types.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <param name="systemClassification">Pipe system type, if MEPSystemClassification.Undefined
        /// than all systems are returned.</param>
        /// <returns>List of piping systems</returns>
        public static List<PipingSystemType> PipingSystemTypes(this Document document, MEPSystemClassification systemClassification)
        {
            ElementClassFilter psType = new ElementClassFilter(typeof(PipingSystemType));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(psType);

            IList<Element> result = fec.ToElements();
            List<PipingSystemType> pSystemType = new List<PipingSystemType>();

            for (int i = 0; i < result.Count; i++)
            {
                PipingSystemType pstype = result[i] as PipingSystemType;
                // Undefined acts as a wildcard, so every piping system type is returned for it.
                if (pstype.SystemClassification == systemClassification ||
                    systemClassification == MEPSystemClassification.Undefined)
                {
                    pSystemType.Add(pstype);
                }
            }
            return pSystemType;
        }

        /// <summary>
        /// Returns list of piping system types.
        /// </summary>
        /// <param name="document">The Revit document</param>
        /// <returns>List of piping systems</returns>
        public static List<PipingSystemType> PipingSystemTypes(this Document document)
        {
            ElementClassFilter psType = new ElementClassFilter(typeof(PipingSystemType));

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(psType);

            IList<Element> result = fec.ToElements();
            List<PipingSystemType> pSystemType = new List<PipingSystemType>();

            for (int i = 0; i < result.Count; i++)
            {
                PipingSystemType pstype = result[i] as PipingSystemType;
                pSystemType.Add(pstype);
            }
            return pSystemType;
        }
        #endregion

        #region View

        /// <summary>
        /// Returns list of view instances of the document, view templates excluded.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <returns>List of view instances</returns>
        public static List<Autodesk.Revit.DB.View> ViewInstances(this Document document)
        {
            ElementClassFilter classFilter = new ElementClassFilter(typeof(View));
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(classFilter);

            IList<Element> result = fec.ToElements();
            List<Autodesk.Revit.DB.View> retval = new List<Autodesk.Revit.DB.View>();

            if (result == null)
            {
                return retval;
            }

            foreach (Element e in result)
            {
                // Elements with no type id are skipped before the cast.
                if (e.GetTypeId() == ElementId.InvalidElementId) continue;

                Autodesk.Revit.DB.View v = e as Autodesk.Revit.DB.View;

                // View templates are left out; only ordinary views are returned.
                if (v.IsTemplate) continue;

                if (v != null)
                {
                    retval.Add(v);
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns list of element instances for the given builtin category.
        /// This method returns only views, not temporary view templates.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="viewType">Type of the view</param>
        /// <returns>List of element instances</returns>
        public static List<Autodesk.Revit.DB.View> ViewInstances(this Document document, BuiltInCategory category,
            ViewType viewType)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);
            ElementClassFilter fType = new ElementClassFilter(typeof(View));
            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fType);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(andFilter);

            IList<Element> result = fec.ToElements();
            List<View> retval = new List<View>();

            foreach (Element e in result)
            {
                // Elements with no type id are skipped before the cast.
                if (e.GetTypeId() == ElementId.InvalidElementId) continue;

                View v = e as Autodesk.Revit.DB.View;

                // View templates are left out; only views of the requested ViewType are kept.
                if (v.IsTemplate) continue;

                if (v.ViewType == viewType)
                {
                    retval.Add(v);
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns list of view templates for the given builtin category and view type.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="category">Built-In Category</param>
        /// <param name="viewType">Type of the view</param>
        /// <returns>List of view templates</returns>
        public static List<View> ViewTemplateInstances(this Document document, BuiltInCategory category,
            ViewType viewType)
        {
            ElementCategoryFilter cFilter = new ElementCategoryFilter(category);
            ElementClassFilter fType = new ElementClassFilter(typeof(View));
            LogicalAndFilter andFilter = new LogicalAndFilter(cFilter, fType);

            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.WherePasses(andFilter);

            IList<Element> result = fec.ToElements();
            List<View> retval = new List<View>();

            foreach (Element e in result)
            {
                View v = e as Autodesk.Revit.DB.View;

                // Only view templates are kept; ordinary views are skipped.
                if (!v.IsTemplate) continue;

                if (v.ViewType == viewType)
                {
                    retval.Add(v);
                }
            }

            return retval;
        }
        #endregion
        #region Extensible Storage

        /// <summary>
        /// Returns DataStorage by logical name.
        /// </summary>
        /// <param name="document">Revit document</param>
        /// <param name="schemaGuid">Guid of the extensible storage schema</param>
        /// <param name="name">Name of the DataStorage element</param>
        /// <returns> Filtered DataStorage</returns>
        public static DataStorage DataStorageByName(this Document document, Guid schemaGuid, string name)
        {
            // Only DataStorage elements carrying an entity of the given schema are considered.
            ExtensibleStorageFilter extensibleStorageFilter = new ExtensibleStorageFilter(schemaGuid);

            // The name match is exact and case-sensitive; the first match is returned, or null
            // when none matches.
            DataStorage datas = new FilteredElementCollector(document).OfClass(typeof(DataStorage)).
            WherePasses(extensibleStorageFilter).Where(e => name.Equals(e.Name)).FirstOrDefault() as DataStorage;

            return datas;
        }
        #endregion

        #region Group
 
		/// <summary>
		/// Retreive group members.
		/// </summary>
		/// <param name="document">Revit document</param>
		/// <param name="groupInstance">Group instance.</param>
		/// <param name="groupMembers">Group members to be returned.</param>
		/// <returns>True if successful.</returns>
		public static bool GetMembers(this Document document, Group groupInstance, ref List<Element> groupMembers)
		{
			// The caller must pass an existing list; members are appended to it, and a null list
			// returns false at once.
			if (groupMembers == null)
				return false;
			
			IList<ElementId> ids = groupInstance.GetMemberIds();
			
			foreach(ElementId id in ids)
			{
				Element elem = document.GetElement(id);
				if (elem != null)
				{
					// Nested groups are expanded recursively, so the list holds leaf members only
					// and never a group itself.
					Group subGroup = elem as Group;
					if(subGroup != null)
					{
						GetMembers(document, subGroup, ref groupMembers);
					}
					else
					{
						groupMembers.Add(elem);
					}
				}
			}
			// True means at least one element is in the list, which includes any elements the
			// caller had already put there.
			return groupMembers.Count > 0;
		}
        #endregion
    }
}
