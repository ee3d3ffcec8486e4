/*
 * Adds operations to mark pathfinding node contents as occupied or unoccupied.
 */
using TordeTra.Graphs.Core;

namespace TordeTra.Graphs
{
	public interface IPathfindingGraphNodeContents : IGraphNodeContents
	{
		void MakeOccupied();

		void MakeUnoccupied();
	}
}
