/*
 * Pairs the active Revit UI document with an untyped, settable task argument.
 */
using Autodesk.Revit.UI;

namespace Welvidor.RevitAPI.Communication.Interfaces
{
    public interface ITaskArgs
    {
        UIDocument UiDocument { get; set; }

        object Argument { get; set; }
    }
}
