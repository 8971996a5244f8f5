/*
 * Exposes each Revit family-instance creation overload as an extension on Document, so callers
 * need not know whether they hold a project or a family document. Every method follows the same
 * path: it rejects null reference arguments with ArgumentNullException, activates the FamilySymbol
 * if it is inactive, and then calls doc.FamilyCreate when IsFamilyDocument is true and doc.Create
 * otherwise, returning the new FamilyInstance. Two overloads have no family-document route and
 * throw there instead: the curve-with-level one and the point-with-host-and-level one. Both
 * activation and creation change the document, so callers must invoke these methods inside an open
 * transaction.
 */
namespace Welvidor.RevitAPI.Element
{
    using System;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;

    /// <summary>
    /// Stateless. Each overload mirrors the parameter list of one creation-factory method, so the
    /// overload the compiler picks decides which factory overload runs. Some signatures differ only
    /// in the type of one argument, such as a trailing View versus StructuralType, and that type
    /// alone selects the method.
    /// </summary>
    public static class DocumentExtension
    {
        /// <summary>
        /// Places a line-based instance on a Face, with the Line giving its position on that face.
        /// All null checks run before activation, so a missing argument leaves the document
        /// unchanged.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc, 
            Face face, 
            Line position, 
            FamilySymbol symbol)
        {
            // Each check throws with the parameter's name. For example, calling with face null
            // reports "face", because doc is checked first and passes.
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (face == null)
            {
                throw new ArgumentNullException("face");
            }

            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            // A symbol that is not active cannot be placed, so it is activated first. An already
            // active symbol is left alone, which makes repeated calls with the same symbol cost
            // only the IsActive check.
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            // FamilyCreate is the factory for family documents and Create is the factory for
            // project documents. The same arguments go to whichever one is used.
            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(face, position, symbol);
            }
            else
            {
                return doc.Create.NewFamilyInstance(face, position, symbol);
            }
        }

        /// <summary>
        /// Line-based instance drawn in the given view, such as a detail component. All four
        /// arguments are required.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            Line line,
            FamilySymbol symbol,
            View specView)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (specView == null)
            {
                throw new ArgumentNullException("specView");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(line, symbol, specView);
            }
            else
            {
                return doc.Create.NewFamilyInstance(line, symbol, specView);
            }
        }

        /// <summary>
        /// Same as the Face overload above, but the host face is given as a Reference, which is the
        /// form a pick or geometry with computed references supplies.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            Reference reference,
            Line position,
            FamilySymbol symbol)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (reference == null)
            {
                throw new ArgumentNullException("reference");
            }

            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(reference, position, symbol);
            }
            else
            {
                return doc.Create.NewFamilyInstance(reference, position, symbol);
            }
        }

        /// <summary>
        /// Unhosted point placement. structuralType is an enum, so it has no null check; it tells
        /// the factory whether the instance is, for example, a column or non-structural.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            XYZ location,
            FamilySymbol symbol,
            StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(location, symbol, structuralType);
            }
            else
            {
                return doc.Create.NewFamilyInstance(location, symbol, structuralType);
            }
        }

        /// <summary>
        /// Point placement in a specific view. This overload and the one above differ only in the
        /// type of the last argument, View or StructuralType.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            XYZ origin,
            FamilySymbol symbol,
            View specView)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (origin == null)
            {
                throw new ArgumentNullException("origin");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (specView == null)
            {
                throw new ArgumentNullException("specView");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(origin, symbol, specView);
            }
            else
            {
                return doc.Create.NewFamilyInstance(origin, symbol, specView);
            }
        }

        /// <summary>
        /// Curve-driven placement on a level, as used for framing such as beams or braces along the
        /// curve. Level is required here.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            Curve curve,
            FamilySymbol symbol,
            Level level,
            StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (curve == null)
            {
                throw new ArgumentNullException("curve");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (level == null)
            {
                throw new ArgumentNullException("level");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            // Family documents are rejected at this point, after the symbol has been activated.
            // Only the project factory is called below.
            if (doc.IsFamilyDocument)
            {
                throw new ArgumentNullException("This Overload Does not support for Family Document");
            }

            return doc.Create.NewFamilyInstance(curve, symbol, level, structuralType);
        }

        /// <summary>
        /// Places a point instance on a face, where referenceDirection sets the instance's rotation
        /// within the face plane.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            Face face,
            XYZ location,
            XYZ referenceDirection,
            FamilySymbol symbol)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (face == null)
            {
                throw new ArgumentNullException("face");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (referenceDirection == null)
            {
                throw new ArgumentNullException("referenceDirection");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(face, location, referenceDirection, symbol);
            }
            else
            {
                return doc.Create.NewFamilyInstance(face, location, referenceDirection, symbol);
            }
        }

        /// <summary>
        /// Same as the Face, location and direction overload, with the face given as a Reference.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
                this Document doc,
                Reference reference,
                XYZ location,
                XYZ referenceDirection,
                FamilySymbol symbol)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (reference == null)
            {
                throw new ArgumentNullException("reference");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (referenceDirection == null)
            {
                throw new ArgumentNullException("referenceDirection");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(reference, location, referenceDirection, symbol);
            }
            else
            {
                return doc.Create.NewFamilyInstance(reference, location, referenceDirection, symbol);
            }
        }

        /// <summary>
        /// Point placement associated with a level. Level is required, and unlike the
        /// curve-and-level variant, this one works in both document kinds.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
                this Document doc,
                XYZ location,
                FamilySymbol symbol,
                Level level,
                StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (level == null)
            {
                throw new ArgumentNullException("level");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(location, symbol, level, structuralType);
            }
            else
            {
                return doc.Create.NewFamilyInstance(location, symbol, level, structuralType);
            }
        }

        /// <summary>
        /// Hosted point placement, for example a door or window in a wall. Host must be non-null
        /// here.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
                this Document doc,
                XYZ location,
                FamilySymbol symbol,
                Element host,
                StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(location, symbol, host, structuralType);
            }
            else
            {
                return doc.Create.NewFamilyInstance(location, symbol, host, structuralType);
            }
        }

        /// <summary>
        /// Combines host and level. The checks cover doc, location and symbol, and host and level
        /// are passed on to the factory as received.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
                this Document doc,
                XYZ location,
                FamilySymbol symbol,
                Element host,
                Level level,
                StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            // As with the curve overload, family documents get an exception instead of a factory
            // call.
            if (doc.IsFamilyDocument)
            {
                throw new ArgumentNullException("This Overload Does not support for Family Document");
            }

            return doc.Create.NewFamilyInstance(location, symbol, host, level, structuralType);
        }

        /// <summary>
        /// Hosted point placement where referenceDirection orients the instance relative to its
        /// host. Host is checked before referenceDirection, so when both are null the exception
        /// names "host".
        /// </summary>
        public static FamilyInstance NewFamilyInstance(
            this Document doc,
            XYZ location,
            FamilySymbol symbol,
            XYZ referenceDirection,
            Element host,
            StructuralType structuralType)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            if (referenceDirection == null)
            {
                throw new ArgumentNullException("referenceDirection");
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (doc.IsFamilyDocument)
            {
                return doc.FamilyCreate.NewFamilyInstance(location, symbol, referenceDirection, host, structuralType);
            }
            else
            {
                return doc.Create.NewFamilyInstance(location, symbol, referenceDirection, host, structuralType);
            }
        }
    }
}
