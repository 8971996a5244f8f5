/*
 * Compares two values of one Revit extensible-storage field by the field's container type, so
 * StorageEntity writes a value only when it differs from the stored one. Equals sends simple
 * values to Object.Equals, arrays to a count check plus SequenceEqual, and maps to a key-by-key
 * check. Array and map arguments are bound at run time through dynamic, and only string-to-string
 * maps are handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Welvidor.RevitAPI.ExtStorage
{
	public class EntityFieldValueEqualityComparer : IEqualityComparer
	{
		private readonly Field field;

		public EntityFieldValueEqualityComparer(Field field)
		{
			this.field = field;
		}

		public virtual new bool Equals(object value1, object value2)
		{
			switch (field.ContainerType)
			{
				case ContainerType.Simple:
					return SimpleValuesEqual(value1, value2);
				case ContainerType.Array:
					return ArrayValuesEqual(value1, value2);
				case ContainerType.Map:
					return MapValuesEqual(value1, value2);
				default:
					throw new InvalidOperationException($"Field container type \"{field.ContainerType}\" not supported");
			}
		}

		public virtual int GetHashCode(object value)
		{
			// Every array and map value hashes to 0, which keeps hashing consistent with the
			// element-wise Equals.
			return field.ContainerType == ContainerType.Simple && value != null ? value.GetHashCode() : 0;
		}

		private bool SimpleValuesEqual(object val1, object val2)
		{
			// val1 must not be null, since the call is made on it.
			return val1.Equals(val2);
		}

		private bool ArrayValuesEqual(dynamic list1, dynamic list2)
		{
			// Different counts return false before the element walk.
			if (list1.Count != list2.Count) return false; // Check for length
			return System.Linq.Enumerable.SequenceEqual(list1, list2);
		}

		private bool MapValuesEqual(dynamic dict1, dynamic dict2)
		{
			if (dict1.Count != dict2.Count)
			{
				return false;
			}

			if (dict1 is IDictionary<string, string>)
			{
				return MapValuesEqual((IDictionary<string, string>)dict1, (IDictionary<string, string>)dict2);
			}

			throw new InvalidOperationException("Suport for this dictionary type not implemented.");
		}

		private bool MapValuesEqual(IDictionary<string, string> dict1, IDictionary<string, string> dict2)
		{
			foreach (var kv in dict1)
			{
				if (kv.Key == null) continue;
				// Because the counts already match, each dict1 key being present in dict2 with an
				// equal value means the maps are equal.
				if (!dict2.TryGetValue(kv.Key, out var val)) return false;
				if (!string.Equals(kv.Value, val)) return false;
			}

			return true;
		}
	}
}
