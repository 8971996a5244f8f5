using System;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Creation;

using System.Collections.Generic;



namespace Welvidor.RevitAPI.Element
{
    /// <summary>
    /// Extension methods for Family.
    /// </summary>
    public static class FamilyExtension
    {
        /// <summary>
        /// Check whether a family contains any family symbols.
        /// </summary>
        /// <param name="fam">Any kind of family.</param>
        /// <returns>True if the family contains any symbols.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the argument is null.</exception>
        public static Boolean HasSymbols(this Family fam)
        {
            if (fam == null) { throw new ArgumentNullException("fam"); }

            ISet<ElementId> symbolIds = fam.GetFamilySymbolIds();

            // A null set is treated the same as an empty one, so this returns false rather than
            // throwing.
            return (symbolIds != null && symbolIds.Count > 0);
        }

        /// <summary>
        /// Provided a valid family element, a symbol is looked up from the same.
        /// </summary>
        /// <param name="fam">Revit Family element.</param>
        /// <returns>Symbol object within he family.</returns>
        public static FamilySymbol LookupSymbol(this Family fam)
        {
            if (fam == null) { throw new ArgumentNullException("fam"); }

            if (!fam.HasSymbols()) { return null; }

            // A set has no defined order, so which symbol comes first is not guaranteed to stay
            // the same between calls.
            ElementId symbolId = fam.GetFamilySymbolIds().ElementAt(0);

            // The as cast yields null if the id resolves to something that is not a FamilySymbol.
            return fam.Document.GetElement(symbolId) as FamilySymbol;
        }

        /// <summary>
        /// List all family symbols within a family.
        /// </summary>
        /// <param name="fam">Revit Family element.</param>
        /// <returns>A list of Symbol objects within the family.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the argument is null.</exception>
        public static List<FamilySymbol> Symbols(this Family fam)
        {
            if (fam == null) { throw new ArgumentNullException("fam"); }

            // An empty family returns an empty list, never null, so callers can iterate without a
            // check.
            if (!fam.HasSymbols()) { return new List<FamilySymbol>(0); }

            // Each id is looked up in the family's own document; entries can be null when the as
            // cast fails.
            IEnumerable<FamilySymbol> symbols = from id in fam.GetFamilySymbolIds()
                                                select fam.Document.GetElement(id) as FamilySymbol;

            return symbols.ToList();
        }

        /// <summary>
        /// Get the count of family symbols within a family.
        /// </summary>
        /// <param name="fam">Revit Family element.</param>
        /// <returns>The count of symbols within the specified family, or zero if there are none</returns>
        /// <exception cref="ArgumentNullException">Thrown if the argument is null.</exception>
        public static int SymbolCount(this Family fam)
        {
            if (fam == null) { throw new ArgumentNullException("fam"); }

            ISet<ElementId> symbolIds = fam.GetFamilySymbolIds();

            // A null set counts as zero symbols, matching HasSymbols.
            return (symbolIds != null && symbolIds.Count > 0) ? symbolIds.Count : 0;
        }
    }
}
