// Stand-in for the Revit API, not the Revit host: electrical, mechanical and piping systems.
namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// Only NonStructural is defined, while Revit's enum also has structural kinds such as Beam and
    /// Column.
    /// </summary>
    public enum StructuralType
    {
        NonStructural
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalSystem : MEPSystem
    {
        public ElectricalSystem(Document document) : base(document)
        {
        }

        public string CircuitNumber { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType
    {
        SupplyAir,
        ReturnAir
    }

    public class MechanicalSystem : MEPSystem
    {
        public MechanicalSystem(Document document) : base(document)
        {
        }

        public DuctSystemType SystemType { get; set; }
    }

    public class MechanicalSystemType : MEPSystemType
    {
        public MechanicalSystemType(Document document) : base(document)
        {
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType
    {
        SupplyHydronic,
        ReturnHydronic
    }

    public class PipingSystem : MEPSystem
    {
        public PipingSystem(Document document) : base(document)
        {
        }

        public PipeSystemType SystemType { get; set; }
    }

    public class PipingSystemType : MEPSystemType
    {
        public PipingSystemType(Document document) : base(document)
        {
        }
    }
}
