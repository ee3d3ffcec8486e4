/*
 * Tests PriorityQueue, where the lowest priority leaves first. The tests cover Peek and Dequeue
 * order, lookup by value, changing a priority, removal, Clear, enumeration and CopyTo, null and
 * empty errors, and DeepCopy. Filled enqueues eight values in mixed order, so the queue has to
 * reorder them. DequeueAll empties a queue and records each value's ToString.
 */
using System;
using System.Collections;
using TordeTra.Collections;
using Xunit;
using Entry = System.Collections.Generic.KeyValuePair<int, string>;

namespace TordeTra.Tests
{
	public class PriorityQueueTests
	{
		/// <summary>
		/// Each value is "v" plus its priority, so the drained order shows the priority order
		/// directly.
		/// </summary>
		private static PriorityQueue<int, string> Filled()
		{
			var queue = new PriorityQueue<int, string>();
			foreach (var priority in new[] { 50, 10, 80, 30, 70, 20, 60, 40 })
			{
				queue.Enqueue(priority, "v" + priority);
			}

			return queue;
		}

		/// <summary>
		/// Generic over the value type so it can drain both the string queues and the Counter
		/// queues.
		/// </summary>
		private static System.Collections.Generic.List<string> DequeueAll<TV>(PriorityQueue<int, TV> queue)
		{
			var values = new System.Collections.Generic.List<string>();
			while (queue.Count > 0)
			{
				values.Add(queue.Dequeue().ToString());
			}

			return values;
		}

		[Fact]
		public void ItemsLeaveLowestPriorityFirst()
		{
			var queue = Filled();

			// Peek returns the lowest entry without removing it, so the count is still 8.
			Assert.Equal("v10", queue.Peek());
			Assert.Equal(8, queue.Count);
			Assert.Equal(new[] { "v10", "v20", "v30", "v40", "v50", "v60", "v70", "v80" }, DequeueAll(queue));
		}

		[Fact]
		public void ContainsAndGetPriority()
		{
			var queue = Filled();

			Assert.True(queue.Contains("v30"));
			Assert.False(queue.Contains("v35"));
			Assert.Equal(30, queue.GetPriority("v30"));
			// Contains returns false for a missing value, but GetPriority throws ArgumentException
			// for it.
			Assert.Throws<ArgumentException>(() => queue.GetPriority("v35"));
		}

		[Fact]
		public void UpdatePriorityMovesItemsBothWays()
		{
			var queue = Filled();

			// v80 drops to 5 and now leaves first, and v10 rises to 75 and now leaves between v70
			// and v80's old place. For an absent value, UpdatePriority returns false.
			Assert.True(queue.UpdatePriority("v80", 5));
			Assert.True(queue.UpdatePriority("v10", 75));
			Assert.False(queue.UpdatePriority("v35", 1));
			Assert.Equal(75, queue.GetPriority("v10"));
			Assert.Equal(new[] { "v80", "v20", "v30", "v40", "v50", "v60", "v70", "v10" }, DequeueAll(queue));
		}

		[Fact]
		public void RemoveFromTheMiddleKeepsTheOrder()
		{
			var queue = Filled();

			Assert.True(queue.Remove("v30"));
			// Removing the same value twice returns false the second time.
			Assert.False(queue.Remove("v30"));
			// Removing both a middle entry (v30) and the largest (v80) leaves the other six in
			// order.
			Assert.True(queue.Remove("v80"));
			Assert.Equal(new[] { "v10", "v20", "v40", "v50", "v60", "v70" }, DequeueAll(queue));
		}

		[Fact]
		public void ClearEmptiesTheQueueAndItStaysUsable()
		{
			var queue = Filled();

			// After Clear the queue is empty and still takes new items: b at priority 2 and a at
			// priority 1 drain as a, b.
			queue.Clear();
			Assert.Empty(queue);
			queue.Enqueue(2, "b");
			queue.Enqueue(1, "a");
			Assert.Equal(new[] { "a", "b" }, DequeueAll(queue));
		}

		[Fact]
		public void CopyToLeavesOutTheDummySlot()
		{
			var queue = new PriorityQueue<int, string>();
			queue.Enqueue(2, "b");
			queue.Enqueue(1, "a");
			// Entries are priority/value pairs. Both enumeration and the non-generic CopyTo give
			// exactly Count entries, here (1, a) then (2, b).
			var expected = new[] { new Entry(1, "a"), new Entry(2, "b") };

			Assert.Equal(expected, new System.Collections.Generic.List<Entry>(queue));
			var array = new Entry[queue.Count];
			((ICollection)queue).CopyTo(array, 0);
			Assert.Equal(expected, array);
		}

		[Fact]
		public void NullPriorityAndEmptyDequeueThrow()
		{
			var queue = new PriorityQueue<string, int>();

			// A string priority can be null, which Enqueue and UpdatePriority both reject.
			Assert.Throws<ArgumentNullException>(() => queue.Enqueue(null, 1));
			queue.Enqueue("a", 1);
			Assert.Throws<ArgumentNullException>(() => queue.UpdatePriority(1, null));
			queue.Dequeue();
			// Dequeue on an empty queue throws ArgumentException or a subtype of it.
			Assert.ThrowsAny<ArgumentException>(() => queue.Dequeue());
		}

		[Fact]
		public void DeepCopyGivesIndependentCopies()
		{
			var original = new PriorityQueue<int, Counter>();
			var counter = new Counter { Value = 1 };
			original.Enqueue(3, counter);
			original.Enqueue(1, new Counter { Value = 2 });

			// DeepCopy clones each value through Counter.DeepCopy, so changing the copy's value
			// and priority leaves the original alone.
			var copy = PriorityQueue<int, Counter>.DeepCopy(original);
			copy.Peek().Value = 99;
			// The copy's front item, now 99, moves from priority 1 to 10 and so leaves after the
			// counter at priority 3.
			copy.UpdatePriority(copy.Peek(), 10);

			Assert.Equal(2, original.Peek().Value);
			Assert.Equal(1, original.GetPriority(original.Peek()));
			Assert.NotSame(counter, copy.Peek());
			// The original still drains Value 2 at priority 1 before Value 1 at priority 3.
			Assert.Equal(new[] { "2", "1" }, DequeueAll(original));
			Assert.Equal(new[] { "1", "99" }, DequeueAll(copy));
		}

		/// <summary>
		/// Implements IDeepCopyable so DeepCopy can clone it, and ToString lets DequeueAll record
		/// Value.
		/// </summary>
		private sealed class Counter : IDeepCopyable<Counter>
		{
			public int Value;

			public Counter DeepCopy()
			{
				return new Counter { Value = Value };
			}

			public override string ToString()
			{
				return Value.ToString();
			}
		}
	}
}
