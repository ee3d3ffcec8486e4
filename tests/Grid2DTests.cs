/*
 * Checks Grid2D through its public members: writes through both indexer forms, overwrites, reads
 * of empty cells, removal, the bounds that ToString reports, and enumeration as coordinate and
 * value pairs. Each test builds its own grid, so the tests share no state.
 */
using System.Collections.Generic;
using System.Linq;
using TordeTra.Collections;
using Xunit;

namespace TordeTra.Tests
{
	public class Grid2DTests
	{
		[Fact]
		public void WriteOverwriteReadAndRemove()
		{
			var grid = new Grid2D<string>();
			grid[1, 2] = "a";
			grid[new Coordinates2(-3, 4)] = "b";
			// Writing to (1, 2) again replaces "a", so the count stays at 2 rather than 3.
			grid[1, 2] = "c";

			Assert.Equal(2, grid.Count);
			Assert.Equal("c", grid[new Coordinates2(1, 2)]);
			// A cell never written reads as null instead of throwing.
			Assert.Null(grid[7, 7]);
			Assert.True(grid.RemoveValue(1, 2));
			// A second removal of the same cell finds nothing and returns false.
			Assert.False(grid.RemoveValue(1, 2));
			Assert.False(grid.ContainsValue(1, 2));
			Assert.Equal(1, grid.Count);
		}

		[Fact]
		public void BoundsFollowEdgeRemovalsAndResetWhenEmpty()
		{
			var grid = new Grid2D<string>();
			grid[0, 0] = "a";
			grid[5, -2] = "b";
			grid[-3, 8] = "c";
			Assert.Equal("Grid Count: 3 Min/Max X/Y: -3/5 -2/8", grid.ToString());

			// (5, -2) held both max X and min Y, so the bounds are rebuilt from (0, 0) and (-3,
			// 8): X goes -3/5 to -3/0 and Y goes -2/8 to 0/8.
			grid.RemoveValue(5, -2);
			Assert.Equal("Grid Count: 2 Min/Max X/Y: -3/0 0/8", grid.ToString());

			// Assigning null removes the cell: the count drops to 1 and the bounds shrink to the
			// single cell (0, 0).
			grid[-3, 8] = null;
			Assert.Equal("Grid Count: 1 Min/Max X/Y: 0/0 0/0", grid.ToString());

			grid[2, 3] = "d";
			grid.RemoveValue(0, 0);
			grid.RemoveValue(new Coordinates2(2, 3));
			// With no cells left, the bounds read 0/0 on every axis.
			Assert.Equal("Grid Count: 0 Min/Max X/Y: 0/0 0/0", grid.ToString());
		}

		[Fact]
		public void EnumerationGivesEachCellWithItsCoordinates()
		{
			var grid = new Grid2D<int?>();
			grid[1, 2] = 12;
			grid[1, -5] = 15;
			grid[-4, 0] = 40;

			// Keying the dictionary by coordinates shows that enumeration yields every stored cell
			// once, with its value.
			var cells = grid.ToDictionary(kv => kv.Key, kv => kv.Value);

			Assert.Equal(
				new Dictionary<Coordinates2, int?>
				{
					{ new Coordinates2(1, 2), 12 },
					{ new Coordinates2(1, -5), 15 },
					{ new Coordinates2(-4, 0), 40 },
				},
				cells);
		}
	}
}
