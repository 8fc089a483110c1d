/*
 * Declares keyed storage that can check whether a key exists, load a value as a requested type,
 * and save any object.
 */
using System;

namespace Storage
{
    public interface IStorage
    {
        bool HasKey(string keyName);
        T Load<T>(string keyName);
        void Save(String keyName, object savingObject);

    }
}
