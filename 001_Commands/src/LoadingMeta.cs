/*
 * Acts as a loader whose Run step builds an app-initialisation command from the loader's scenes
 * and hands it to Execute.
 */
using System.Collections.Generic;
using Storage;
using UnityEngine;
using Zenject;

public class LoadingMeta : Loading
{
    private Commands.custom.InitAppCommand.Factory _initAppCommandFactory;

    /// <summary>
    /// Zenject calls this during injection, so the factory must be set before Run uses it.
    /// </summary>
    [Inject]
    private void Initialize(Commands.custom.InitAppCommand.Factory commandFactory)
    {
        _initAppCommandFactory = commandFactory;
    }

    protected override void Run()
    {
        var command = _initAppCommandFactory.Create(m_scenes);

        Execute(command);
    }
    
    private void TestStorage()
    {
        var storage = StorageSO.Instance;

        storage.First().Items = new List<StorageSO.IStorage> {storage.Last()};
        storage.Last().Items = new List<StorageSO.IStorage> {storage.First()};

        var result = storage.RemoveItem("Second", storage.First());
        result = storage.RemoveItem("Second", storage.Last());
        
        Debug.Log("result = " + result);
    }
}
