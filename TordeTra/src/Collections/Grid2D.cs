/*
 * Stores values sparsely on an integer grid as x-to-(y-to-value) maps, tracking the element count
 * and the inclusive min/max x and y of occupied cells. The indexer adds or overwrites on a
 * non-null value and removes on null. Removal drops emptied columns and rescans keys only when a
 * bound was touched, and an empty grid reports every bound as 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TordeTra.Collections
{
	[Serializable]
	public class Grid2D<T> : IEnumerable<KeyValuePair<Coordinates2, T>>
	{
		/// <summary>
		/// Invariant kept by RemoveValue: no inner map is left empty, so Keys.Max/Min over any
		/// remaining column always finds keys.
		/// </summary>
		private readonly Dictionary<int, Dictionary<int, T>> gridtionary = new Dictionary<int, Dictionary<int, T>>();

		public int Count
		{
			get;
			private set;
		}

		public int MinX
		{
			get;
			private set;
		}

		public int MaxX
		{
			get;
			private set;
		}

		public int MinY
		{
			get;
			private set;
		}

		public int MaxY
		{
			get;
			private set;
		}

		public T this[Coordinates2 pos]
		{
			get { return this[pos.X, pos.Y]; }
			set { this[pos.X, pos.Y] = value; }
		}

		public T this[int x, int y]
		{
			get
			{
				// A missing cell reads as default(T); use ContainsValue to tell it apart from a
				// stored default.
				return ContainsValue(x, y) ? gridtionary[x][y] : default(T);
			}
			set
			{
				if (value != null)
				{
					AddValue(x, y, value);
				}
				else
				{
					RemoveValue(x, y);
				}

				// Recounted from every column after the change, so it supersedes the decrement
				// done inside RemoveValue.
				Count = gridtionary.Values.Select(c => c.Count).Sum();
			}
		}

		public bool RemoveValue(int x, int y)
		{
			if (!gridtionary.ContainsKey(x))
			{
				return false;
			}

			var isRemoved = gridtionary[x].Remove(y);
			if (isRemoved)
			{
				Count--;
			}

			// Example: with cells (3,5) and (1,7), removing (1,7) empties column 1, so MinX
			// becomes 3, and then MaxY rescans to 5.
			if (gridtionary[x].Count == 0)
			{
				gridtionary.Remove(x);
				if (gridtionary.Count == 0)
				{
					Clear();
					return isRemoved;
				}

				if (x == MaxX)
				{
					MaxX = gridtionary.Keys.Max();
				}
				else if (x == MinX)
				{
					MinX = gridtionary.Keys.Min();
				}
			}

			if (y == MaxY)
			{
				MaxY = gridtionary.Values.Select(n => n.Keys.Max()).Max();
			}
			else if (y == MinY)
			{
				MinY = gridtionary.Values.Select(n => n.Keys.Min()).Min();
			}

			return isRemoved;
		}

		public bool RemoveValue(Coordinates2 pos)
		{
			return RemoveValue(pos.X, pos.Y);
		}

		public bool ContainsValue(int x, int y)
		{
			return gridtionary.ContainsKey(x) && gridtionary[x].ContainsKey(y);
		}

		public bool ContainsValue(Coordinates2 pos)
		{
			return ContainsValue(pos.X, pos.Y);
		}

		public void Clear()
		{
			gridtionary.Clear();
			MinX = MaxX = MinY = MaxY = 0;
			Count = 0;
		}

		public IEnumerator<KeyValuePair<Coordinates2, T>> GetEnumerator()
		{
			return gridtionary.SelectMany(xkv => xkv.Value, (xItem, yItem) => new KeyValuePair<Coordinates2, T>(new Coordinates2(xItem.Key, yItem.Key), yItem.Value)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return string.Format("Grid Count: {0} Min/Max X/Y: {1}/{2} {3}/{4}", Count, MinX, MaxX, MinY, MaxY);
		}

		private void AddValue(int x, int y, T value)
		{
			//Fill the x and y holes if they don't exist
			if (!gridtionary.ContainsKey(x))
			{
				gridtionary.Add(x, new Dictionary<int, T>());
			}

			if (gridtionary[x].ContainsKey(y))
			{
				gridtionary[x][y] = value;
			}
			else
			{
				gridtionary[x].Add(y, value);
			}

			// Count still holds the pre-insert value here, so the first cell added to an empty
			// grid sets all four bounds to its own coordinates.
			if (Count < 1)
			{
				MaxX = MinX = x;
				MaxY = MinY = y;
			}
			else
			{
				if (x > MaxX)
				{
					MaxX = x;
				}
				else if (x < MinX)
				{
					MinX = x;
				}

				if (y > MaxY)
				{
					MaxY = y;
				}
				else if (y < MinY)
				{
					MinY = y;
				}
			}
		}
	}
}
