using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;


namespace Welvidor.RevitAPI.Common
{
	using Element = Autodesk.Revit.DB.Element;

	/// <summary>
	/// Description of SelectionExtension.
	/// </summary>
	public static class SelectionExtension
	{
		
		/// <summary>
		/// Adds one or more objects to selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elem">Autodesk.Revit.DB Object</param>
		public static void AddToSelection(this Selection sel, Element elem) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elem == null) throw new ArgumentNullException("elem");
			
			// Goes through the ElementId overload, which silently skips invalid ids.
			sel.AddToSelection(elem.Id);
		}
		
		/// <summary>
		/// Adds one or more objects to selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="eId">Autodesk.Revit.DB.ElementId Object</param>
		public static void AddToSelection(this Selection sel, ElementId eId) {
			if (sel == null) throw new ArgumentNullException("sel");
			
			// A null or invalid id is ignored without an exception; a duplicate id is still added
			// to the list before it is written back.
			if (eId != null && eId.IntegerValue != ElementId.InvalidElementId.IntegerValue) {
				var ids = sel.GetElementIds();
				if (ids == null)
					ids = new List<ElementId>();
				
				ids.Add(eId);
				// The whole selection is rewritten for each id, so adding n items costs n round
				// trips to the host.
				sel.SetElementIds(ids);
			}
		}
		
		/// <summary>
		/// Adds one or more objects to selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elements">Autodesk.Revit.DB.Element Object</param>
		public static void AddToSelection(this Selection sel, IEnumerable<Element> elements) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elements == null) throw new ArgumentNullException("elements");
			
			foreach (var elem in elements) {
				sel.AddToSelection(elem);
			}
		}
		
		/// <summary>
		/// Adds one or more objects to selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="ids">this Autodesk.Revit.DB.ElementId Object</param>
		public static void AddToSelection(this Selection sel, IEnumerable<ElementId> ids) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (ids == null) throw new ArgumentNullException("ids");
			
			foreach (var eId in ids) {
				sel.AddToSelection(eId);
			}
		}
		
		/// <summary>
		/// Adds selection one or more objects to selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elementSet">this Autodesk.Revit.DB.ElementId Object</param>
		public static void AddToSelection(this Selection sel, ElementSet elementSet) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elementSet == null) throw new ArgumentNullException("elementSet");
			
			foreach (Element elem in elementSet) {
				sel.AddToSelection(elem);
			}
		}
		
		/// <summary>
		/// Clears selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		public static void ClearSelection(this Selection sel) {
			if (sel == null) throw new ArgumentNullException("sel");
			
			sel.SetElementIds(new List<ElementId>());
		}
		
		/// <summary>
		/// Counts selected objects in selection collection
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <returns>number of selected objects else 0</returns>
		public static int Count(this Selection sel) {
			if (sel == null) throw new ArgumentNullException("sel");
			
			var ids = sel.GetElementIds();
			if (ids == null) return 0;
			
			return ids.Count;
		}
		
		/// <summary>
		/// returns a list of all collected elements.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="doc">this Autodesk.Revit.DB Object</param>
		/// <returns>List of collected elements.</returns>
		public static List<Element> SelectionElements(this Selection sel, Document doc) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (doc == null) throw new ArgumentNullException("doc");
			
			// GetElement runs lazily here and is forced by the List constructor; ids that do not
			// resolve in doc come back as null entries.
			var elements = from id in sel.GetElementIds() select doc. GetElement(id);
			
			return new List<Element>(elements);
		}
		
		/// <summary>
		/// returns a set of all collected elements.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="doc">this Autodesk.Revit.DB Object</param>
		/// <returns>Set of collected elements.</returns>
		public static ElementSet SelectionElementSet(this Selection sel, Document doc) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (doc == null) throw new ArgumentNullException("doc");
			
			var elementSet = new ElementSet();
			foreach(var id in sel.GetElementIds()) {
				// Ids that do not resolve in doc give null elements, and those are passed to
				// Insert as they are.
				elementSet.Insert(doc.GetElement(id));
			}
			
			return elementSet;
		}
		
		/// <summary>
		/// Checks whether this instance contains the object in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elem">this Autodesk.Revit.DB Object</param>
		/// <returns>true/false</returns>
		public static bool SelectionContains(this Selection sel, Element elem) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elem == null) throw new ArgumentNullException("elem");
			
			// Ids are compared by IntegerValue, not by reference.
			return (from id in sel.GetElementIds() where elem.Id.IntegerValue == id.IntegerValue select id).Any();
		}
		
		/// <summary>
		/// Checks whether this instance contains the object in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="eId">this Autodesk.Revit.DB Object</param>
		/// <returns>true/false</returns>
		public static bool SelectionContains(this Selection sel, ElementId eId) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (eId == null) throw new ArgumentNullException("eId");
			
			return (from id in sel.GetElementIds() where eId.IntegerValue == id.IntegerValue select id).Any();
		}
		
		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elem">this Autodesk.Revit.DB.Element Object</param>
		public static void SetSelection(this Selection sel, Element elem) {
			// Unlike the other overloads, sel is not checked here; a null sel reaches the
			// ElementId overload, which throws for "sel".
			if (elem == null) throw new ArgumentNullException("elem");
			sel.SetSelection(elem.Id);
		}

		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="eId">this Autodesk.Revit.DB.ElementId Object</param>
		public static void SetSelection(this Selection sel, ElementId eId) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (eId == null) throw new ArgumentNullException("eId");
			
			var ids = new List<ElementId>();
			ids.Add(eId);
			sel.SetElementIds(ids);
		}
		
		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elements">this Autodesk.Revit.DB.Element Object</param>
		public static void SetSelection(this Selection sel, IEnumerable<Element> elements) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elements == null) throw new ArgumentNullException("elements");
			
			// Deferred query: elem.Id is read when the ElementId overload enumerates it, so a null
			// element throws at that point.
			var ids = from elem in elements select (elem.Id);
			sel.SetSelection(ids);
		}
		
		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="ids">this Autodesk.Revit.DB.ElementId Object</param>
		public static void SetSelection(this Selection sel, IEnumerable<ElementId> ids) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (ids == null) throw new ArgumentNullException("ids");
			
			// Replaces the current selection; an empty sequence clears it.
			sel.SetElementIds(ids.ToList());
		}
		
		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="refs">this Autodesk.Revit.DB.ElementId Object</param>
		public static void SetSelection(this Selection sel, IEnumerable<Reference> refs) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (refs == null) throw new ArgumentNullException("refs");
			
			// Only the element ids are kept, so sub-element parts of a reference are lost.
			var ids = from reference in refs select (reference.ElementId);
			sel.SetSelection(ids);
		}
		
		/// <summary>
		/// Sets objects in selection collection.
		/// </summary>
		/// <param name="sel">this Autodesk.Revit.UI.Selection Object</param>
		/// <param name="elementSet">this Autodesk.Revit.DB.ElementSet Object</param>
		public static void SetSelection(this Selection sel, ElementSet elementSet) {
			if (sel == null) throw new ArgumentNullException("sel");
			if (elementSet == null) throw new ArgumentNullException("elementSet");
			
			var ids = from elem in elementSet.Cast<Element>() select (elem.Id);
			sel.SetSelection(ids);
		}
	} // SelectionExtension
} // namespace
