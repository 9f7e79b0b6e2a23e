/*
 * Keeps one lock-guarded registry, shared by the whole process, that gives out integer ids for
 * connection objects and counts how often each object was registered. PutConnection returns the
 * existing id and raises its count when the object is already stored. Otherwise it assigns the
 * next id from a counter that starts at 1. RemoveConnection lowers the count, and when the count
 * is 1 it drops both entries and disposes the object if it is IDisposable. Both dictionaries use
 * the same id as key and are only touched under the one lock.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System.Collections.Generic;

    public class ConnectionList
    {
        private static Dictionary<int, object> map = new Dictionary<int, object>();
        private static Dictionary<int, int> refMap = new Dictionary<int, int>();
        /// <summary>
        /// Only ever incremented, so ids are never reused; the first id handed out is 1.
        /// </summary>
        private static int _count = 0;
        private static object _lock = new object();

        public static object GetConnection(int id)
        {
            lock (_lock)
            {
                // An id that was never added, or was already finally removed, makes the dictionary
                // indexer throw KeyNotFoundException.
                return map[id];
            }
        }

        public static int PutConnection(object con)
        {
            lock (_lock)
            {
                // Scans all stored values, so registering the same object again costs time linear
                // in the number of connections.
                if (map.ContainsValue(con))
                {
                    int res = RetrieveId(con);
                    if (res >= 0)
                    {
                        AddReference(res);
                        return res;
                    }
                }

                return InitialAdd(con);
            }
        }

        public static bool RemoveConnection(int id)
        {
            lock (_lock)
            {
                // Example: putting the same object twice gives count 2; the first remove lowers it
                // to 1, and the second remove disposes it and frees the id.
                int refCount = refMap[id];

                if (refCount == 1)
                {
                    FinalRemove(id);
                }
                else
                {
                    refCount = RemoveReference(id, refCount);
                }

                return true;
            }
        }

        private static int RetrieveId(object con)
        {
            foreach (KeyValuePair<int, object> entry in map)
            {
                if (entry.Value == con)
                {
                    return entry.Key;
                }
            }

            throw new System.Exception();
        }

        private static int InitialAdd(object con)
        {
            _count++;
            map.Add(_count, con);
            refMap.Add(_count, 1);
            return _count;
        }

        private static void AddReference(int res)
        {
            int refCount = refMap[res];
            // Removing and re-adding the key replaces the stored count with the incremented value.
            refMap.Remove(res);
            refMap.Add(res, ++refCount);
        }

        private static void FinalRemove(int id)
        {
            // The object is read before its entry is removed, and disposed only after both maps
            // forget the id.
            var dispose = map[id] as System.IDisposable;
            
            map.Remove(id);
            refMap.Remove(id);

            if (dispose != null)
            {
                dispose.Dispose();
            }
        }

        private static int RemoveReference(int id, int refCount)
        {
            refMap.Remove(id);
            refMap.Add(id, --refCount);
            return refCount;
        }
    }
}
