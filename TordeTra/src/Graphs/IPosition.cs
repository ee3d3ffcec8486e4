/*
 * Defines positions that are equatable, deep-copyable and measure a float distance to another.
 */
using System;

namespace TordeTra.Graphs
{
	public interface IPosition<T> : IEquatable<T>, IDeepCopyable<T>
	{
		float DistanceTo(T other);
	}
}
