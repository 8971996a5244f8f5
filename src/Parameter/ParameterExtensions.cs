/*
 * Builds a string key for a parameter: the GUID when shared, the BuiltInParameter as an integer
 * when built in, else the definition name.
 */
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Parameter
{
	public static class ParameterExtensions
	{
		/// <summary>
		///  Global unique identifier of a parameter
		/// </summary>
		/// <param name="p">parameter</param>
		/// <returns>identifier string</returns>
		public static string Identifier(this Autodesk.Revit.DB.Parameter p)
		{
			if (p.IsShared)
			{
				return p.GUID.ToString();
			}

			if (p.IsBuiltIn())
			{
				return ((InternalDefinition) p.Definition).BuiltInParameter.ToString("D");
			}

			return p.Definition.Name;
		}

		public static bool IsBuiltIn(this Autodesk.Revit.DB.Parameter p)
		{
			// A Definition that is not an InternalDefinition throws InvalidCastException here.
			return !(((InternalDefinition) p.Definition).BuiltInParameter == BuiltInParameter.INVALID);
		}
	}
}
