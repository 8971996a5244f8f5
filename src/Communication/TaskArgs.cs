/*
 * Holds the active UI document and the caller's argument for a task delegate.
 */
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Communication.Interfaces;

namespace Welvidor.RevitAPI.Communication
{
    public class TaskArgs : ITaskArgs
    {
        public virtual UIDocument UiDocument { get; set; }

        public virtual object Argument { get; set; }
    }
}
