// Stand-in for the Realm database: one default instance for the life of the process, holding its
// objects in memory, with the calls the repositories make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Realms
{
    public class Realm
    {
        private static readonly Realm instance = new Realm();
        private readonly List<RealmObject> objects = new List<RealmObject>();

        public static Realm GetInstance() => instance;

        public IQueryable<T> All<T>() where T : RealmObject => objects.OfType<T>().ToList().AsQueryable();

        public void Add(RealmObject obj) => objects.Add(obj);

        public void Remove(RealmObject obj) => objects.Remove(obj);

        public void RemoveAll<T>() where T : RealmObject => objects.RemoveAll(x => x is T);

        public void Write(Action action) => action();

        public Transaction BeginWrite() => new Transaction();
    }

    /// <summary>
    /// The changes are made as they are called, so Commit has nothing left to do.
    /// </summary>
    public class Transaction : IDisposable
    {
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}
