// Stand-in for the Revit API, not the Revit host: the UI document and application, and the
// external events that the host runs when it is idle.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection();
        }

        public Document Document { get; }

        public Selection.Selection Selection { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument)
        {
            ActiveUIDocument = activeUIDocument;
        }

        public UIDocument ActiveUIDocument { get; }

        /// <summary>
        /// What the host does when idle: runs the handler of each raised external event, once per
        /// raise.
        /// </summary>
        public void Idle()
        {
            foreach (ExternalEvent raised in ExternalEvent.TakeRaised())
            {
                raised.Handler.Execute(this);
            }
        }
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);

        string GetName();
    }

    /// <summary>
    /// Holds only Accepted and Pending; Revit's ExternalEventRequest also has Denied and TimedOut,
    /// which Raise in this stub never returns.
    /// </summary>
    public enum ExternalEventRequest
    {
        Accepted,
        Pending
    }

    public class ExternalEvent
    {
        private static readonly List<ExternalEvent> raisedEvents = new List<ExternalEvent>();

        private ExternalEvent(IExternalEventHandler handler)
        {
            Handler = handler;
        }

        internal IExternalEventHandler Handler { get; }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            return new ExternalEvent(handler);
        }

        public ExternalEventRequest Raise()
        {
            lock (raisedEvents)
            {
                if (raisedEvents.Contains(this))
                {
                    return ExternalEventRequest.Pending;
                }

                raisedEvents.Add(this);
                return ExternalEventRequest.Accepted;
            }
        }

        internal static List<ExternalEvent> TakeRaised()
        {
            lock (raisedEvents)
            {
                List<ExternalEvent> taken = new List<ExternalEvent>(raisedEvents);
                raisedEvents.Clear();
                return taken;
            }
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private List<ElementId> ids = new List<ElementId>();

        internal Selection()
        {
        }

        public ICollection<ElementId> GetElementIds()
        {
            return new List<ElementId>(ids);
        }

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            ids = new List<ElementId>(elementIds);
        }
    }
}
