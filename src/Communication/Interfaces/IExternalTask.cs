/*
 * Contract for work that needs the Revit UIApplication to run.
 */
using Autodesk.Revit.UI;

namespace Welvidor.RevitAPI.Communication.Interfaces
{
	public interface IExternalTask
	{
		void Execute(UIApplication app);
	}
}
