/*
 * Holds a cash machine's saved id, level and production times, and hands them to storage through
 * the untyped Persistence property.
 */
using System;
using Il2CppDummyDll;
using CALRIRO.Model;
using Storage;

public class CashMachine : IPersistence
{
	public CashMachine.CashMachineData Data { get; set; }

	public object Persistence
	{
		get
		{
			return this.Data;
		}
		set
		{
			// A value of any other type leaves Data null instead of throwing.
			this.Data = value as CashMachine.CashMachineData;
		}
	}

	public class CashMachineData
	{
		public int Id { get; set; }

		public int Level { get; set; }

		public DateTime ProduceTime { get; set; }

		public DateTime StartProduceTime { get; set; }
	}
}
