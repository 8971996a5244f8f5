/*
 * Checks the extensible-storage helpers: reading field values as objects, comparing whole entities
 * and single field values, and writing to a DataStorage only when something differs. Every test
 * uses one schema with a simple int, a simple string, a string array and a string-to-string map.
 * NewEntity fills every field but Title, so a test can change one field at a time or leave one
 * unset. Each storage test builds its own DataStorage over a fresh Document, so nothing written in
 * one test is seen by another.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Welvidor.RevitAPI.ExtStorage;
using Xunit;

namespace RevitApiHelpers.Tests
{
    public class ExtStorageTests
    {
        private static readonly Field Count = new Field("Count", ContainerType.Simple, typeof(int));
        private static readonly Field Title = new Field("Title", ContainerType.Simple, typeof(string));
        private static readonly Field Tags = new Field("Tags", ContainerType.Array, typeof(string));
        private static readonly Field Names = new Field("Names", ContainerType.Map, typeof(string), typeof(string));
        /// <summary>
        /// The schema Guid is new on each run; the comparer test builds a second schema with the
        /// same four fields but another Guid to show that matching field layouts alone do not make
        /// entities equal.
        /// </summary>
        private static readonly Schema Settings = new Schema(Guid.NewGuid(), Count, Title, Tags, Names);

        /// <summary>
        /// Title is left unset on purpose: the read test expects null for it, and the comparer test
        /// sets it on one side only.
        /// </summary>
        private static Entity NewEntity(int count, string tag, string name)
        {
            Entity entity = new Entity(Settings);
            entity.Set(Count, count);
            // Array and map fields are written through IList and IDictionary, so the type argument
            // is given explicitly rather than inferred from List or Dictionary.
            entity.Set<IList<string>>(Tags, new List<string> { tag });
            entity.Set<IDictionary<string, string>>(Names, Map(name));
            return entity;
        }

        private static Dictionary<string, string> Map(string value)
        {
            return new Dictionary<string, string> { { "key", value } };
        }

        [Fact]
        public void GetFieldValueReadsSimpleArrayAndStringMapFields()
        {
            Entity entity = NewEntity(3, "a", "v");

            // GetFieldValue returns object, so the int comes back boxed and is compared as 3.
            Assert.Equal(3, entity.GetFieldValue(Count));
            Assert.Null(entity.GetFieldValue(Title));
            Assert.Equal(new[] { "a" }, (IList<string>)entity.GetFieldValue(Tags));
            Assert.Equal(Map("v"), (IDictionary<string, string>)entity.GetFieldValue(Names));
            // A map keyed by int and a simple DateTime field are both expected to throw
            // InvalidOperationException, limiting the reader to the types checked above.
            Assert.Throws<InvalidOperationException>(() => entity.GetFieldValue(new Field("Ids", ContainerType.Map, typeof(int), typeof(string))));
            Assert.Throws<InvalidOperationException>(() => entity.GetFieldValue(new Field("Date", ContainerType.Simple, typeof(DateTime))));
        }

        [Fact]
        public void EntitiesCompareBySchemaThenFieldByField()
        {
            EntityEqualityComparer comparer = new EntityEqualityComparer();
            Entity titled = NewEntity(3, "a", "v");
            titled.Set(Title, "t");

            // Two entities without a schema are equal, but one without and one with a schema are
            // not.
            Assert.True(comparer.Equals(new Entity(), new Entity()));
            Assert.False(comparer.Equals(new Entity(), new Entity(Settings)));
            Assert.False(comparer.Equals(new Entity(Settings), new Entity(new Schema(Guid.NewGuid(), Count, Title, Tags, Names))));
            Assert.True(comparer.Equals(NewEntity(3, "a", "v"), NewEntity(3, "a", "v")));
            // Entities that differ in every field they set still hash alike, so the hash does not
            // depend on those field values and Equals must find the difference.
            Assert.Equal(comparer.GetHashCode(NewEntity(3, "a", "v")), comparer.GetHashCode(NewEntity(4, "b", "w")));
            Assert.False(comparer.Equals(NewEntity(3, "a", "v"), NewEntity(4, "a", "v")));
            Assert.False(comparer.Equals(NewEntity(3, "a", "v"), NewEntity(3, "b", "v")));
            Assert.False(comparer.Equals(NewEntity(3, "a", "v"), NewEntity(3, "a", "w")));
            // An unset Title on one side against "t" on the other counts as a difference.
            Assert.False(comparer.Equals(NewEntity(3, "a", "v"), titled));
        }

        [Fact]
        public void FieldValuesCompareByContainerType()
        {
            EntityFieldValueEqualityComparer simple = new EntityFieldValueEqualityComparer(Count);
            EntityFieldValueEqualityComparer arrays = new EntityFieldValueEqualityComparer(Tags);
            EntityFieldValueEqualityComparer maps = new EntityFieldValueEqualityComparer(Names);

            Assert.True(simple.Equals(3, 3));
            Assert.False(simple.Equals(3, 4));
            Assert.True(arrays.Equals(new List<string> { "a", "b" }, new List<string> { "a", "b" }));
            // Array comparison is order-sensitive: the same items in another order are unequal.
            Assert.False(arrays.Equals(new List<string> { "a", "b" }, new List<string> { "b", "a" }));
            Assert.False(arrays.Equals(new List<string> { "a" }, new List<string> { "a", "b" }));
            Assert.True(maps.Equals(Map("v"), Map("v")));
            Assert.False(maps.Equals(Map("v"), Map("w")));
            Assert.False(maps.Equals(Map("v"), new Dictionary<string, string> { { "other", "v" } }));
            Assert.False(maps.Equals(Map("v"), new Dictionary<string, string>()));
            // A map of int to int is expected to throw for a string-valued map field rather than
            // return false.
            Assert.Throws<InvalidOperationException>(() => maps.Equals(new Dictionary<int, int> { { 1, 1 } }, new Dictionary<int, int> { { 1, 1 } }));
        }

        [Fact]
        public void SetEntityCompareWritesOnlyWhenTheEntityDiffers()
        {
            DataStorage storage = new DataStorage(new Document());
            Entity entity = NewEntity(3, "a", "v");

            // True means the entity was written; the read-back confirms Count 3 reached storage.
            Assert.True(storage.SetEntityCompare(entity));
            Assert.Equal(3, storage.GetEntity(Settings).Get<int>(Count));
            Assert.False(storage.SetEntityCompare(entity));
            entity.Set(Count, 4);
            // Storage still holds 3 while the entity holds 4, yet passing the entity twice returns
            // false and writes nothing, so this overload decides from its two arguments, not from
            // what is stored.
            Assert.False(storage.SetEntityCompare(entity, entity));
            Assert.Equal(3, storage.GetEntity(Settings).Get<int>(Count));
            Assert.True(storage.SetEntityCompare(entity));
            Assert.Equal(4, storage.GetEntity(Settings).Get<int>(Count));
        }

        [Fact]
        public void StorageEntitySavesOnlyPendingChangesUnlessForced()
        {
            DataStorage storage = new DataStorage(new Document());
            StorageEntity entity = StorageEntity.FromEntity(new Entity(Settings));

            // Writing 0 into a fresh entity's Count does not mark a pending change.
            entity.SetFieldValue("Count", 0);
            Assert.False(entity.ChangesPending);
            // With nothing pending, an unforced save writes nothing and the stored entity stays
            // invalid.
            entity.SaveTo(storage);
            Assert.False(storage.GetEntity(Settings).IsValid());
            entity.SaveTo(storage, true);
            Assert.True(storage.GetEntity(Settings).IsValid());

            // Both setters count as changes: one takes the field name, the other the Field.
            entity.SetFieldValue("Count", 5);
            entity.SetFieldValue<IList<string>>(Tags, new List<string> { "a" });
            Assert.True(entity.ChangesPending);
            // Saving through DataStorage.SetEntity also clears ChangesPending.
            storage.SetEntity(entity);
            Assert.False(entity.ChangesPending);
            Assert.Equal(5, storage.GetEntity(Settings).Get<int>(Count));
            Assert.Equal(new[] { "a" }, storage.GetEntity(Settings).Get<IList<string>>(Tags));
        }
    }
}
