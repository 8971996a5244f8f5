/*
 * Writes extensible-storage data to an element, either only when it differs from what is already
 * stored or through a StorageEntity's own SaveTo.
 */
namespace Welvidor.RevitAPI.ExtStorage
{
    using System;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.UI.Selection;

    public static class ElementExtension
    {
        public static bool SetEntityCompare(this Element element, Entity entity)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Reads what the element already holds for the incoming entity's schema, which gives
            // the comparison its old value.
            Entity sourceEntity = element.GetEntity(entity.Schema);

            return SetEntityCompare(element, entity, sourceEntity);
        }

        public static bool SetEntityCompare(this Element element, Entity newEntity, Entity oldEntity)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Writes only when the two entities differ and returns whether it wrote, so callers
            // can skip follow-up work when nothing changed.
            if (!EntityEqualityComparer.EntitiesEqual(newEntity, oldEntity))
            {
                element.SetEntity(newEntity);
                return true;
            }
            else
                return false;
                                   
        }

        public static void SetEntity(this Element element, StorageEntity entity)
        {
            // Passes forceSet as false; the StorageEntity decides in SaveTo how that flag is used.
            SetEntity(element, entity, false);
        }

        public static void SetEntity(this Element element, StorageEntity entity, bool forceSet)
        {           
            entity.SaveTo(element, forceSet);
        }

    }
}
