// UnityEngine's UnitySynchronizationContext: working replacement; work posted to the main thread (a task's continuation on TaskScheduler.FromCurrentSynchronizationContext) runs in the next frame's update.
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public sealed class UnitySynchronizationContext : SynchronizationContext
	{
		private readonly Queue<(SendOrPostCallback callback, object state)> m_posted = new Queue<(SendOrPostCallback, object)>();

		public override void Post(SendOrPostCallback d, object state)
		{
			lock (m_posted)
				m_posted.Enqueue((d, state));
		}

		public override void Send(SendOrPostCallback d, object state) => d(state);

		/// <summary>Runs the work posted so far.</summary>
		internal void Exec()
		{
			while (true)
			{
				(SendOrPostCallback callback, object state) work;
				lock (m_posted)
				{
					if (m_posted.Count == 0)
						return;
					work = m_posted.Dequeue();
				}
				work.callback(work.state);
			}
		}
	}
}
