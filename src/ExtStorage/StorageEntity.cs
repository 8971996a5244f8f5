using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Welvidor.RevitAPI.ExtStorage
{
	using Element = Autodesk.Revit.DB.Element;

	/// <summary>
	/// Entity wraper that supports tracking changes of data
	/// </summary>
	public class StorageEntity
	{
		public Entity ApiEntity { get; private set; }
		public bool ChangesPending { get; private set; }

		/// <summary>
		/// Create new object from Revit entity
		/// </summary>
		/// <param name="entity">entity</param>
		/// <returns>extended storage entity</returns>
		public static StorageEntity FromEntity(Entity entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			return new StorageEntity
			{
				ApiEntity = entity
			};
		}

		private StorageEntity()
		{
		}

		/// <summary>
		/// Save data into targeted element
		/// </summary>
		/// <param name="targetElement">target element</param>
		public void SaveTo(Element targetElement)
		{
			SaveTo(targetElement, false);
		}

		/// <summary>
		/// Save data into targeted element
		/// </summary>
		/// <param name="targetElement">target element</param>
		/// <param name="forceSave">if true save even there is no unsaved changes</param>
		public void SaveTo(Element targetElement, bool forceSave)
		{
			// Without forceSave an unchanged entity is not written, which avoids an element edit
			// when nothing changed.
			if (forceSave || ChangesPending)
			{
				targetElement.SetEntity(ApiEntity);
				// Cleared only after SetEntity returns; if it throws, the changes stay pending.
				ChangesPending = false;
			}
		}

		/// <summary>
		/// Set new field value
		/// </summary>
		/// <typeparam name="T">value type</typeparam>
		/// <param name="fieldName">field name</param>
		/// <param name="newValue">new value</param>
		public void SetFieldValue<T>(string fieldName, T newValue)
		{
			var targetField = ApiEntity.Schema.GetField(fieldName);
			SetFieldValue(targetField, newValue);
		}

		/// <summary>
		/// Set new field value
		/// </summary>
		/// <typeparam name="T">value type</typeparam>
		/// <param name="targetField">field</param>
		/// <param name="newValue">new value</param>
		public void SetFieldValue<T>(Field targetField, T newValue)
		{
			// Setting a value equal to the stored one leaves ChangesPending untouched.
			if (ValueUpdateNeeded(targetField, newValue))
			{
				ApiEntity.Set(targetField, newValue);
				ChangesPending = true;
			}
		}

		private bool ValueUpdateNeeded(Field targetField, object newValue)
		{
			var comparer = new EntityFieldValueEqualityComparer(targetField);
			var oldValue = ApiEntity.GetFieldValue(targetField);
			// The new value comes first, so a null new value throws for simple fields instead of
			// counting as a change.
			return !comparer.Equals(newValue, oldValue);
		}
	}
}
