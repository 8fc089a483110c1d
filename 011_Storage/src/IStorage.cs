using System;

namespace Storage
{
    public interface IStorage
    {
        /// <summary>
        /// Results come through observables, so callers subscribe instead of reading a value
        /// directly.
        /// </summary>
        IObservable<bool> HasProperty(string propertyName);
        IObservable<Boolean> Load<T>(T loadingObject, string keyName) where T : IPersistence;
        void Save<T>(T savingObject,String keyName)where T : IPersistence;

    }
}
