using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Communication;
using Welvidor.RevitAPI.Communication.Interfaces;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class CommunicationTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with its own document
        /// and an empty ran list.
        /// </summary>
        private readonly UIDocument uiDocument = new UIDocument(new Document());
        private readonly List<string> ran = new List<string>();

        [Fact]
        public void QueuedTasksRunWhenTheHostRunsTheRaisedEvent()
        {
            UIApplication app = new UIApplication(uiDocument);
            ExternalTaskManager manager = new ExternalTaskManager("tasks");
            ActionTask withArgs = new ActionTask((ITaskArgs args) => ran.Add("args " + args.Argument + " " + (args.UiDocument == uiDocument)));
            GenericTask<int> generic = new GenericTask<int>(1, (doc, value) => ran.Add("generic " + value + " " + (doc == uiDocument)));

            withArgs.Argument = "queued";
            manager.ExecuteTask(withArgs);
            manager.ExecuteTask(new ActionTask((UIDocument doc) => ran.Add("doc " + (doc == uiDocument))));
            manager.ExecuteTask(generic);
            // Changed after queuing but before the run; the output shows the tasks read these
            // values only when they run.
            withArgs.Argument = "changed";
            generic.Value = 2;
            Assert.Empty(ran);

            app.Idle();
            Assert.Equal(new[] { "args changed True", "doc True", "generic 2 True" }, ran);
            // A second idle adds nothing, because the first run drained the queue and nothing
            // raised the event again.
            app.Idle();
            Assert.Equal(3, ran.Count);
        }

        [Fact]
        public void AFailingTaskLeavesTheRestForTheNextRaise()
        {
            UIApplication app = new UIApplication(uiDocument);
            ExternalTaskManager manager = new ExternalTaskManager("tasks");

            manager.ExecuteTask(new ActionTask((UIDocument doc) => { throw new InvalidOperationException("task failed"); }));
            manager.ExecuteTask(new ActionTask((UIDocument doc) => ran.Add("second")));
            // The first task's exception escapes Idle, and the second task stays queued without
            // running.
            Assert.Throws<InvalidOperationException>(() => app.Idle());
            Assert.Empty(ran);

            // Queuing a third task raises the event again, and that run takes the leftover second
            // task first.
            manager.ExecuteTask(new ActionTask((UIDocument doc) => ran.Add("third")));
            app.Idle();
            Assert.Equal(new[] { "second", "third" }, ran);
        }
    }
}
