// Yield instructions and Coroutine: working replacement of the engine's coroutine waits, stepped by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal float m_resumeTime;
		internal int m_resumeFrame;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) => m_seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public virtual void Reset()
		{
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float m_until;

		public WaitForSecondsRealtime(float time) => m_until = Time.realtimeSinceStartup + time;

		public override bool keepWaiting => Time.realtimeSinceStartup < m_until;
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate) => m_predicate = predicate;

		public override bool keepWaiting => !m_predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> m_predicate;

		public WaitWhile(Func<bool> predicate) => m_predicate = predicate;

		public override bool keepWaiting => m_predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		private Action<AsyncOperation> m_completed;

		public bool isDone { get; private set; }

		/// <summary>
		/// Progress is only 0 or 1 here; Unity reports values in between and, for a scene load with
		/// allowSceneActivation false, holds at 0.9.
		/// </summary>
		public float progress => isDone ? 1f : 0f;

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }

		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
					value(this);
				else
					m_completed += value;
			}
			remove => m_completed -= value;
		}

		internal void Finish()
		{
			isDone = true;
			m_completed?.Invoke(this);
		}
	}
}
