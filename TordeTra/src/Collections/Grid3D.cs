/*
 * Extends the sparse grid to three dimensions by mapping each x to a Grid2D that holds that
 * slice's (y, z) cells, and tracks the count plus min/max x, y and z. Reads, writes, contains
 * checks and removals route through the slice for x. Empty slices are dropped, and when the last
 * one goes every bound resets to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TordeTra.Collections
{
	[Serializable]
	public class Grid3D<T> : IEnumerable<KeyValuePair<Coordinates3, T>>
	{
		/// <summary>
		/// Inside each slice, the Grid2D's X axis holds this grid's y and its Y axis holds z, so
		/// its MinX/MaxX are y bounds and its MinY/MaxY are z bounds.
		/// </summary>
		private readonly Dictionary<int, Grid2D<T>> gridtionary = new Dictionary<int, Grid2D<T>>();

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

		public int MinZ
		{
			get;
			private set;
		}

		public int MaxZ
		{
			get;
			private set;
		}

		public T this[Coordinates3 pos]
		{
			get { return this[pos.X, pos.Y, pos.Z]; }
			set { this[pos.X, pos.Y, pos.Z] = value; }
		}

		public T this[int x, int y, int z]
		{
			get
			{
				// Delegates to the slice, which itself returns default(T) for a missing (y, z).
				return gridtionary.ContainsKey(x) ? gridtionary[x][y, z] : default(T);
			}
			set
			{
				if (value != null)
				{
					AddValue(x, y, z, value);
				}
				else
				{
					RemoveValue(x, y, z);
				}

				// Recomputed as the sum of the slice counts after the add or remove.
				Count = gridtionary.Values.Select(c => c.Count).Sum();
			}
		}

		public bool RemoveValue(int x, int y, int z)
		{
			if (!gridtionary.ContainsKey(x))
			{
				return false;
			}

			var isRemoved = gridtionary[x].RemoveValue(y, z);
			if (isRemoved)
			{
				Count--;
			}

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

			// Rescans y and z from the slices' own tracked bounds rather than from individual
			// cells; e.g. slices whose y ranges are 2..4 and 1..6 give MaxY 6.
			if (y == MaxY)
			{
				MaxY = gridtionary.Values.Select(n => n.MaxX).Max();
			}
			else if (y == MinY)
			{
				MinY = gridtionary.Values.Select(n => n.MinX).Min();
			}

			if (z == MaxZ)
			{
				MaxZ = gridtionary.Values.Select(n => n.MaxY).Max();
			}
			else if (z == MinZ)
			{
				MinZ = gridtionary.Values.Select(n => n.MinY).Min();
			}

			return isRemoved;
		}

		public bool RemoveValue(Coordinates3 pos)
		{
			return RemoveValue(pos.X, pos.Y, pos.Z);
		}

		public bool ContainsValue(int x, int y, int z)
		{
			return gridtionary.ContainsKey(x) && gridtionary[x].ContainsValue(y, z);
		}

		public bool ContainsValue(Coordinates3 pos)
		{
			return ContainsValue(pos.X, pos.Y, pos.Z);
		}

		public void Clear()
		{
			gridtionary.Clear();
			MinX = MaxX = MinY = MaxY = MinZ = MaxZ = 0;
			Count = 0;
		}

		public IEnumerator<KeyValuePair<Coordinates3, T>> GetEnumerator()
		{
			// Flattens each slice's (X, Y) keys back into (x, y, z) coordinates.
			return gridtionary.SelectMany(
				xkv => xkv.Value,
				(xItem, yItem) =>
				new KeyValuePair<Coordinates3, T>(
					new Coordinates3(xItem.Key, yItem.Key.X, yItem.Key.Y),
					yItem.Value)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return string.Format("Grid Count: {0} Min/Max X/Y/Z: {1}/{2} {3}/{4} {5}/{6}", Count, MinX, MaxX, MinY, MaxY, MinZ, MaxZ);
		}

		private void AddValue(int x, int y, int z, T value)
		{
			if (!gridtionary.ContainsKey(x))
			{
				gridtionary.Add(x, new Grid2D<T>());
			}

			gridtionary[x][y, z] = value;

			// Count still holds the pre-insert total here, so the first value added to an empty
			// grid seeds every bound with (x, y, z).
			if (Count < 1)
			{
				MaxX = MinX = x;
				MaxY = MinY = y;
				MaxZ = MinZ = z;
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

				if (z > MaxZ)
				{
					MaxZ = z;
				}
				else if (z < MinZ)
				{
					MinZ = z;
				}
			}
		}
	}
}
