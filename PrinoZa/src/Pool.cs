using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoZa
{
	/// <summary>
	/// Defines a collection of items that add themselves back to the pool when they are no longer needed.
	/// </summary>
	/// <typeparam name="T">The type of items to pool</typeparam>
	public class Pool<T> where T : IReusable
	{
		private Func<T> factory;

		public int Capacity
		{
			get;
			private set;
		}

		public Pool(Func<T> factory)
			: this(factory, 1)
		{

		}

		public Pool(Func<T> factory, int capacity)
		{
			this.factory = factory;
			Capacity = capacity;
			// One item is taken at construction so the queue is already filled to capacity before
			// first use; that item is enqueued back straight away.
			queue.Enqueue(Get());
		}

		private Queue<T> queue = new Queue<T>();

		/// <summary>
		/// Gets a pooled item.
		/// </summary>
		public T Get()
		{
			// New items are created only while the queue is short; for example Capacity 1 with 3
			// queued gives max(1 - 3, 0) = 0.
			int maxItemCount = Math.Max(Capacity - queue.Count, 0);
			for (int i = 0; i < maxItemCount; i++)
			{
				T item = factory();
				item.Finished += Item_Finished;
				queue.Enqueue(item);
			}

			return queue.Dequeue();
		}

		private void Item_Finished(object sender, EventArgs e)
		{
			// A finished item rejoins the queue; raising Finished twice would queue it twice.
			queue.Enqueue((T)sender);
		}
	}
}
