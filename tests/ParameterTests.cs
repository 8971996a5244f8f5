/*
 * Checks that Identifier returns the Guid text for a parameter built with a Guid and true, the
 * built-in enum's integer as text for a built-in definition, and otherwise the definition name.
 * IsBuiltIn is true only when the definition carries a BuiltInParameter other than INVALID.
 */
using System;
using Autodesk.Revit.DB;
using Welvidor.RevitAPI.Parameter;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void IdentifierIsTheGuidTheBuiltInNumberOrTheName()
        {
            Guid guid = Guid.NewGuid();
            Parameter shared = new Parameter(new InternalDefinition("Shared", BuiltInParameter.INVALID), true, guid);
            Parameter builtIn = new Parameter(new InternalDefinition("Mark", BuiltInParameter.ALL_MODEL_MARK), false, Guid.Empty);
            Parameter plain = new Parameter(new InternalDefinition("Width", BuiltInParameter.INVALID), false, Guid.Empty);

            Assert.Equal(guid.ToString(), shared.Identifier());
            Assert.Equal(((int)BuiltInParameter.ALL_MODEL_MARK).ToString(), builtIn.Identifier());
            Assert.Equal("Width", plain.Identifier());
            Assert.True(builtIn.IsBuiltIn());
            Assert.False(plain.IsBuiltIn());
        }
    }
}
