// Stand-in for the Revit API, not the Revit host: schemas, fields and entities of extensible
// storage. An entity keeps its values by field name.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType
    {
        Simple,
        Array,
        Map
    }

    public class Field
    {
        public Field(string fieldName, ContainerType containerType, Type valueType, Type keyType = null)
        {
            FieldName = fieldName;
            ContainerType = containerType;
            ValueType = valueType;
            KeyType = keyType;
        }

        public string FieldName { get; }

        public ContainerType ContainerType { get; }

        public Type ValueType { get; }

        public Type KeyType { get; }
    }

    public class Schema
    {
        private readonly List<Field> fields;

        /// <summary>
        /// Schemas are built here straight from a GUID and fields; Revit's Schema has no public
        /// constructor and is made through SchemaBuilder.
        /// </summary>
        public Schema(Guid guid, params Field[] fields)
        {
            GUID = guid;
            this.fields = new List<Field>(fields);
        }

        public Guid GUID { get; }

        public IList<Field> ListFields()
        {
            return new List<Field>(fields);
        }

        public Field GetField(string fieldName)
        {
            return fields.Find(f => f.FieldName == fieldName);
        }
    }

    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity()
        {
        }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        public Schema Schema { get; }

        public Guid SchemaGUID
        {
            get { return Schema == null ? Guid.Empty : Schema.GUID; }
        }

        public bool IsValid()
        {
            return Schema != null;
        }

        /// <summary>
        /// An unset simple field reads as default(T), an unset array or map as an empty one.
        /// </summary>
        public T Get<T>(Field field)
        {
            object value;
            if (values.TryGetValue(field.FieldName, out value))
            {
                return (T)value;
            }

            switch (field.ContainerType)
            {
                case ContainerType.Array:
                    return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
                case ContainerType.Map:
                    return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
                default:
                    return default(T);
            }
        }

        public void Set<T>(Field field, T value)
        {
            // Stores any value under the field name without checking it against the field's value
            // type or the entity's schema, while Revit's Entity.Set throws on such a mismatch.
            values[field.FieldName] = value;
        }

        internal Entity Copy()
        {
            Entity copy = new Entity(Schema);
            foreach (KeyValuePair<string, object> pair in values)
            {
                copy.values.Add(pair.Key, pair.Value);
            }

            return copy;
        }
    }
}
