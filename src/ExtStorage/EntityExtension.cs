/*
 * Reads any field of an extensible-storage entity as a boxed object, so callers need not name its
 * type. GetFieldValue dispatches on the field's container type. Simple and array fields share one
 * chain of value-type checks that calls the matching typed Get, giving a scalar for simple fields
 * and an IList for array fields. Map fields support only string keys with string values. Any other
 * container, value type or map combination throws InvalidOperationException.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;

namespace Welvidor.RevitAPI.ExtStorage
{
    public static class EntityExtension
    {
        public static object GetFieldValue(this Entity entity, Field field)
        {
            if (entity == null) { throw new ArgumentNullException("entity"); }
            if (field == null) { throw new ArgumentNullException("field"); }

            // For example, an Array field whose ValueType is int goes to GetFieldValueArray and
            // comes back as an IList<int> boxed in object.
            switch (field.ContainerType)
            {
                case ContainerType.Simple:
                    return GetFieldValueSimple(entity, field);
                case ContainerType.Array:
                    return GetFieldValueArray(entity, field);
                case ContainerType.Map:
                    return GetFieldValueMap(entity, field);
                default:
                    throw new InvalidOperationException(string.Format("Unknown field container type: {0}", field.ContainerType.ToString()));
            }
        }

        private static object GetFieldValueSimple(Entity entity, Field field)
        {
            // Computed from the field itself rather than passed in, so GetFieldValueArray can
            // forward here unchanged; it is true only for array fields.
            bool isArray = field.ContainerType == ContainerType.Array;

            // The chain stops at the first exact match on the field's value type. A double field,
            // for instance, returns entity.Get<double> or, for an array field,
            // entity.Get<IList<double>>.
            if (field.ValueType == typeof(bool))
            {
                if (isArray) { return entity.Get<IList<bool>>(field); }
                else { return entity.Get<bool>(field); }
            }
            if (field.ValueType == typeof(byte))
            {
                if (isArray) { return entity.Get<IList<byte>>(field); }
                else { return entity.Get<byte>(field); }
            }
            if (field.ValueType == typeof(short))
            {
                if (isArray) { return entity.Get<IList<short>>(field); }
                else { return entity.Get<short>(field); }
            }
            if (field.ValueType == typeof(int))
            {
                if (isArray) { return entity.Get<IList<int>>(field); }
                else { return entity.Get<int>(field); }
            }
            if (field.ValueType == typeof(float))
            {
                if (isArray) { return entity.Get<IList<float>>(field); }
                else { return entity.Get<float>(field); }
            }
            if (field.ValueType == typeof(double))
            {
                if (isArray) { return entity.Get<IList<double>>(field); }
                else { return entity.Get<double>(field); }
            }
            if (field.ValueType == typeof(ElementId))
            {
                if (isArray) { return entity.Get<IList<ElementId>>(field); }
                else { return entity.Get<ElementId>(field); }
            }
            if (field.ValueType == typeof(Guid))
            {
                if (isArray) { return entity.Get<IList<Guid>>(field); }
                else { return entity.Get<Guid>(field); }
            }
            if (field.ValueType == typeof(string))
            {
                if (isArray) { return entity.Get<IList<string>>(field); }
                else { return entity.Get<string>(field); }
            }
            if (field.ValueType == typeof(XYZ))
            {
                if (isArray) { return entity.Get<IList<XYZ>>(field); }
                else { return entity.Get<XYZ>(field); }
            }
            if (field.ValueType == typeof(UV))
            {
                if (isArray) { return entity.Get<IList<UV>>(field); }
                else { return entity.Get<UV>(field); }
            }
            // Subentities come back as Entity or IList<Entity> and are not read any further here.
            if (field.ValueType == typeof(Entity))
            {
                if (isArray) { return entity.Get<IList<Entity>>(field); }
                else { return entity.Get<Entity>(field); }
            }
         
            // Reached for any value type that none of the checks above name.
            throw new InvalidOperationException(string.Format("Unknown field value type: {0}", field.ValueType.ToString()));
        }

        private static object GetFieldValueArray(Entity entity, Field field)
        {
            // Reuses the simple path, where the isArray flag picks the IList getters.
            return GetFieldValueSimple(entity, field);
        }

        private static object GetFieldValueMap(Entity entity, Field field)
        {
            // Both key and value types must be string; a map with any other key or value type
            // falls through to the exception below.
            if (field.ValueType == typeof(string) && field.KeyType == typeof(string))
            {
                return entity.Get<IDictionary<string, string>>(field);
            }

            throw new InvalidOperationException(string.Format("Unknown / unsupported map field value type: {0}", field.ValueType.ToString()));
        }
    }
}
