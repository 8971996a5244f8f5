/*
 * Pairs a delegate with a value so both can be queued as one task. Execute calls the delegate with
 * the active UI document and Value as it is at run time, so Value may still be changed before the
 * task runs.
 */
#region Namespaces

using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Communication.Interfaces;

#endregion

namespace Welvidor.RevitAPI.Communication
{
    /// <summary>
    /// Generic task
    /// </summary>
    public class GenericTask<T> : IExternalTask
    {
        private Action<UIDocument,T> taskExecutionAction;
        
        public GenericTask(T param, Action<UIDocument,T> taskExecution)
        {
            this.Value = param;
            this.taskExecutionAction = taskExecution;
        }

        public T Value { get; set; }

        public void Execute(UIApplication app)
        {
            this.taskExecutionAction(app.ActiveUIDocument, Value);
        }
    }
}
