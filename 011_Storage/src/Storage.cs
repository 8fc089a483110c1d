using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;
using Zenject;

namespace Storage
{
    /// <summary>
    /// Implements IStorage over PlayerPrefs: each key holds its object as JSON, with the types
    /// named so that an object read back as object has its own type again.
    /// </summary>
    public class Storage : IStorage
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        public bool HasKey(string keyName)
        {
            return PlayerPrefs.HasKey(keyName);
        }

        public T Load<T>(string keyName)
        {
            return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(keyName), Settings);
        }

        public void Save(string keyName, object savingObject)
        {
            PlayerPrefs.SetString(keyName, JsonConvert.SerializeObject(savingObject, typeof(object), Settings));
        }
    }

    /// <summary>
    /// Json.NET calls Create to build each T instance before populating it; T must implement
    /// ISerializable.
    /// </summary>
    public class CustomConverter<T> : CustomCreationConverter<T> where T : ISerializable
    {
        readonly DiContainer _container;

        public CustomConverter(DiContainer container)
        {
            _container = container;
        }

        public override T Create(Type objectType)
        {
            return (T)_container.Instantiate(objectType);
        }
    }
}
