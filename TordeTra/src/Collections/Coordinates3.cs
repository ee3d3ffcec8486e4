using System;

namespace TordeTra.Collections
{
	/// <summary>
	/// A cell position in a Grid3D, equal to any other with the same X, Y and Z.
	/// </summary>
	[Serializable]
	public struct Coordinates3
	{
		public Coordinates3(int x, int y, int z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public int X
		{
			get;
		}

		public int Y
		{
			get;
		}

		public int Z
		{
			get;
		}
	}
}
