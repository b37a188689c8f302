// Stand-in for the UnityScript runtime (UnityScript.Lang.Array): not the vendor's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// JavaScript-style dynamic array: a list of objects.
	public class Array
	{
		List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
			set
			{
				// resize: pad with null or cut the tail
				if (value < items.Count) items.RemoveRange(value, items.Count - value);
				while (items.Count < value) items.Add(null);
			}
		}

		/// <summary>
		/// This indexer is read-only, unlike the UnityScript Array indexer, which also sets
		/// elements.
		/// </summary>
		public object this[int index] { get { return items[index]; } }

		public void Add(object value) { items.Add(value); }

		public void Push(object value) { items.Add(value); }

		// Removes and returns the first element (null when empty).
		public object Shift()
		{
			if (items.Count == 0) return null;
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void Clear() { items.Clear(); }
	}
}
