/*
 * Declares the teardown hook that every graph node's contents must provide.
 */
namespace TordeTra.Graphs.Core
{
	public interface IGraphNodeContents
	{
		void Destroy();
	}
}
