using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Welvidor.RevitAPI.Element;
using Xunit;
using static Autodesk.Revit.DB.BuiltInCategory;

namespace RevitApiHelpers.Tests
{
    public class ElementTests
    {
        /// <summary>
        /// Shared placement point and the base point of the search axes.
        /// </summary>
        private static readonly XYZ Origin = new XYZ(0, 0, 0);
        private const StructuralType NonStructural = StructuralType.NonStructural;

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NewFamilyInstanceActivatesTheSymbolAndPlacesAnInstance(bool familyDocument)
        {
            // The flag chooses a project or a family document; every overload below has to place
            // an instance in both.
            Document doc = new Document(familyDocument);
            FamilySymbol symbol = new FamilySymbol(doc, new Family(doc).In(OST_Doors));
            View view = new View(doc, ViewType.FloorPlan);
            Level level = new Level(doc);
            HostObject host = new HostObject(doc);
            Line line = Line.CreateBound(Origin, new XYZ(1, 0, 0));
            Reference reference = new Reference(host);
            List<FamilyInstance> placed = new List<FamilyInstance>();
            // All ten overloads run in one transaction on the same symbol, which starts inactive.
            using (Transaction t = new Transaction(doc, "place"))
            {
                t.Start();
                placed.Add(doc.NewFamilyInstance(new Face(), line, symbol));
                placed.Add(doc.NewFamilyInstance(line, symbol, view));
                placed.Add(doc.NewFamilyInstance(reference, line, symbol));
                placed.Add(doc.NewFamilyInstance(Origin, symbol, NonStructural));
                placed.Add(doc.NewFamilyInstance(Origin, symbol, view));
                placed.Add(doc.NewFamilyInstance(new Face(), Origin, Origin, symbol));
                placed.Add(doc.NewFamilyInstance(reference, Origin, Origin, symbol));
                placed.Add(doc.NewFamilyInstance(Origin, symbol, level, NonStructural));
                placed.Add(doc.NewFamilyInstance(Origin, symbol, host, NonStructural));
                placed.Add(doc.NewFamilyInstance(Origin, symbol, Origin, host, NonStructural));
                t.Commit();
            }

            Assert.True(symbol.IsActive);
            Assert.All(placed, instance => Assert.Same(symbol, instance.Symbol));
            // The collector must give back exactly the placed instances in placement order, so no
            // overload adds an extra instance.
            Assert.Equal(placed, new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)));
        }

        [Fact]
        public void ProjectOnlyOverloadsPlaceInAProjectAndThrowForAFamilyDocument()
        {
            // A loop instead of a theory: the project pass places two instances, and the family
            // pass expects both calls to throw ArgumentNullException.
            foreach (bool familyDocument in new[] { false, true })
            {
                Document doc = new Document(familyDocument);
                FamilySymbol symbol = new FamilySymbol(doc, new Family(doc).In(OST_Doors));
                Level level = new Level(doc);
                Line line = Line.CreateBound(Origin, new XYZ(1, 0, 0));
                using (Transaction t = new Transaction(doc, "place"))
                {
                    t.Start();
                    if (familyDocument)
                    {
                        Assert.Throws<ArgumentNullException>(() => doc.NewFamilyInstance(line, symbol, level, NonStructural));
                        Assert.Throws<ArgumentNullException>(() => doc.NewFamilyInstance(Origin, symbol, level, level, NonStructural));
                    }
                    else
                    {
                        Assert.Same(symbol, doc.NewFamilyInstance(line, symbol, level, NonStructural).Symbol);
                        Assert.Same(symbol, doc.NewFamilyInstance(Origin, symbol, level, level, NonStructural).Symbol);
                    }
                }

                // The symbol is active even in the family pass, where both placements threw, so
                // these overloads activate it before they fail; the count is 2 in a project and 0
                // in a family document.
                Assert.True(symbol.IsActive);
                Assert.Equal(familyDocument ? 0 : 2, new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).ToElements().Count);
            }
        }

        [Fact]
        public void NewFamilyInstanceChecksArgumentsBeforeActivating()
        {
            Document doc = new Document();
            // This symbol's family has no category, and each null below is rejected under its own
            // parameter name, with the symbol still left inactive.
            FamilySymbol symbol = new FamilySymbol(doc, new Family(doc));

            Assert.Equal("doc", Assert.Throws<ArgumentNullException>(() => ((Document)null).NewFamilyInstance(Origin, symbol, NonStructural)).ParamName);
            Assert.Equal("specView", Assert.Throws<ArgumentNullException>(() => doc.NewFamilyInstance(Origin, symbol, (View)null)).ParamName);
            Assert.Equal("host", Assert.Throws<ArgumentNullException>(() => doc.NewFamilyInstance(Origin, symbol, (XYZ)null, null, NonStructural)).ParamName);
            Assert.False(symbol.IsActive);
        }

        [Fact]
        public void ElementInstancesByCategoryLeaveOutTypesAndDirectShapesUnlessAllowed()
        {
            Document doc = new Document();
            // A wall type, a wall, a DirectShape and a door; only the wall and the door are plain
            // instances.
            ElementType wallType = new ElementType(doc).In(OST_Walls);
            HostObject wall = new HostObject(doc).In(OST_Walls);
            DirectShape shape = new DirectShape(doc).In(OST_Walls);
            Element door = new Element(doc).In(OST_Doors);
            List<BuiltInCategory> wallsAndDoors = new List<BuiltInCategory> { OST_Walls, OST_Doors };

            // The type is dropped in every query here, and the DirectShape comes in only with
            // true, for a single category or a list.
            Assert.Equal(new Element[] { wall }, doc.ElementInstances(OST_Walls));
            Assert.Equal(new Element[] { wall, shape }, doc.ElementInstances(OST_Walls, true));
            Assert.Equal(new Element[] { wall, door }, doc.ElementInstances(wallsAndDoors));
            Assert.Equal(new Element[] { wall, shape, door }, doc.ElementInstances(wallsAndDoors, true));
            // Elements keeps the wall type but still leaves out the DirectShape.
            Assert.Equal(new Element[] { wallType, wall }, doc.Elements(OST_Walls));
        }

        [Fact]
        public void ElementInstancesOfAViewAreOwnedByItOrVisibleInIt()
        {
            Document doc = new Document();
            View plan = new View(doc, ViewType.FloorPlan);
            View section = new View(doc, ViewType.Section);
            HostObject wall = new HostObject(doc).In(OST_Walls);
            DirectShape shape = new DirectShape(doc).In(OST_Walls);
            // note is owned by the plan; the next element is owned by the section and the type has
            // no view, so neither should appear for the plan.
            Element note = new Element(doc) { OwnerViewId = plan.Id }.In(OST_GenericModel);
            new Element(doc) { OwnerViewId = section.Id }.In(OST_GenericModel);
            new ElementType(doc).In(OST_GenericModel);

            // For one category, only elements of that category seen in the plan count; the wall
            // has no owner view and counts in the plan as well.
            Assert.Equal(new[] { note }, doc.ElementInstances(OST_GenericModel, plan.Id));
            Assert.Equal(new[] { wall, note }, doc.ElementInstances(new List<BuiltInCategory> { OST_Walls, OST_GenericModel }, plan.Id));
            // Without a category, every instance visible in the plan comes back: the wall and the
            // plan-owned note, but not the section-owned element, the type, or the DirectShape
            // unless it is asked for.
            Assert.Equal(new[] { wall, note }, doc.ElementInstances(plan.Id));
            Assert.Equal(new[] { wall, shape, note }, doc.ElementInstances(plan.Id, true));
            // A list of types keeps only instances of those classes, here the HostObject wall.
            Assert.Equal(new Element[] { wall }, doc.ElementInstances(plan.Id, new List<Type> { typeof(HostObject) }));
        }

        [Fact]
        public void ElementInstancesByPointAndByElementType()
        {
            Document doc = new Document();
            // typeA has a box around the unit cube and typeB has none; the instances point at
            // their types through SetTypeId.
            ElementType typeA = new ElementType(doc).In(OST_Walls).Box(0, 0, 0, 1, 1, 1);
            ElementType typeB = new ElementType(doc).In(OST_Walls);
            HostObject wallA = new HostObject(doc).In(OST_Walls).Box(0, 0, 0, 1, 1, 1);
            HostObject wallB = new HostObject(doc).In(OST_Walls).Box(2, 2, 2, 3, 3, 3);
            DirectShape shape = new DirectShape(doc).In(OST_Walls).Box(0, 0, 0, 1, 1, 1);
            wallA.SetTypeId(typeA.Id);
            wallB.SetTypeId(typeB.Id);
            shape.SetTypeId(typeA.Id);
            // The shared maximum corner of the unit boxes, so a point on a box's boundary counts
            // as a hit.
            XYZ corner = new XYZ(1, 1, 1);

            // The point query also returns the type element typeA, which has a box, and includes
            // the DirectShape unless false is passed.
            Assert.Equal(new Element[] { typeA, wallA, shape }, doc.ElementInstances(corner));
            Assert.Equal(new Element[] { typeA, wallA }, doc.ElementInstances(corner, false));
            // Instances of a type: only wallA, even though the DirectShape also has typeA, and not
            // wallB, whose type is typeB.
            Assert.Equal(new Element[] { wallA }, doc.ElementInstances(typeA));
        }

        [Fact]
        public void ElementInstancesIntersectingBoxesAndOutlines()
        {
            Document doc = new Document();
            View plan = new View(doc, ViewType.FloorPlan);
            View section = new View(doc, ViewType.Section);
            HostObject wall = new HostObject(doc).In(OST_Walls).Box(0, 0, 0, 1, 1, 1);
            DirectShape shape = new DirectShape(doc).In(OST_Walls).Box(0, 0, 0, 1, 1, 1);
            Element door = new Element(doc).In(OST_Doors).Box(1, 1, 1, 2, 2, 2);
            // hidden lies inside the search box but is owned by the section; the door only touches
            // the box at (1,1,1).
            Element hidden = new Element(doc) { OwnerViewId = section.Id }.In(OST_Doors).Box(0, 0, 0, 1, 1, 1);
            // A distant door that no query should return.
            new Element(doc).In(OST_Doors).Box(5, 5, 5, 6, 6, 6);
            BoundingBoxXYZ box = new BoundingBoxXYZ { Min = new XYZ(0.5, 0.5, 0.5), Max = new XYZ(1, 1, 1) };
            Outline outline = new Outline(box.Min, box.Max);
            // Minimum and maximum are swapped, so this outline is empty and every query on it
            // returns nothing.
            Outline empty = new Outline(box.Max, box.Min);

            Assert.Equal(new Element[] { wall }, doc.ElementInstancesIntersecting(box, OST_Walls));
            Assert.Equal(new Element[] { wall, shape }, doc.ElementInstancesIntersecting(box, OST_Walls, true));
            // INVALID matches every category here: the wall, the touching door and the
            // section-owned element, but not the DirectShape.
            Assert.Equal(new[] { wall, door, hidden }, doc.ElementInstancesIntersecting(box, INVALID));
            // Given a view, the section-owned element drops out.
            Assert.Equal(new[] { wall, door }, doc.ElementInstancesIntersecting(plan, box, INVALID));
            // The outline overloads find the same hits as the box for the categories given.
            Assert.Equal(new[] { door, hidden }, doc.ElementInstancesIntersecting(outline, OST_Doors));
            Assert.Equal(new[] { wall, door, hidden }, doc.ElementInstancesIntersecting(outline, new List<BuiltInCategory> { OST_Walls, OST_Doors }));
            Assert.Empty(doc.ElementInstancesIntersecting(empty, INVALID));
            Assert.Empty(doc.ElementInstancesIntersecting(empty, new List<BuiltInCategory> { OST_Walls }));
        }

        [Fact]
        public void ElementInstancesInSearchCircle()
        {
            Document doc = new Document();
            XYZ up = new XYZ(0, 0, 1);
            // low contains the vertical axis through the origin, high lies above it at z 5 to 6
            // and meets the axis only along an edge, and the two unnamed walls lie off the axis.
            HostObject low = new HostObject(doc).In(OST_Walls).Box(-1, -1, 0, 1, 1, 1);
            HostObject high = new HostObject(doc).In(OST_Walls).Box(0, 0, 5, 1, 1, 6);
            Element door = new Element(doc).In(OST_Doors).Box(-1, -1, 0, 1, 1, 1);
            new HostObject(doc).In(OST_Walls).Box(2, 2, 0, 3, 3, 1);
            new HostObject(doc).In(OST_Walls).Box(20, 20, 0, 21, 21, 1);

            // One category: candidates whose box meets the search axis, then the cylinder.
            Assert.Equal(new Element[] { low, high }, doc.ElementInstancesInSearchCircle(Origin, 1000, up, 3000, OST_Walls));
            Assert.Equal(new[] { door }, doc.ElementInstancesInSearchCircle(Origin, 1000, up, 3000, OST_Doors));
            // Added only at this point, to show that the category-list query below still leaves
            // out a DirectShape.
            new DirectShape(doc).In(OST_Walls).Box(-1, -1, 0, 1, 1, 1);
            // A category list: the same candidates, then the cylinder, with no active view needed.
            Assert.Equal(new[] { low, high, door },
                doc.ElementInstancesInSearchCircle(Origin, 1000, up, 3000, new List<BuiltInCategory> { OST_Walls, OST_Doors }));
            // A direction of mixed signs still gives a search box.
            Assert.Equal(new Element[] { low }, doc.ElementInstancesInSearchCircle(Origin, 1000, new XYZ(1, -1, 0), 3000, OST_Walls));

            // A radius of 0.2 or a length of 0 is rejected with ArgumentException, and a null
            // direction with ArgumentNullException, across the two overloads.
            Assert.Throws<ArgumentException>(() => doc.ElementInstancesInSearchCircle(Origin, 0.2, up, 3000, OST_Walls));
            Assert.Throws<ArgumentException>(() => doc.ElementInstancesInSearchCircle(Origin, 1000, up, 0, new List<BuiltInCategory> { OST_Walls }));
            Assert.Throws<ArgumentNullException>(() => doc.ElementInstancesInSearchCircle(Origin, 1000, null, 3000, OST_Walls));
        }

        [Fact]
        public void ElementTypesByNameCategoryAndClass()
        {
            Document doc = new Document();
            // Three elements named Basic in different cases, but only two of them are types; the
            // wall never comes back from ElementTypes.
            ElementType wallType = new ElementType(doc) { Name = "Basic" }.In(OST_Walls);
            MechanicalSystemType ductType = new MechanicalSystemType(doc) { Name = "basic" }.In(OST_DuctSystem);
            HostObject wall = new HostObject(doc) { Name = "Basic" }.In(OST_Walls);

            // Name matching ignores case, so BASIC finds both types.
            Assert.Equal(new[] { wallType, ductType }, doc.ElementTypes("BASIC"));
            Assert.Equal(new[] { wallType }, doc.ElementTypes(OST_Walls));
            // A class filter also matches subclasses, so MEPSystemType finds the
            // MechanicalSystemType.
            Assert.Equal(new ElementType[] { ductType }, doc.ElementTypes(typeof(MEPSystemType)));
            Assert.Equal(new ElementType[] { ductType }, doc.ElementTypes(typeof(MEPSystemType), "Basic"));
            Assert.Empty(doc.ElementTypes(typeof(MEPSystemType), "Other"));
            Assert.Equal(new[] { wallType }, doc.ElementTypes(OST_Walls, "basic"));
            Assert.Equal(new Element[] { wallType }, doc.ElementTypesCollector(OST_Walls));

            // The generic forms filter by class the same way, and ElementsCollector<ElementType>
            // takes in the subclass as well.
            Assert.Equal(new[] { wall }, doc.Elements<HostObject>());
            Assert.Equal(new Element[] { wallType, ductType }, doc.ElementsCollector<ElementType>());
            Assert.Equal(new[] { ductType }, doc.ElementTypes<MEPSystemType>());
            Assert.Equal(new[] { ductType }, doc.ElementTypes<ElementType>(OST_DuctSystem));
            Assert.Equal(new[] { wallType, ductType }, doc.ElementTypes<ElementType>("BASIC"));
            Assert.Equal(new[] { wallType }, doc.ElementTypes<ElementType>(OST_Walls, "basic"));
        }

        [Fact]
        public void FamiliesSymbolsAndTheirInstances()
        {
            Document doc = new Document();
            Family doors = new Family(doc) { Name = "Door" }.In(OST_Doors);
            // Two symbols in the door family, one in the table family, and an Empty door family
            // with no symbols; only twin is placed.
            FamilySymbol single = new FamilySymbol(doc, doors) { Name = "Single" };
            FamilySymbol twin = new FamilySymbol(doc, doors) { Name = "Twin" };
            Family tables = new Family(doc) { Name = "Table" }.In(OST_GenericModel);
            FamilySymbol round = new FamilySymbol(doc, tables) { Name = "Round" };
            new Family(doc) { Name = "Empty" }.In(OST_Doors);
            FamilyInstance placed = new FamilyInstance(doc, twin);

            // Family and symbol names ignore case, but the category must match: the door family is
            // not found under generic models.
            Assert.Same(twin, doc.FamilySymbol(OST_Doors, "door", "TWIN"));
            Assert.Null(doc.FamilySymbol(OST_GenericModel, "Door", "Twin"));
            // Without a category, the lookup goes by family and symbol names alone.
            Assert.Same(round, doc.FamilySymbol("Table", "round"));
            Assert.Equal(new[] { single, twin }, doc.FamilySymbols(OST_Doors, doors.Id));
            Assert.Equal(new[] { single, twin }, doc.FamilySymbols<FamilySymbol>(OST_Doors, "door"));
            Assert.Same(doors, doc.Family(OST_Doors, "DOOR"));
            // The family without symbols is not found by name and is not listed under doors.
            Assert.Null(doc.Family(OST_Doors, "Empty"));
            Assert.Same(tables, doc.Family("table"));
            Assert.Equal(new[] { doors }, doc.Families(OST_Doors));
            Assert.Equal(new[] { placed }, doc.FamilyInstances(OST_Doors, "Door"));
            Assert.Same(placed, doc.FamilyInstance(OST_Doors, "Door", "Twin"));
            // single has no placed instance, so the lookup by family and symbol gives null.
            Assert.Null(doc.FamilyInstance(OST_Doors, "Door", "Single"));
            Assert.Same(placed, doc.FirstInstanceOfFamily(doors));
            Assert.Null(doc.FirstInstanceOfFamily(tables));
            Assert.Same(placed, doc.FirstInstanceOfType(twin));
            Assert.Null(doc.FirstInstanceOfType(single));
        }

        [Fact]
        public void FetchElementReturnsTheElementOfTheClassAskedForElseNull()
        {
            Document doc = new Document();
            Level level = new Level(doc);

            // The element is found by integer id or by ElementId; asking for another class or an
            // unknown id gives null.
            Assert.Same(level, doc.FetchElement<Level>(level.Id.IntegerValue));
            Assert.Same(level, doc.FetchElement<Level>(level.Id));
            Assert.Null(doc.FetchElement<View>(level.Id));
            Assert.Null(doc.FetchElement<Level>(999));
        }

        [Fact]
        public void MechanicalAndPipingSystemsAndTheirTypes()
        {
            Document doc = new Document();
            // Two mechanical and two piping system types, each system tied to one type through
            // SetTypeId; otherType has no classification set.
            MechanicalSystemType supplyType = new MechanicalSystemType(doc) { Name = "Supply", SystemClassification = MEPSystemClassification.SupplyAir }.In(OST_DuctSystem);
            MechanicalSystemType returnType = new MechanicalSystemType(doc) { Name = "Return", SystemClassification = MEPSystemClassification.ReturnAir }.In(OST_DuctSystem);
            PipingSystemType waterType = new PipingSystemType(doc) { Name = "Water", SystemClassification = MEPSystemClassification.SupplyHydronic }.In(OST_PipingSystem);
            PipingSystemType otherType = new PipingSystemType(doc) { Name = "Other" }.In(OST_PipingSystem);
            MechanicalSystem supply = new MechanicalSystem(doc) { Name = "S1", SystemType = DuctSystemType.SupplyAir };
            MechanicalSystem exhaust = new MechanicalSystem(doc) { Name = "R1", SystemType = DuctSystemType.ReturnAir };
            PipingSystem water = new PipingSystem(doc) { Name = "LP CHW", SystemType = PipeSystemType.SupplyHydronic };
            PipingSystem back = new PipingSystem(doc) { Name = "Back", SystemType = PipeSystemType.ReturnHydronic };
            supply.SetTypeId(supplyType.Id);
            exhaust.SetTypeId(returnType.Id);
            water.SetTypeId(waterType.Id);
            back.SetTypeId(otherType.Id);

            Assert.Equal(new[] { supply, exhaust }, doc.MechanicalSystems());
            Assert.Equal(new[] { exhaust }, doc.MechanicalSystems(DuctSystemType.ReturnAir));
            Assert.Equal(new[] { supply }, doc.MechanicalSystems(supplyType.Id));
            Assert.Same(exhaust, doc.MechanicalSystem(DuctSystemType.ReturnAir, "R1"));
            // System names must match exactly, so r1 does not find R1, unlike type names, which
            // ignore case.
            Assert.Null(doc.MechanicalSystem(DuctSystemType.ReturnAir, "r1"));
            Assert.Same(returnType, doc.MechanicalSystemType("RETURN"));
            Assert.Equal(new[] { supplyType }, doc.MechanicalSystemTypes(MEPSystemClassification.SupplyAir));
            // Undefined acts as no filter and returns both types, although neither is classified
            // Undefined.
            Assert.Equal(new[] { supplyType, returnType }, doc.MechanicalSystemTypes(MEPSystemClassification.Undefined));
            Assert.Equal(new[] { supplyType, returnType }, doc.MechanicalSystemTypes());

            Assert.Equal(new[] { water, back }, doc.PipingSystems());
            Assert.Equal(new[] { back }, doc.PipingSystems(PipeSystemType.ReturnHydronic));
            Assert.Equal(new[] { water }, doc.PipingSystems(waterType.Id));
            Assert.Same(water, doc.PipingSystem(PipeSystemType.SupplyHydronic, "LP CHW"));
            // The name matches but the system type does not, so nothing is found.
            Assert.Null(doc.PipingSystem(PipeSystemType.ReturnHydronic, "LP CHW"));
            Assert.Same(otherType, doc.PipingSystemType("other"));
            // Supply names a mechanical type, which the piping lookup does not see.
            Assert.Null(doc.PipingSystemType("Supply"));
            Assert.Equal(new[] { waterType }, doc.PipingSystemTypes(MEPSystemClassification.SupplyHydronic));
            Assert.Equal(new[] { waterType, otherType }, doc.PipingSystemTypes(MEPSystemClassification.Undefined));
            Assert.Equal(new[] { waterType, otherType }, doc.PipingSystemTypes());
        }

        [Fact]
        public void ElectricalSystemsMepElementsAndMepSystems()
        {
            Document doc = new Document();
            // Only the first circuit has a number; the bare MEPSystem belongs to none of the three
            // kinds.
            ElectricalSystem numbered = new ElectricalSystem(doc) { CircuitNumber = "1" }.In(OST_ElectricalCircuit);
            ElectricalSystem unnumbered = new ElectricalSystem(doc).In(OST_ElectricalCircuit);
            MechanicalSystem duct = new MechanicalSystem(doc);
            PipingSystem pipe = new PipingSystem(doc);
            new MEPSystem(doc);
            HostObject ductRun = new HostObject(doc).In(OST_DuctCurves);
            HostObject conduit = new HostObject(doc).In(OST_Conduit);
            new HostObject(doc).In(OST_Walls);

            // The circuit without a number is left out here.
            Assert.Equal(new[] { numbered }, doc.ElectricalSystems());
            Assert.Equal(new[] { ductRun, conduit }, doc.MEPelementInstances());

            List<MechanicalSystem> ducts = new List<MechanicalSystem>();
            List<PipingSystem> pipes = new List<PipingSystem>();
            // The circuit list starts out holding numbered; MEPSystems appends to it rather than
            // replacing it, and it also takes in the unnumbered circuit.
            List<ElectricalSystem> circuits = new List<ElectricalSystem> { numbered };
            doc.MEPSystems(ducts, pipes, circuits);
            Assert.Equal(new[] { duct }, ducts);
            Assert.Equal(new[] { pipe }, pipes);
            Assert.Equal(new[] { numbered, numbered, unnumbered }, circuits);
        }

        [Fact]
        public void ViewInstancesLeaveOutTemplatesAndViewsWithoutAType()
        {
            Document doc = new Document();
            ElementType viewType = new ElementType(doc);
            // Local helper that makes a categorised view, template or not, with the one shared
            // view type.
            View Typed(ViewType type, bool isTemplate)
            {
                View view = new View(doc, type) { IsTemplate = isTemplate }.In(OST_Views);
                view.SetTypeId(viewType.Id);
                return view;
            }

            View plan = Typed(ViewType.FloorPlan, false);
            View section = Typed(ViewType.Section, false);
            View template = Typed(ViewType.FloorPlan, true);
            Typed(ViewType.Section, true);
            // A view with no type set, which ViewInstances must leave out.
            new View(doc, ViewType.FloorPlan).In(OST_Views);

            Assert.Equal(new[] { plan, section }, doc.ViewInstances());
            Assert.Equal(new[] { plan }, doc.ViewInstances(OST_Views, ViewType.FloorPlan));
            // Templates come only from ViewTemplateInstances, filtered by category and view type
            // in the same way.
            Assert.Equal(new[] { template }, doc.ViewTemplateInstances(OST_Views, ViewType.FloorPlan));
        }

        [Fact]
        public void DataStorageByNameNeedsTheSchemaAndTheExactName()
        {
            Document doc = new Document();
            Schema schema = new Schema(Guid.NewGuid(), new Field("Value", ContainerType.Simple, typeof(int)));
            // An earlier storage with the same name but no entity, so the lookup has to check the
            // schema as well as the name.
            new DataStorage(doc) { Name = "Settings" };
            DataStorage settings = new DataStorage(doc) { Name = "Settings" };
            settings.SetEntity(new Entity(schema));

            Assert.Same(settings, doc.DataStorageByName(schema.GUID, "Settings"));
            // The name match is case-sensitive, and an unknown schema GUID finds nothing.
            Assert.Null(doc.DataStorageByName(schema.GUID, "settings"));
            Assert.Null(doc.DataStorageByName(Guid.NewGuid(), "Settings"));
        }

        [Fact]
        public void GetMembersExpandsNestedGroups()
        {
            Document doc = new Document();
            Level a = new Level(doc), b = new Level(doc), c = new Level(doc);
            Group inner = new Group(doc, new List<ElementId> { b.Id, c.Id });
            // outer holds a level, the nested group and an id 999, which the expected result
            // leaves out.
            Group outer = new Group(doc, new List<ElementId> { a.Id, inner.Id, new ElementId(999) });
            List<Element> members = new List<Element>();
            List<Element> none = null;
            List<Element> stillEmpty = new List<Element>();

            // Members come out flattened in order, with the inner group replaced by b and c; the
            // group elements themselves are not listed.
            Assert.True(doc.GetMembers(outer, ref members));
            Assert.Equal(new Element[] { a, b, c }, members);
            // A null list passed by ref gives false, and so does a group with no members, which
            // leaves the list empty.
            Assert.False(doc.GetMembers(outer, ref none));
            Assert.False(doc.GetMembers(new Group(doc, new List<ElementId>()), ref stillEmpty));
        }

        [Fact]
        public void FamilyExtensionReadsTheSymbolsOfAFamily()
        {
            Document doc = new Document();
            Family doors = new Family(doc);
            FamilySymbol single = new FamilySymbol(doc, doors);
            FamilySymbol twin = new FamilySymbol(doc, doors);
            Family empty = new Family(doc);

            Assert.True(doors.HasSymbols());
            Assert.Equal(2, doors.SymbolCount());
            // LookupSymbol returns one of the family's symbols; which one is not checked.
            Assert.Contains(doors.LookupSymbol(), new[] { single, twin });
            List<FamilySymbol> symbols = doors.Symbols();
            Assert.Equal(2, symbols.Count);
            Assert.Contains(single, symbols);
            Assert.Contains(twin, symbols);

            Assert.False(empty.HasSymbols());
            Assert.Equal(0, empty.SymbolCount());
            Assert.Null(empty.LookupSymbol());
            Assert.Empty(empty.Symbols());
            // A null family throws ArgumentNullException rather than returning false.
            Assert.Throws<ArgumentNullException>(() => ((Family)null).HasSymbols());
        }
    }

    /// <summary>
    /// Set-up helpers for small models on the stand-in.
    /// </summary>
    internal static class Model
    {
        /// <summary>
        /// Gives the element a new category of that built-in kind and returns the same element, so
        /// it can be chained after an object initializer.
        /// </summary>
        public static T In<T>(this T element, BuiltInCategory category) where T : Element
        {
            element.Category = new Category(category);
            return element;
        }

        /// <summary>
        /// Sets the bounding box from the two corners exactly as given, with no check on their
        /// order, and returns the element for chaining.
        /// </summary>
        public static T Box<T>(this T element, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
            where T : Element
        {
            element.BoundingBox = new BoundingBoxXYZ { Min = new XYZ(minX, minY, minZ), Max = new XYZ(maxX, maxY, maxZ) };
            return element;
        }
    }
}
