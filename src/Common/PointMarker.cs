using System;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Common
{
	/// <summary>
	/// Marks points in a view.
	/// </summary>
	public class PointMarker
	{
		private View view;
		
		/// <summary>
		/// Creates an instance of object PointMarker for specific view
		/// </summary>
		/// <param name="pointView">View where points must be marked</param>
		public PointMarker(View pointView)
		{
			view = pointView;
		}
		
		/// <summary>
		/// Returns null for 3D views without drawing anything; radius_mm is in millimetres and is
		/// converted to internal units.
		/// </summary>
		public DetailCurve DrawCirle(XYZ point, double radius_mm, bool createTransaction) {
			var doc = view.Document;
			if (view.ViewType != ViewType.ThreeD) {
				using (var t = new Transaction(doc, "create circle")) {
					// When createTransaction is false, the caller must already have an open
					// transaction, because NewDetailCurve changes the document.
					if (createTransaction) t.Start();
					var r = UnitUtils.ConvertToInternalUnits(radius_mm, DisplayUnitType.DUT_MILLIMETERS);
					// The arc lies in the plane of the view passed to the constructor and is drawn there.
					var c = Arc.Create(point, r, 0, Math.PI * 2, view.RightDirection, view.UpDirection);
					var dc = doc.Create.NewDetailCurve(view, c);
					if (createTransaction) t.Commit();
					return dc;
				}
			}
			
			return null;
		}
	}
	
}
