/*
 * Converts a Revit Rectangle from screen pixels to 96-DPI units by dividing each edge by the
 * screen's DPI factor, returning a copy and leaving the input as it is.
 */
using System;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Geometry
{
	public static class RectangleExtension
	{
		/// <summary>
		/// Get rectangle scaled to displaying resolution
		/// </summary>
		/// <param name="rectangle">rectangle</param>
		/// <returns>scaled rectangle</returns>
		public static Rectangle GetScaledRectangle(this Rectangle rectangle)
		{
			if (rectangle == null)
			{
				throw new ArgumentNullException("rectangle");
			}

			var result = new Rectangle(rectangle);

			var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
			var dpix = 1.0f;
			if (g != null)
			{
				// Example: at 144 DPI the factor is 1.5, so a Right of 300 becomes 200.
				dpix = g.DpiX/96f;
				result.Top = Convert.ToInt32(result.Top/dpix);
				result.Bottom = Convert.ToInt32(result.Bottom/dpix);
				result.Left = Convert.ToInt32(result.Left/dpix);
				result.Right = Convert.ToInt32(result.Right/dpix);
				g.Dispose();
			}

			return result;
		}
	}
}
