namespace TordeTra.Graphs.Pathfinding
{
	/// <summary>
	/// A graph node as a PathfindingTest sees it: its position and its contents.
	/// </summary>
	public class PathfindingNode<TPosition, TNodeContents>
		where TPosition : IPosition<TPosition>
		where TNodeContents : IPathfindingGraphNodeContents
	{
		public PathfindingNode(TPosition position, TNodeContents contents)
		{
			Position = position;
			Contents = contents;
		}

		public TPosition Position
		{
			get;
		}

		public TNodeContents Contents
		{
			get;
		}
	}
}
