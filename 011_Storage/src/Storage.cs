using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Zenject;

namespace Storage
{
    /// <summary>
    /// Implements IStorage; the generic constraint means only IPersistence objects can be loaded or
    /// saved.
    /// </summary>
    public class Storage : IStorage
    {
        public IObservable<bool> HasProperty(string propertyName)
        {
            return null;
        }

        public IObservable<bool> Load<T>(T loadingObject, string keyName) where T : IPersistence
        {
            return null;
        }

        public void Save<T>(T savingObject, string keyName) where T : IPersistence
        {
        }
        
    }



    public class StorageInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
        }
    }
    /// <summary>
    /// Json.NET calls Create to build each T instance before populating it; T must implement
    /// ISerializable.
    /// </summary>
    public class CustomConverter<T> : CustomCreationConverter<T> where T : ISerializable
    {
        readonly DiContainer _container;

        public override T Create(Type objectType)
        {
            return default(T);
        }
    }
}
