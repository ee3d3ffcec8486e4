using System;

namespace TordeTra.Collections
{
	/// <summary>
	/// A cell position in a Grid2D, equal to any other with the same X and Y.
	/// </summary>
	[Serializable]
	public struct Coordinates2
	{
		public Coordinates2(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X
		{
			get;
		}

		public int Y
		{
			get;
		}
	}
}
