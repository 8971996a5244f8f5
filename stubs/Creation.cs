// Stand-in for the Revit API, not the Revit host: the factories that place family instances
// and draw detail curves. Each call needs a started transaction.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    /// <summary>
    /// Every NewFamilyInstance overload here and in Document below keeps only the symbol and
    /// ignores location, face, reference, host, level and structural type, unlike Revit, which
    /// places the instance by them. Each one throws InvalidOperationException when no transaction
    /// is started, where Revit throws its own exception type.
    /// </summary>
    public abstract class ItemFactoryBase
    {
        private readonly DB.Document document;

        internal ItemFactoryBase(DB.Document document)
        {
            this.document = document;
        }

        internal DB.Document Owner
        {
            get
            {
                document.CheckModifiable();
                return document;
            }
        }

        public FamilyInstance NewFamilyInstance(Face face, Line position, FamilySymbol symbol)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, View specView)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(Reference reference, Line position, FamilySymbol symbol)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(Face face, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host,
            StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }
    }

    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document)
        {
        }
    }

    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document)
        {
        }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level,
            StructuralType structuralType)
        {
            return new FamilyInstance(Owner, symbol);
        }

        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            return new DetailCurve(Owner, view, geometryCurve);
        }
    }
}
