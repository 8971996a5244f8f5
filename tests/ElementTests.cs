using Autodesk.Revit.DB;
using Welvidor.RevitAPI.Element;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class ElementTests
    {
        [Fact]
        public void FetchElementReturnsTheElementOfTheClassAskedForElseNull()
        {
            Document doc = new Document();
            Level level = new Level(doc);

            Assert.Same(level, doc.FetchElement<Level>(level.Id.IntegerValue));
            Assert.Same(level, doc.FetchElement<Level>(level.Id));
            Assert.Null(doc.FetchElement<View>(level.Id));
            Assert.Null(doc.FetchElement<Level>(999));
        }
    }
}
