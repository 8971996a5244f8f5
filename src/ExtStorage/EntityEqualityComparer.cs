/*
 * Compares extensible-storage entities by value for use with hashed collections or anything taking
 * an IEqualityComparer. Two entities are equal when both are invalid, or when they share a schema
 * GUID and every field of that schema holds equal values.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Collections.Generic;

namespace Welvidor.RevitAPI.ExtStorage
{
    public class EntityEqualityComparer : IEqualityComparer<Entity>
    {
        public static bool EntitiesEqual(Entity entity1, Entity entity2)
        {
            // Two invalid entities count as equal, which matches the hash of zero that GetHashCode
            // gives every invalid entity.
            if (!entity1.IsValid() && !entity2.IsValid())
            {
                return true;
            }
            else if (!entity1.IsValid() || !entity2.IsValid())
            {
                return false;
            }
            else
            {
                if (!entity1.SchemaGUID.Equals(entity2.SchemaGUID))
                {
                    return false;
                }
                    
                // Fields come from the first entity's schema only; the GUID check above guarantees
                // both entities use that schema.
                foreach (Field field in entity1.Schema.ListFields())
                {
                    object value1 = entity1.GetFieldValue(field);
                    object value2 = entity2.GetFieldValue(field);
                    
                    if (value1 == null && value2 == null) 
                    { 
                        continue; 
                    }
                    else if (value1 == null || value2 == null)
                    {
                        return false;
                    }

                    // Both values are non-null here and are compared by a comparer constructed
                    // with this field.
                    EntityFieldValueEqualityComparer valueComparer = new EntityFieldValueEqualityComparer(field);
                    bool same = valueComparer.Equals(value1, value2);
                    if (!same)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool Equals(Entity entity1, Entity entity2)
        {
            return EntitiesEqual(entity1, entity2);
        }

        public int GetHashCode(Entity entity)
        {
            if (entity == null || !entity.IsValid())
            {
                return 0;
            }

            // Hashing only the schema GUID keeps hashes consistent with Equals, since equal
            // entities always share a schema.
            return entity.SchemaGUID.GetHashCode();
        }
    }
}
