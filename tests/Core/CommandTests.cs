/*
 * Tests the command system: macro commands come from MacroCommandsFactory and leaf commands from
 * ActionCommand.Factory, both resolved after Player.Start. An action command hands its delegate a
 * callback that ends the command with a result.
 */
using System;
using System.Collections.Generic;
using Commands;
using Commands.custom;
using Xunit;

namespace Game.Tests.Core
{
	public class CommandTests
	{
		private static MacroCommand Macro(MacroCommandType type) => Player.Resolve<MacroCommandsFactory>().Create(type);

		private static ActionCommand Action(Action<Action<bool>> action) => Player.Resolve<ActionCommand.Factory>().Create(action);

		[Fact]
		public void SequenceRunsItsChildrenInOrderAndCompletesAfterTheLast()
		{
			Player.Start();
			var order = new List<int>();
			// Holding the first child's callback keeps that child unfinished, so the test can show
			// that the sequence waits for it.
			Action<bool> pending = null;
			var sequence = Macro(MacroCommandType.Sequence);
			Assert.IsType<SequenceCommand>(sequence);
			sequence.Add(Action(done => { order.Add(1); pending = done; }));
			sequence.Add(Action(done => { order.Add(2); done(true); }));

			sequence.Execute();
			Assert.Equal(new[] { 1 }, order);
			Assert.False(sequence.IsCompleted);

			// Finishing the first child is what starts the second one, and the second one then
			// completes the sequence.
			pending(true);
			Assert.Equal(new[] { 1, 2 }, order);
			Assert.True(sequence.IsCompleted);
		}

		[Fact]
		public void ParallelStartsAllChildrenAndCompletesAfterAllOfThem()
		{
			Player.Start();
			var callbacks = new List<Action<bool>>();
			var parallel = Macro(MacroCommandType.Parallel);
			Assert.IsType<ParallelCommand>(parallel);
			parallel.Add(Action(done => callbacks.Add(done)));
			parallel.Add(Action(done => callbacks.Add(done)));
			bool? result = null;
			parallel.Completed += (command, ok) => result = ok;

			parallel.Execute();
			Assert.Equal(2, callbacks.Count);
			// Callbacks are reported in reverse order to show that completion waits for all
			// children, whichever order they finish in.
			callbacks[1](true);
			Assert.Null(result);
			callbacks[0](false);
			// The parallel command is expected to report true even though a child reported false.
			Assert.True(result);
		}

		[Fact]
		public void ActionCommandCompletesWithTheResultItsActionReports()
		{
			Player.Start();
			bool? result = null;
			var command = Action(done => done(false));
			command.Completed += (c, ok) => result = ok;

			command.Execute();

			Assert.False(result);
			Assert.True(command.IsCompleted);
		}
	}
}
