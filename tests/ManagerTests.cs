/*
 * Builds a three-state StateManager whose steps write to a shared log, and a Poolable that records
 * its init and recycle calls. These check the order of the switch callback, exit and enter, how
 * queued switches run, and how Pools hands objects back. Pools keeps its state across tests, so
 * the test that counts reuse clears it first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// StateManager's switching, which every player's state machine rests on, and the event pools.
/// </summary>
public class ManagerTests : GameTest
{
	/// <summary>
	/// Holds states A, B and C at indexes 0 to 2. init enters A, which becomes the log's first
	/// entry.
	/// </summary>
	class Machine : StateManager
	{
		public List<string> log = new List<string>();

		public override void init()
		{
			init(new AbstractState[] { new Step(this, "A"), new Step(this, "B"), new Step(this, "C") }, 0);
		}
	}

	class Step : AbstractState, UpdatableState
	{
		readonly string name;

		public Step(Machine m, string name) : base(m)
		{
			this.name = name;
		}

		/// <summary>
		/// Reads the owning machine's log through getStateManager, so every step writes to the same
		/// list.
		/// </summary>
		List<string> log
		{
			get { return ((Machine)getStateManager()).log; }
		}

		public override void enterState()
		{
			base.enterState();
			log.Add("enter " + name);
		}

		public override void exitState()
		{
			base.exitState();
			log.Add("exit " + name);
		}

		public void update()
		{
			log.Add("update " + name);
		}
	}

	public class Pooled : Pools.Poolable
	{
		public List<string> calls = new List<string>();

		public void init(bool isPooled)
		{
			calls.Add("init " + isPooled);
		}

		public void recycled()
		{
			calls.Add("recycled");
		}
	}

	public class NeverObtained : Pooled
	{
	}

	[Fact]
	public void SwitchRunsTheCallbackThenExitThenEnter()
	{
		var m = new Machine();
		m.init();
		// The callback still sees the old index as current, so it runs before A exits and C
		// enters; afterwards the last index is 0.
		m.setStateSwitchCallBack((from, to) => m.log.Add("switch " + from + ">" + to + " at " + m.getCurrentStateIndex()));

		m.switchState(2);

		Assert.Equal(new[] { "enter A", "switch 0>2 at 0", "exit A", "enter C" }, m.log);
		Assert.Equal(2, m.getCurrentStateIndex());
		Assert.Equal(0, m.getLastStateIndex());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void SwitchToTheSameOrAnInvalidStateChangesNothing(int index)
	{
		var m = new Machine();
		m.init();

		// Index 0 is already current and 3 is past the last state, so neither case exits or enters
		// anything. Only index 3 prints the invalid-state line.
		m.switchState(index);

		Assert.Equal(new[] { "enter A" }, m.log);
		Assert.Equal(0, m.getCurrentStateIndex());
		Assert.Equal(index != 0, Output.Contains("attemp to enter invalid state, stateIndex:" + index));
	}

	[Fact]
	public void QueuedSwitchWaitsForTheCurrentStatesUpdate()
	{
		var m = new Machine();
		m.init();

		// Passing true queues the switch. The state stays 0 until update runs A's update, then
		// exits A and enters B.
		m.switchState(1, true);
		Assert.Equal(0, m.getCurrentStateIndex());
		m.update();
		m.update();
		// The queued switch runs once only.
		m.switchState(2);
		m.update();

		Assert.Equal(new[] { "enter A", "update A", "exit A", "enter B", "update B", "exit B", "enter C", "update C" }, m.log);
	}

	[Fact]
	public void PoolsHandBackARecycledObjectReinitialised()
	{
		Pools.clearAllPooledObj();
		// The first obtain builds a new object (init False). Recycling it and obtaining again
		// hands it back with "recycled" and "init True". The next obtain finds the pool empty and
		// builds another.
		var first = (Pooled)Pools.obtain(typeof(Pooled));
		Pools.recycle(first);
		var again = (Pooled)Pools.obtain(typeof(Pooled));
		var fresh = (Pooled)Pools.obtain(typeof(Pooled));

		Assert.Same(first, again);
		Assert.Equal(new[] { "init False", "recycled", "init True" }, first.calls);
		Assert.NotSame(first, fresh);
		Assert.Equal(new[] { "init False" }, fresh.calls);
	}

	[Fact]
	public void PoolsKeepNoObjectOfATypeNeverObtainedNorAfterClearing()
	{
		var stranger = new NeverObtained();
		// A type that was never obtained has no pool, so recycling it calls nothing on it.
		Pools.recycle(stranger);
		Assert.Empty(stranger.calls);

		var kept = (Pooled)Pools.obtain(typeof(Pooled));
		Pools.recycle(kept);
		Pools.clearAllPooledObj();
		Assert.NotSame(kept, Pools.obtain(typeof(Pooled)));
		// A null type gives null.
		Assert.Null(Pools.obtain(null));
	}
}
