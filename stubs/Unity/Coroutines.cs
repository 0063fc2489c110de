// Stand-in for Unity's coroutines and yield instructions: plain, for running the scripts outside the engine.
// A coroutine runs to its first yield at once; EngineHost.Frame resumes it when its wait is over.
// A yielded IEnumerator runs as a child coroutine; when a child ends, the parent resumes at once.
// Stopping a coroutine (or its owner being destroyed or deactivated, or an exception) also ends the
// coroutines waiting for it, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Task work;
		internal volatile bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		internal void Complete() { done = true; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> live = new List<Coroutine>();

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished, killed, running;
		object wait;
		double waitUntil;
		long waitFrame;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Alive { get { return !finished && !killed; } }

		internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			live.Add(c);
			c.Step();
			return c;
		}

		// Runs the routine until it waits, ends, throws or is stopped.
		void Step()
		{
			if (!Alive || running) return;
			running = true;
			wait = null;
			try
			{
				while (true)
				{
					bool more;
					try { more = routine.MoveNext(); }
					catch (Exception e) { EngineHost.Report(e); Kill(); return; }
					if (!Alive) return;
					if (!more) { Finish(); return; }
					object y = routine.Current;
					Coroutine child = y as Coroutine;
					if (y is IEnumerator e2 && !(y is CustomYieldInstruction))
					{
						if (owner.destroyed) { Kill(); return; }
						child = Begin(owner, e2);
					}
					if (child != null)
					{
						if (!child.Alive) continue; // already over: go on at once
						child.waiters.Add(this);
						wait = child;
						return;
					}
					wait = y;
					waitFrame = EngineHost.frame;
					// Resumed in the order they began to wait, as Unity does (not the order they started).
					live.Remove(this);
					live.Add(this);
					if (y is WaitForSeconds ws) waitUntil = Time.now + ws.seconds;
					return;
				}
			}
			finally { running = false; }
		}

		void Finish()
		{
			finished = true;
			live.Remove(this);
			foreach (var w in waiters.ToArray())
				if (w.Alive && w.wait == this) w.Step();
			waiters.Clear();
		}

		internal void Kill()
		{
			if (!Alive) return;
			killed = true;
			live.Remove(this);
			foreach (var w in waiters.ToArray())
				if (w.wait == this) w.Kill();
			waiters.Clear();
		}

		// Is the wait over? (Called once per frame, after time has moved on.)
		bool Ready()
		{
			if (wait is Coroutine) return false;
			if (EngineHost.frame <= waitFrame) return false;
			switch (wait)
			{
				case WaitForSeconds _: return Time.now >= waitUntil - 1e-6;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case AsyncOperation op:
					if (!op.done && op.work != null) { try { op.work.Wait(TimeSpan.FromSeconds(60)); } catch (Exception) { } }
					return op.done;
				default: return true;
			}
		}

		internal static void StepAll()
		{
			foreach (var c in live.ToArray())
			{
				if (!c.Alive || c.running) continue;
				bool ready;
				try { ready = c.Ready(); }
				catch (Exception e) { EngineHost.Report(e); c.Kill(); continue; }
				if (ready) c.Step();
			}
		}

		internal static void StopRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return;
			foreach (var c in live.ToArray())
				if (ReferenceEquals(c.owner, owner) && c.routine == routine) c.Kill();
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in live.ToArray())
				if (ReferenceEquals(c.owner, owner)) c.Kill();
		}

		internal static void Clear()
		{
			foreach (var c in live) c.killed = true;
			live.Clear();
		}
	}
}
