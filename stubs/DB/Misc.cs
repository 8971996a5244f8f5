// Stand-in for the Revit API, not the Revit host: element sets, rectangles, unit conversion,
// parameters and the enums that the library and its tests name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable
    {
        private readonly List<Element> elements = new List<Element>();

        public int Size
        {
            get { return elements.Count; }
        }

        public bool Insert(Element element)
        {
            if (elements.Contains(element))
            {
                return false;
            }

            elements.Add(element);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public Rectangle(Rectangle source) : this(source.Left, source.Top, source.Right, source.Bottom)
        {
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    public static class UnitUtils
    {
        /// <summary>
        /// The internal unit of length is the decimal foot.
        /// </summary>
        public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit)
        {
            // The display unit is ignored and every value is taken as millimetres, 304.8 to the
            // foot, unlike Revit, which converts by the unit given. For example, 609.6 gives 2.
            return value / 304.8;
        }
    }

    public class Parameter
    {
        public Parameter(Definition definition, bool isShared, Guid guid)
        {
            Definition = definition;
            IsShared = isShared;
            GUID = guid;
        }

        public bool IsShared { get; }

        public Guid GUID { get; }

        public Definition Definition { get; }
    }

    public abstract class Definition
    {
        public string Name { get; protected set; }
    }

    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name, BuiltInParameter builtInParameter)
        {
            Name = name;
            BuiltInParameter = builtInParameter;
        }

        public BuiltInParameter BuiltInParameter { get; }
    }

    /// <summary>
    /// Values here are small integers counting up from 1, unlike Revit's negative category values.
    /// Category ids in this stub come straight from them, so OST_Doors gives id 2.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = 1,
        OST_Doors,
        OST_GenericModel,
        OST_Views,
        OST_ElectricalCircuit,
        OST_DuctSystem,
        OST_PipingSystem,
        OST_DuctTerminal,
        OST_MechanicalEquipment,
        OST_DuctCurves,
        OST_DuctFitting,
        OST_DuctAccessory,
        OST_PipeCurves,
        OST_PipeFitting,
        OST_PipeAccessory,
        OST_PlumbingFixtures,
        OST_Sprinklers,
        OST_CommunicationDevices,
        OST_DataDevices,
        OST_ElectricalEquipment,
        OST_ElectricalFixtures,
        OST_FireAlarmDevices,
        OST_LightingDevices,
        OST_LightingFixtures,
        OST_NurseCallDevices,
        OST_SecurityDevices,
        OST_TelephoneDevices,
        OST_Wire,
        OST_CableTray,
        OST_CableTrayFitting,
        OST_Conduit,
        OST_ConduitFitting
    }

    public enum ViewType
    {
        FloorPlan,
        Section,
        ThreeD
    }

    public enum DisplayUnitType
    {
        DUT_MILLIMETERS
    }

    public enum ConnectorProfileType
    {
        Invalid,
        Round,
        Rectangular
    }

    public enum MEPSystemClassification
    {
        Undefined,
        SupplyAir,
        ReturnAir,
        SupplyHydronic
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_MARK = 7
    }
}
