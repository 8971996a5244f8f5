/*
 * Queues tasks and runs them inside Revit's external event handler callback, where the Revit API
 * may be called. ExecuteTask enqueues a task and raises the event. Revit later calls Execute,
 * which runs the queued tasks in the order they were added. Tasks queued before that callback all
 * run in the same pass.
 */
#region Namespaces

using System.Collections.Generic;
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Communication.Interfaces;

#endregion

namespace Welvidor.RevitAPI.Communication
{
    public class ExternalTaskManager : IExternalEventHandler
    {
        private string name;
        private UIApplication uiApp;
        
        private Queue<IExternalTask> taskQueue;
        private ExternalEvent externalEvent;
        
        public ExternalTaskManager(string managerName)
        {
            this.name = managerName;
            externalEvent = ExternalEvent.Create(this);
            taskQueue = new Queue<IExternalTask>();
        }
        
        public void ExecuteTask(IExternalTask task)
        {
            taskQueue.Enqueue(task);
            externalEvent.Raise();
        }
        
        #region IExternalEventHandler implementation

        public void Execute(UIApplication app)
        {
            this.uiApp = app;
            // The loop runs until the queue is empty, so a task queued by a running task also runs
            // in this pass.
            while(taskQueue.Count > 0)
            {
                taskQueue.Dequeue().Execute(app);
            }
        }

        #endregion

        #region IExternalEventHandler implementation

        public string GetName()
        {
            return name;
        }

        #endregion
    }
}
