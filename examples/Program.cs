using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Welvidor.RevitAPI.Common;
using Welvidor.RevitAPI.Communication;
using Welvidor.RevitAPI.Communication.Interfaces;
using Welvidor.RevitAPI.Element;

namespace Example
{
    /// <summary>
    /// Does with the library what an add-in does, on the Revit stand-in.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Document doc = new Document();
            Family family = new Family(doc) { Name = "Door", Category = new Category(BuiltInCategory.OST_Doors) };
            FamilySymbol single = new FamilySymbol(doc, family) { Name = "Single" };
            FamilySymbol twin = new FamilySymbol(doc, family) { Name = "Twin" };
            doc.ActiveView = new View(doc, ViewType.FloorPlan);
            UIDocument uiDoc = new UIDocument(doc);
            UIApplication app = new UIApplication(uiDoc);

            // The stub's creation factories check for a started transaction and throw
            // InvalidOperationException when there is none, so the placements sit between Start
            // and Commit.
            using (Transaction t = new Transaction(doc, "Place doors"))
            {
                t.Start();
                FamilyInstance first = doc.NewFamilyInstance(new XYZ(0, 0, 0), single, StructuralType.NonStructural);
                FamilyInstance second = doc.NewFamilyInstance(new XYZ(3, 0, 0), twin, doc.ActiveView);
                t.Commit();
                // The document hands out ids in creation order starting from 1, so the family, the
                // two symbols and the view already hold ids 1 to 4 before either instance is
                // placed.
                Console.WriteLine("Placed instance {0} of {1} and instance {2} of {3}",
                    first.Id.IntegerValue, first.Symbol.Name, second.Id.IntegerValue, second.Symbol.Name);
            }

            List<FamilyInstance> doors = doc.FamilyInstances(BuiltInCategory.OST_Doors, "Door");
            Console.WriteLine("Found {0} instances of the family Door", doors.Count);

            uiDoc.Selection.SetSelection(doors);
            Console.WriteLine("Selected {0} elements", uiDoc.Selection.Count());

            ExternalTaskManager manager = new ExternalTaskManager("Example tasks");
            ActionTask task = new ActionTask((ITaskArgs args) => Console.WriteLine(
                "Task received \"{0}\"; its document has {1} elements selected", args.Argument, args.UiDocument.Selection.Count()));
            task.Argument = "hello from the add-in";
            manager.ExecuteTask(task);
            app.Idle();
        }
    }
}
