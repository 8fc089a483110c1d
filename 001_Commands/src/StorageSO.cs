using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A test asset of named storages that can hold one another.
/// </summary>
public class StorageSO : ScriptableObject
{
	public interface IStorage
	{
		string Name { get; }
		List<IStorage> Items { get; set; }
	}

	[System.Serializable]
	public class NamedStorage : IStorage
	{
		[SerializeField]
		private string m_name;

		public string Name => m_name;

		public List<IStorage> Items { get; set; } = new List<IStorage>();

		public NamedStorage(string name)
		{
			m_name = name;
		}
	}

	public static StorageSO Instance => Resources.Load<StorageSO>("StorageSO");

	[SerializeField]
	private List<NamedStorage> m_storages = new List<NamedStorage>();

	public IStorage First() => m_storages.First();

	public IStorage Last() => m_storages.Last();

	/// <summary>
	/// Removes the storage of that name from the given storage and from every storage it holds;
	/// each storage is visited once, so storages that hold each other are safe.
	/// </summary>
	public bool RemoveItem(string name, IStorage storage)
	{
		return RemoveItem(name, storage, new HashSet<IStorage>());
	}

	private static bool RemoveItem(string name, IStorage storage, HashSet<IStorage> visited)
	{
		if (!visited.Add(storage))
			return false;

		bool removed = storage.Items.RemoveAll(item => item.Name == name) > 0;
		foreach (IStorage item in storage.Items.ToList())
			removed |= RemoveItem(name, item, visited);
		return removed;
	}
}
