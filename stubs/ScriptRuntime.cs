// Stand-in for the engine's script runtime libraries: UnityScript's dynamic Array and the Boo
// callable interface and equality helper that the converted scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>A list of objects; setting an index past the end grows it.</summary>
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] values)
		{
			items = new List<object>(values);
		}

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public void Push(object value)
		{
			items.Add(value);
		}

		public object Pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}
	}
}

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}
	}
}
