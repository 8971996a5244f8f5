// Stand-in for the Revit API, not the Revit host: elements, types, families and views. An
// element adds itself to its document, which hands out its id.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Category
    {
        public Category(BuiltInCategory category)
        {
            Id = new ElementId((int)category);
        }

        public ElementId Id { get; }
    }

    public class Element
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
        private ElementId typeId = ElementId.InvalidElementId;

        /// <summary>
        /// Any element built here registers itself in the document at once and needs no
        /// transaction. In Revit, elements have no public constructor and come only from API calls
        /// made inside a transaction.
        /// </summary>
        public Element(Document document)
        {
            Document = document;
            Name = string.Empty;
            OwnerViewId = ElementId.InvalidElementId;
            Id = document.Add(this);
        }

        public ElementId Id { get; }

        public string Name { get; set; }

        public Category Category { get; set; }

        public Document Document { get; }

        public ElementId OwnerViewId { get; set; }

        /// <summary>
        /// A single settable box that ignores views, unlike Revit's view-dependent
        /// get_BoundingBox(View).
        /// </summary>
        public BoundingBoxXYZ BoundingBox { get; set; }

        public ElementId GetTypeId()
        {
            return typeId;
        }

        public void SetTypeId(ElementId id)
        {
            typeId = id;
        }

        public Entity GetEntity(Schema schema)
        {
            Entity entity;
            return entities.TryGetValue(schema.GUID, out entity) ? entity.Copy() : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            entities[entity.SchemaGUID] = entity.Copy();
        }

        internal bool HasEntity(Guid schemaGuid)
        {
            return entities.ContainsKey(schemaGuid);
        }
    }

    public class ElementType : Element
    {
        public ElementType(Document document) : base(document)
        {
        }
    }

    public class Family : Element
    {
        internal readonly List<ElementId> SymbolIds = new List<ElementId>();

        public Family(Document document) : base(document)
        {
        }

        public ISet<ElementId> GetFamilySymbolIds()
        {
            return new HashSet<ElementId>(SymbolIds);
        }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document, Family family) : base(document)
        {
            Family = family;
            Category = family.Category;
            family.SymbolIds.Add(Id);
        }

        public Family Family { get; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Only a flag is set, with no transaction check, whereas Revit requires an open
        /// transaction to activate a symbol.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
        }
    }

    public class FamilyInstance : Element
    {
        public FamilyInstance(Document document, FamilySymbol symbol) : base(document)
        {
            Symbol = symbol;
            Category = symbol.Category;
            SetTypeId(symbol.Id);
        }

        public FamilySymbol Symbol { get; }
    }

    public class HostObject : Element
    {
        public HostObject(Document document) : base(document)
        {
        }
    }

    public class DirectShape : Element
    {
        public DirectShape(Document document) : base(document)
        {
        }
    }

    public class Level : Element
    {
        public Level(Document document) : base(document)
        {
        }
    }

    public class DataStorage : Element
    {
        public DataStorage(Document document) : base(document)
        {
        }
    }

    public class Group : Element
    {
        private readonly List<ElementId> memberIds;

        public Group(Document document, IList<ElementId> memberIds) : base(document)
        {
            this.memberIds = new List<ElementId>(memberIds);
        }

        public IList<ElementId> GetMemberIds()
        {
            return new List<ElementId>(memberIds);
        }
    }

    public class View : Element
    {
        public View(Document document, ViewType viewType) : base(document)
        {
            ViewType = viewType;
            RightDirection = new XYZ(1, 0, 0);
            UpDirection = new XYZ(0, 1, 0);
        }

        public ViewType ViewType { get; }

        public bool IsTemplate { get; set; }

        public XYZ RightDirection { get; }

        public XYZ UpDirection { get; }
    }

    public class DetailCurve : Element
    {
        internal DetailCurve(Document document, View view, Curve curve) : base(document)
        {
            GeometryCurve = curve;
            OwnerViewId = view.Id;
        }

        public Curve GeometryCurve { get; }
    }

    public class MEPSystem : Element
    {
        public MEPSystem(Document document) : base(document)
        {
        }
    }

    public class MEPSystemType : ElementType
    {
        public MEPSystemType(Document document) : base(document)
        {
        }

        public MEPSystemClassification SystemClassification { get; set; }
    }
}
