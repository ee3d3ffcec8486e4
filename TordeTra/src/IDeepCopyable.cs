/*
 * Declares types that produce a deep copy of themselves as T.
 */
namespace TordeTra
{
	public interface IDeepCopyable<out T>
	{
		T DeepCopy();
	}
}
