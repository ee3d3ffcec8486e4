/*
 * Declares a predicate over pathfinding nodes, parameterised by position and contents types.
 */
namespace TordeTra.Graphs.Pathfinding
{
	public delegate bool PathfindingTest<TPosition, TNodeContents>(PathfindingNode<TPosition, TNodeContents> node)
		where TPosition : IPosition<TPosition>
		where TNodeContents : IPathfindingGraphNodeContents;
}
