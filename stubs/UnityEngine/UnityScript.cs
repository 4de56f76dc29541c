// Stand-in for UnityScript's runtime (UnityScript.Lang): only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(params object[] items) { if (items != null) this.items.AddRange(items); }

		public static implicit operator Array(System.Array builtin)
		{
			Array result = new Array();
			if (builtin != null) foreach (object item in builtin) result.items.Add(item);
			return result;
		}

		public int length => items.Count;

		public object this[int i]
		{
			get => items[i];
			set => items[i] = value;
		}

		public void Add(object value) => items.Add(value);
		public int Push(object value) { items.Add(value); return items.Count; }
		public void Clear() => items.Clear();
		public void Sort() => items.Sort((a, b) => Comparer.Default.Compare(a, b));

		public System.Array ToBuiltin(Type elementType)
		{
			System.Array result = System.Array.CreateInstance(elementType, items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				object item = items[i];
				if (item != null && !elementType.IsInstanceOfType(item)) item = Convert.ChangeType(item, elementType, CultureInfo.InvariantCulture);
				result.SetValue(item, i);
			}
			return result;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();
		public override string ToString() => string.Join(",", items);
	}
}
