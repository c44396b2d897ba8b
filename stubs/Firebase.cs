// Stand-in for Firebase (namespaces Firebase, Firebase.Extensions, Firebase.Unity.Editor, Firebase.Database): a small working
// replacement of the Realtime Database server, in memory for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        public string DatabaseUrl { get; internal set; }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        // The continuation runs on the engine's main thread, in the frame after the task ends.
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) =>
            task.ContinueWith(t => UnityEngine.Engine.posted.Enqueue(() => continuation(t)));
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) => app.DatabaseUrl = url;
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
        internal Dictionary<string, object> root = new Dictionary<string, object>();
        internal List<(Query query, EventHandler<ValueChangedEventArgs> handler)> listeners = new List<(Query, EventHandler<ValueChangedEventArgs>)>();

        public DatabaseReference RootReference => new DatabaseReference("");
        public DatabaseReference GetReference(string path) => new DatabaseReference(path);

        internal static string[] Split(string path) => path.Split('/', StringSplitOptions.RemoveEmptyEntries);

        // A copy of the stored value, with dictionaries for nodes and whole numbers as long; null where nothing is stored.
        internal static object Copy(object value) => value switch
        {
            IDictionary<string, object> node => node.Where(p => p.Value != null).ToDictionary(p => p.Key, p => Copy(p.Value)),
            int or short or byte => Convert.ToInt64(value),
            float => Convert.ToDouble(value),
            _ => value,
        };
    }

    public class Query
    {
        internal string path, orderBy;
        internal int limit = int.MaxValue;

        internal Query(string path) { this.path = string.Join("/", FirebaseDatabase.Split(path)); }

        public Query OrderByChild(string child) => new Query(path) { orderBy = child, limit = limit };
        public Query LimitToLast(int limit) => new Query(path) { orderBy = orderBy, limit = limit };

        public Task<DataSnapshot> GetValueAsync()
        {
            DataSnapshot snapshot = Snapshot();
            return Task.Run(() => snapshot);
        }

        // A new handler is told the data at once, and again after every write.
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                FirebaseDatabase.DefaultInstance.listeners.Add((this, value));
                value(this, new ValueChangedEventArgs(Snapshot()));
            }
            remove { FirebaseDatabase.DefaultInstance.listeners.Remove((this, value)); }
        }

        internal DataSnapshot Snapshot()
        {
            object node = FirebaseDatabase.DefaultInstance.root;
            foreach (string key in FirebaseDatabase.Split(path))
                node = node is Dictionary<string, object> children && children.TryGetValue(key, out object child) ? child : null;
            if (node is Dictionary<string, object> dict && orderBy != null)
            {
                var sorted = dict.OrderBy(p => p.Value is Dictionary<string, object> d && d.TryGetValue(orderBy, out object v) ? v : null).ToList();
                node = sorted.Skip(Math.Max(0, sorted.Count - limit)).ToDictionary(p => p.Key, p => p.Value);
            }
            return new DataSnapshot(FirebaseDatabase.Copy(node));
        }
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(string path) : base(path) { }

        public string Key => FirebaseDatabase.Split(path).LastOrDefault();

        public DatabaseReference Child(string pathString) => new DatabaseReference(path + "/" + pathString);

        // A reference to a new child with a fresh unique key; nothing is written yet.
        public DatabaseReference Push() => Child("-" + Guid.NewGuid().ToString("N").Substring(0, 19));

        // Each key is a path below this reference; its value is set there (null removes it). Then every listener is told.
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            foreach (var pair in update)
            {
                string[] keys = FirebaseDatabase.Split(path + "/" + pair.Key);
                Dictionary<string, object> node = FirebaseDatabase.DefaultInstance.root;
                foreach (string key in keys.Take(keys.Length - 1))
                {
                    if (!(node.TryGetValue(key, out object child) && child is Dictionary<string, object>)) node[key] = new Dictionary<string, object>();
                    node = (Dictionary<string, object>)node[key];
                }
                object value = FirebaseDatabase.Copy(pair.Value);
                if (value == null) node.Remove(keys.Last());
                else node[keys.Last()] = value;
            }
            foreach (var listener in FirebaseDatabase.DefaultInstance.listeners.ToList())
                listener.handler(listener.query, new ValueChangedEventArgs(listener.query.Snapshot()));
            return Task.CompletedTask;
        }
    }

    public class DataSnapshot
    {
        internal DataSnapshot(object value) { Value = value; }
        public object Value { get; }
        public string GetRawJsonValue() => JsonSerializer.Serialize(Value);
    }

    public class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }
        public DatabaseError DatabaseError { get; }
        public DataSnapshot Snapshot { get; }
    }

    public class DatabaseError
    {
        public string Message { get; }
    }
}
