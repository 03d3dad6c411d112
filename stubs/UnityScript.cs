// Small working replacements for UnityScript's Array (UnityScript.Lang) and Boo's
// RuntimeServices (Boo.Lang.Runtime), which no package registry serves.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Equal when both are the same or Equals says so; a destroyed Unity object equals null.</summary>
		public static bool EqualityOperator(object lhs, object rhs) => ReferenceEquals(lhs, rhs) || (lhs != null ? lhs.Equals(rhs) : rhs.Equals(lhs));
	}
}
