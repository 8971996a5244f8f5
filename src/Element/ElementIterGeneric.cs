using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Welvidor.RevitAPI.Element
{
    using Element = Autodesk.Revit.DB.Element;

    /// <summary>
    /// This class is for finding Revit Element (retrieving iterator) search by Element name and Element Type.
    /// Revit API Helper methods for Finding & iterating Elements In A Revit Document.
    /// getting Revit element from Document based on C# Generic TYPE.
    /// </summary>
    public static partial class ElementIterGeneric
    {
        #region Element name Filter and Element Type & Category Filter

        #region FilteredElementCollector

        /// <summary>
        /// This method find the Elements from the document provided.
        /// It returns generic list object of Type Element.
        /// </summary>
        /// <typeparam name="T">Element Type parameter to search</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <returns>List of elements found</returns>
        public static List<T> Elements<T>(this Document document)
          where T : Element
        {
            // The collector filters by class only, so instance elements and type elements of class
            // T are both returned.
            FilteredElementCollector _collection = ElementsCollector<T>(document);

            // ToElements walks the whole collector once; an empty document gives an empty list,
            // never null.
            IList<Element> _collectionList = _collection.ToElements();

            List<T> _newList = new List<T>();

            foreach (Element e in _collectionList)
            {
                // The cast cannot fail because OfClass(typeof(T)) admits only elements of class T;
                // Revit rejects some classes in OfClass, which then throws before this point.
                _newList.Add((T)e);
            }

            return _newList;
        }


        /// <summary>
        /// This method returns FilteredElementCollector
        /// of elements found in the document provided.
        /// </summary>
        /// <typeparam name="T">Element Type parameter to search</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <returns>FilteredElementCollector Iterator of element class</returns>
        public static FilteredElementCollector ElementsCollector<T>(this Document document)
          where T : Element
        {
            FilteredElementCollector _collection = new FilteredElementCollector(document);

            // OfClass replaces nothing; it narrows the same collector, so the returned object is
            // ready to chain further filters.
            _collection = _collection.OfClass(typeof(T));

            return _collection;
        }

        #endregion

        #region FilteredElementCollector based on element types

        /// <summary>
        /// This method returns generic list of element types found 
        /// in the document provided.
        /// </summary>
        /// <typeparam name="T">Element Type parameter to search</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <returns>Enumerator list of element types</returns>
        public static List<T> ElementTypes<T>(this Document document)
          where T : ElementType
        {
            FilteredElementCollector _collection = ElementsCollector<T>(document);

            // Any T here derives from ElementType, so every element the class filter admits is
            // already a type element.
            IList<Element> _collectionList = _collection.ToElements();

            List<T> _newList = new List<T>();

            foreach (Element e in _collectionList)
            {
                _newList.Add((T)e);
            }

            return _newList;
        }


        /// <summary>
        /// This method returns generic list of element types 
        /// found in the document provided.
        /// </summary>
        /// <typeparam name="T">Element Type parameter to search</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <param name="category">Category to find</param>
        /// <returns>Enumerator list of element types</returns>
        public static List<T> ElementTypes<T>(this Document document, BuiltInCategory category)
          where T : ElementType
        {
            // The category filter comes first and the class filter is added after it; both must
            // pass, so the result is the intersection.
            FilteredElementCollector _collection = ElementIter.ElementTypesCollector(document, category);

            _collection = _collection.OfClass(typeof(T));

            IList<Element> _collectionList = _collection.ToElements();

            List<T> _newList = new List<T>();

            foreach (Element e in _collectionList)
            {
                _newList.Add((T)e);
            }

            return _newList;
        }

        #endregion

        #region FilteredElementCollector based on element type names

        /// <summary>
        /// This method returns an enumerator list of element types 
        /// with the given name (case-insensitive) found in the document provided.
        /// </summary>
        /// <typeparam name="T">Element Type parameterLook for as the name suggests</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <param name="elementTypeName">Name of the element type</param>
        /// <returns>Enumerator list of element types</returns>
        public static List<T> ElementTypes<T>(this Document document, string elementTypeName)
          where T : ElementType
        {
            // Only type elements pass, which keeps the name match away from instances that share a
            // class with T.
            ElementIsElementTypeFilter typeFilter = new ElementIsElementTypeFilter();

            FilteredElementCollector _collection = ElementsCollector<T>(document);

            _collection.WherePasses(typeFilter);

            IList<Element> _collectionList = _collection.ToElements();

            List<T> _newList = new List<T>();

            foreach (Element e in _collectionList)
            {
                T t = (T)e;

                // Matching ignores case under ordinal rules, so "Wall 1" and "WALL 1" both match;
                // a null name argument never matches and throws nothing here.
                if (t.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    _newList.Add(t);
                }
            }

            return _newList;
        }


        /// <summary>
        /// This method returns an enumerator list of element types 
        /// with the given name (case-insensitive) found in the document provided.
        /// </summary>
        /// <typeparam name="T">Element Type parameter to search</typeparam>
        /// <param name="document">Revit Document to search in</param>
        /// <param name="category">Element category</param>
        /// <param name="elementTypeName">Name of the element type</param>
        /// <returns>Enumerator list of element types</returns>
        public static List<T> ElementTypes<T>(this Document document, BuiltInCategory category, string elementTypeName)
          where T : ElementType
        {
            // This reuses the category overload, so the same class and category rules apply before
            // the name test.
            List<T> _elementTypeList = document.ElementTypes<T>(category);

            List<T> _newList = new List<T>();

            foreach (T t in _elementTypeList)
            {
                if (t.Name.Equals(elementTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    _newList.Add(t);
                }
            }

            return _newList;
        }


        /// <summary>
        /// Filtering and returning enumerator list of FamilySymbols with an expected family name.
        /// </summary>
        /// <typeparam name="T">Instance type of FamilySymbol</typeparam>
        /// <param name="document">Docuemnt where search has to be performed</param>
        /// <param name="category">Expected category of FamilySymbol</param>
        /// <param name="familyName">Expected name of the family of the FamilySymbol</param>
        /// <returns>Enumerator list of family symbols</returns>
        public static List<T> FamilySymbols<T>(this Document document,
          BuiltInCategory category, string familyName)
          where T : FamilySymbol
        {
            // The filter uses FamilySymbol rather than T, so symbols of another class are skipped
            // below.
            ElementClassFilter classFilter = new ElementClassFilter(typeof(FamilySymbol));

            FilteredElementCollector _collection = new FilteredElementCollector(document);

            _collection.OfCategory(category);

            _collection.WherePasses(classFilter);

            IList<Element> _collectionList = _collection.ToElements();

            List<T> _newList = new List<T>();

            foreach (Element e in _collectionList)
            {
                T t = e as T;

                // The match is on the owning family's name, not the symbol's own name; every
                // symbol of that family in the category is returned.
                if (t != null && t.Family.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase))
                {
                    _newList.Add(t);
                }
            }

            return _newList;
        }

        /// <summary>
        /// Extension method for Document, to fetch element object,
        /// based on the Generic Type and Element ID provided.
        /// </summary>
        /// <typeparam name="T">Revit Element Tyoe</typeparam>
        /// <param name="document">Revit Document</param>
        /// <param name="id">A valid primitive Element Id</param>
        /// <returns>Revit Element object to the type specified</returns>
        public static T FetchElement<T>(this Document document, int id)
          where T : Element
        {
            // The int is wrapped as an ElementId and passed to the ElementId overload, so its
            // rules for missing or mismatched elements apply.
            return FetchElement<T>(document, new ElementId(id));
        }

        /// <summary>
        /// Extension method for Document, to fetch element object,
        /// based on the Generic Type and Element ID provided.
        /// </summary>
        /// <typeparam name="T">Revit Element Type</typeparam>
        /// <param name="document">Revit Document</param>
        /// <param name="id">Element Id</param>
        /// <returns>Revit Element object to the type specified, or null when the id is absent
        /// or the element is not a T</returns>
        public static T FetchElement<T>(this Document document, ElementId id)
          where T : Element
        {
            return document.GetElement(id) as T;
        }
        #endregion

        #endregion
    }
}
