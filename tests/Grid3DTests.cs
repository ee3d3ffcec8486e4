/*
 * Runs the same checks as the 2D grid tests against Grid3D: writes, overwrites, empty reads,
 * removal, bounds per axis from ToString, and enumeration with full coordinates. Each test starts
 * from a new grid.
 */
using System.Collections.Generic;
using System.Linq;
using TordeTra.Collections;
using Xunit;

namespace TordeTra.Tests
{
	public class Grid3DTests
	{
		[Fact]
		public void WriteOverwriteReadAndRemove()
		{
			var grid = new Grid3D<string>();
			grid[1, 2, 3] = "a";
			grid[new Coordinates3(1, -2, 0)] = "b";
			// Writing (1, 2, 3) again replaces its value, so two cells remain.
			grid[1, 2, 3] = "c";

			Assert.Equal(2, grid.Count);
			Assert.Equal("c", grid[new Coordinates3(1, 2, 3)]);
			// (1, 9, 9) shares its X with stored cells and (9, 9, 9) shares nothing, and both read
			// as null.
			Assert.Null(grid[1, 9, 9]);
			Assert.Null(grid[9, 9, 9]);
			Assert.True(grid.RemoveValue(1, 2, 3));
			Assert.False(grid.RemoveValue(1, 2, 3));
			Assert.False(grid.ContainsValue(new Coordinates3(1, 2, 3)));
			Assert.Equal(1, grid.Count);
		}

		[Fact]
		public void BoundsFollowEdgeRemovalsAndResetWhenEmpty()
		{
			var grid = new Grid3D<string>();
			grid[0, 0, 0] = "a";
			grid[4, -2, 6] = "b";
			grid[-3, 5, -1] = "c";
			Assert.Equal("Grid Count: 3 Min/Max X/Y/Z: -3/4 -2/5 -1/6", grid.ToString());

			grid.RemoveValue(4, -2, 6);
			// With (0, 0, 0) and (-3, 5, -1) left, the bounds become X -3/0, Y 0/5 and Z -1/0, so
			// each axis drops the removed extreme.
			Assert.Equal("Grid Count: 2 Min/Max X/Y/Z: -3/0 0/5 -1/0", grid.ToString());

			// Assigning null removes the cell, and the bounds collapse to (0, 0, 0).
			grid[-3, 5, -1] = null;
			Assert.Equal("Grid Count: 1 Min/Max X/Y/Z: 0/0 0/0 0/0", grid.ToString());

			grid.RemoveValue(new Coordinates3(0, 0, 0));
			// Removing the last cell leaves every axis at 0/0.
			Assert.Equal("Grid Count: 0 Min/Max X/Y/Z: 0/0 0/0 0/0", grid.ToString());
		}

		[Fact]
		public void EnumerationGivesEachCellWithItsCoordinates()
		{
			var grid = new Grid3D<int?>();
			grid[1, 2, 3] = 123;
			// This cell differs from (1, 2, 3) only in Z, so enumeration must keep both cells
			// apart.
			grid[1, 2, -3] = 120;
			grid[-4, 0, 5] = 405;

			var cells = grid.ToDictionary(kv => kv.Key, kv => kv.Value);

			Assert.Equal(
				new Dictionary<Coordinates3, int?>
				{
					{ new Coordinates3(1, 2, 3), 123 },
					{ new Coordinates3(1, 2, -3), 120 },
					{ new Coordinates3(-4, 0, 5), 405 },
				},
				cells);
		}
	}
}
