#region Namespaces

using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Communication.Interfaces;

#endregion

namespace Welvidor.RevitAPI.Communication
{
    /// <summary>
    /// Task to execute an Action delegate
    /// </summary>
    public class ActionTask : IExternalTask
    {
        private Action<ITaskArgs> taskArgsExecutionAction;
        
        private Action<UIDocument> taskDocExecutionAction;

        public ActionTask(Action<ITaskArgs> taskExecution)
        {
            this.taskArgsExecutionAction = taskExecution;
        }

        public ActionTask(Action<UIDocument> taskExecution)
        {
            this.taskDocExecutionAction = taskExecution;
        }

        /// <summary>
        /// Gets and sets the argument that is forwarded to task execution
        /// </summary>
        public object Argument { get; set; }

        /// <summary>
        /// Executes the task with UI-Application as parameter
        /// </summary>
        /// <param name="app">Revit UI-Application</param>
        public void Execute(UIApplication app)
        {
            // The argument-action constructor takes precedence; a task built with a null action
            // does nothing.
            if(taskArgsExecutionAction != null)
            {
                // Argument is read when the task runs, not when it is queued, so later changes to
                // it are seen.
                TaskArgs args = new TaskArgs()
                                    {
                                        UiDocument = app.ActiveUIDocument,
                                        Argument = this.Argument
                                    };
                
                this.taskArgsExecutionAction(args);
            }
            else if(taskDocExecutionAction != null)
            {
                // ActiveUIDocument may be null when no document is open; it is passed to the
                // action unchanged.
                this.taskDocExecutionAction(app.ActiveUIDocument);
            }
                
        }
    }
}
