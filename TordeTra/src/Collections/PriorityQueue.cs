using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace TordeTra.Collections
{
	/// <summary>
	/// Binary min-heap stored from index 1. Slot 0 holds a dummy entry, so the parent of i is i/2
	/// and its children are 2i and 2i+1. A lower priority comes out first.
	/// </summary>
	[Serializable]
	public class PriorityQueue<TPriority, TValue> : ICollection<KeyValuePair<TPriority, TValue>>, ICollection
		where TPriority : IEquatable<TPriority>, IComparable<TPriority>
	{
		private readonly List<KeyValuePair<TPriority, TValue>> heap;

		public PriorityQueue()
		{
			this.heap = new List<KeyValuePair<TPriority, TValue>> { new KeyValuePair<TPriority, TValue>() };
		}

		public PriorityQueue(int capacity)
		{
			this.heap = new List<KeyValuePair<TPriority, TValue>>(capacity) { new KeyValuePair<TPriority, TValue>() };
		}

		public int Count
		{
			// The dummy slot is excluded from the count.
			get { return this.heap.Count - 1; }
		}

		/// <summary>
		/// Adds the item to this queue with the given priority and value.
		/// You cannot add null as a priority. You can add null as the value depending if TValue class can be null.
		/// </summary>
		public void Enqueue(TPriority priority, TValue item)
		{
			// For a value-type priority this comparison is always false.
			if (priority == null)
			{
				throw new ArgumentNullException("priority");
			}

			var index = this.heap.Count;
			this.heap.Add(new KeyValuePair<TPriority, TValue>(priority, item));
			PercolateUp(index, this.heap[index]);
		}

		/// <summary>
		/// Removes the next item from the queue, with the highest priority. (Note that the less value means highest priority.)
		/// </summary>
		public TValue Dequeue()
		{
			// An empty queue throws here because index 1 does not exist. The last element is moved
			// into the hole at the root and sifted down.
			var value = this.heap[1].Value;
			var item = this.heap[this.Count];
			this.heap.RemoveAt(this.Count);
			// This skips the sift when the only item was removed.
			if (this.heap.Count > 1)
			{
				PercolateDown(1, item);
			}
			return value;
		}

		/// <summary>
		/// Returns the next item from the queue, without removing it.
		/// </summary>
		public TValue Peek()
		{
			return this.heap[1].Value;
		}

		/// <summary>
		/// Checks if this queue contains the given item.
		/// </summary>
		/// <returns>True if the item is in the queue, or false.</returns>
		public bool Contains(TValue item)
		{
			return FindIndex(item) > 0;
		}

		/// <summary>
		/// Returns the priority of the given item. This throws an exception if you don't first check if this queue contains it.
		/// </summary>
		/// <param name="item">Item to find the priority in the queue. This must exist otherwise it will throw an exception.</param>
		/// <returns>The priority of the given item.</returns>
		/// <exception cref="System.ArgumentException">Throws exception when the queue doesn't contain the value you're looking for.</exception>
		public TPriority GetPriority(TValue item)
		{
			var index = FindIndex(item);
			if (index < 1)
			{
				throw new ArgumentException("The given value was not found in the queue.");
			}

			return this.heap[index].Key;
		}

		/// <summary>
		/// Updates the priority in this queue if one is found of the given item.
		/// </summary>
		/// <param name="item">Item to update the given priority.</param>
		/// <param name="newPriority">Replacing the original priority in this queue.</param>
		/// <returns>True for a successful update and false if it couldn't find the item.</returns>
		/// <exception cref="System.ArgumentNullException">Throws exception when the newPriority is null.</exception>
		public bool UpdatePriority(TValue item, TPriority newPriority)
		{
			if (newPriority == null)
			{
				throw new ArgumentNullException("newPriority");
			}

			// Finding an item is a linear scan, so Contains, GetPriority, UpdatePriority and
			// Remove each cost O(n). Only the first match by Equals is used.
			var index = FindIndex(item);
			if (index <= 0)
			{
				return false;
			}

			if (!this.heap[index].Key.Equals(newPriority))
			{
				var updatedItem = new KeyValuePair<TPriority, TValue>(newPriority, this.heap[index].Value);
				var originalItem = this.heap[index];
				// A smaller priority can only move the item toward the root, and a larger one only
				// toward the leaves.
				if (newPriority.CompareTo(originalItem.Key) < 0)
				{
					PercolateUp(index, updatedItem);
				}
				else
				{
					PercolateDown(index, updatedItem);
				}
			}
			return true;
		}

		/// <summary>
		/// Removes the given item from the queue. This only removes one item in queue if it finds it.
		/// </summary>
		/// <param name="item">The item to remove from this queue.</param>
		/// <returns>False if it couldn't find the item in the queue and true if it removed it successfully.</returns>
		public bool Remove(TValue item)
		{
			var index = FindIndex(item);
			if (index <= 0)
			{
				return false;
			}

			RemoveAt(index);
			return true;
		}

		/// <summary>
		/// Clears the entire queue.
		/// </summary>
		public void Clear()
		{
			this.heap.Clear();
			// The dummy slot at index 0 must be restored after clearing.
			this.heap.Add(new KeyValuePair<TPriority, TValue>());
		}

		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			for (var i = 1; i < this.heap.Count; i++)
			{
				stringBuilder.AppendFormat("\n->(P: {0} - V: {1})", this.heap[i].Key, this.heap[i].Value);
			}

			stringBuilder.AppendFormat("\nCount: {0}", this.Count);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The enumerator is advanced past the dummy slot. Items come out in heap order, not
		/// priority order.
		/// </summary>
		public IEnumerator<KeyValuePair<TPriority, TValue>> GetEnumerator()
		{
			var enumer = this.heap.GetEnumerator();
			enumer.MoveNext();
			return enumer;
		}

		/// <summary>
		/// Copies the given priority queue, making a deep copy of each of its values.
		/// </summary>
		/// <returns>A copy of the given Priority Queue.</returns>
		public static PriorityQueue<TPriority, TV> DeepCopy<TV>(PriorityQueue<TPriority, TV> queue) where TV : IDeepCopyable<TV>
		{
			// Items are appended in their existing array order, which keeps the heap shape valid
			// without re-sifting.
			var ret = new PriorityQueue<TPriority, TV>();

			for (var i = 1; i < queue.heap.Count; i++)
			{
				ret.heap.Add(new KeyValuePair<TPriority, TV>(
					queue.heap[i].Key, //Priorities are immutable
					queue.heap[i].Value.DeepCopy()
					));
			}

			return ret;
		}

		private int FindIndex(TValue item)
		{
			for (var i = 1; i < this.heap.Count; i++)
			{
				if (Equals(item, this.heap[i].Value))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Fills the hole with the last element, which may belong either above or below that
		/// position.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.heap[index] = this.heap[this.Count];
			this.heap.RemoveAt(this.Count);

			//Did we remove the last item and now the queue is empty?
			if (index >= this.heap.Count)
			{
				return;
			}

			//handle edge cases
			if (IsRoot(index) || !HigherPriority(this.heap[index], this.heap[Parent(index)]))
			{
				PercolateDown(index, this.heap[index]);
			}
			else
			{
				PercolateUp(index, this.heap[index]);
			}
		}

		/// <summary>
		/// Shifts parents down along the path and writes the item once into its final slot.
		/// </summary>
		private void PercolateUp(int index, KeyValuePair<TPriority, TValue> item)
		{
			//we know that it shouldn't go below index 1
			while (!IsRoot(index))
			{
				var parentIndex = Parent(index);
				if (HigherPriority(item, this.heap[parentIndex]))
				{
					this.heap[index] = this.heap[parentIndex];
					index = parentIndex;
				}
				else
				{
					break;
				}
			}
			this.heap[index] = item;
		}

		private void PercolateDown(int index, KeyValuePair<TPriority, TValue> item)
		{
			//keep going down until we don't have a higher priority anymore
			while (true)
			{
				var leftChildIndex = index * 2;
				var rightChildIndex = leftChildIndex + 1;

				var shouldUpdateLeft = leftChildIndex < this.heap.Count && HigherPriority(this.heap[leftChildIndex], item);
				//we prefer going right - we still want to evaluate HigherPriority for the values as well, so this accounts for that
				if (rightChildIndex < this.heap.Count)
				{
					// When both children outrank the item, the better child is promoted. On equal
					// priority the left child wins.
					var shouldUpdateRight = shouldUpdateLeft
						? HigherPriority(this.heap[rightChildIndex], this.heap[leftChildIndex])
						: HigherPriority(this.heap[rightChildIndex], item);
					if (shouldUpdateRight)
					{
						this.heap[index] = this.heap[rightChildIndex]; //move up value to the parent
						index = rightChildIndex;
						continue;
					}
				}

				//If this goes through it means we didn't do the right part, so do the left part or we finished
				if (shouldUpdateLeft)
				{
					this.heap[index] = this.heap[leftChildIndex];
					index = leftChildIndex;
				}
				else
				{
					break;
				}
			}
			this.heap[index] = item;
		}

		/// <summary>
		/// This comparison is strict, so equal priorities never swap and the order among ties is
		/// not preserved.
		/// </summary>
		private static bool HigherPriority(KeyValuePair<TPriority, TValue> leftItem, KeyValuePair<TPriority, TValue> rightItem)
		{
			return leftItem.Key.CompareTo(rightItem.Key) < 0;
		}

		private static bool IsRoot(int index)
		{
			//this is the first computable index
			return index == 1;
		}

		private static int Parent(int index)
		{
			return index / 2;
		}

		#region ICollection<TPriority, TValue> methods
		bool ICollection<KeyValuePair<TPriority, TValue>>.Remove(KeyValuePair<TPriority, TValue> item)
		{
			var index = FindIndex(item.Value);
			if (index <= 0 || !this.heap[index].Key.Equals(item.Key))
			{
				return false;
			}

			RemoveAt(index);
			return true;
		}

		void ICollection<KeyValuePair<TPriority, TValue>>.Add(KeyValuePair<TPriority, TValue> item)
		{
			Enqueue(item.Key, item.Value);
		}

		bool ICollection<KeyValuePair<TPriority, TValue>>.Contains(KeyValuePair<TPriority, TValue> item)
		{
			var index = FindIndex(item.Value);
			// A match requires the same priority as well as the same value.
			if (index <= 0 || !this.heap[index].Key.Equals(item.Key))
			{
				return false;
			}

			return Equals(this.heap[index].Value, item.Value);
		}

		bool ICollection<KeyValuePair<TPriority, TValue>>.IsReadOnly
		{
			get { return ((ICollection<KeyValuePair<TPriority, TValue>>)this.heap).IsReadOnly; }
		}
		#endregion

		#region ICollection methods
		object ICollection.SyncRoot
		{
			get { return ((ICollection)this.heap).SyncRoot; }
		}

		bool ICollection.IsSynchronized
		{
			get { return ((ICollection)this.heap).IsSynchronized; }
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// The dummy slot at index 0 is not copied.
		/// </summary>
		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)this.heap.GetRange(1, this.Count)).CopyTo(array, index);
		}

		void ICollection<KeyValuePair<TPriority, TValue>>.CopyTo(KeyValuePair<TPriority, TValue>[] array, int arrayIndex)
		{
			this.heap.CopyTo(1, array, arrayIndex, this.Count);
		}
		#endregion
	}
}
