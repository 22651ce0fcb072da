// Stand-in for System.Management (WMI), which Mono does not implement: the types and members the parts call. Every host name
// is answered from this machine (there is no WMI service to connect to): the classes and methods Providers.cs knows, found by
// the class name of a path or a "SELECT ... FROM <class> [WHERE p=v [AND ...]]" query; any other class throws "Invalid class"
// as WMI does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ConnectionOptions
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public class ObjectGetOptions
    {
    }

    public class InvokeMethodOptions
    {
    }

    /// <summary>A path such as \\host\root\CIMV2:Win32_Process or win32_logicaldisk.deviceid='C:'.</summary>
    public class ManagementPath
    {
        public ManagementPath(string path) { Path = path; }

        public string Path { get; set; }

        /// <summary>The class the path names: after the namespace's ':' and before a key's '.'.</summary>
        public string ClassName
        {
            get
            {
                string name = Path ?? "";
                if (name.Contains(":")) name = name.Substring(name.LastIndexOf(':') + 1);
                return name.Contains(".") ? name.Substring(0, name.IndexOf('.')) : name;
            }
        }
    }

    public class ManagementScope
    {
        public ManagementScope(string path) : this(path, new ConnectionOptions()) { }

        public ManagementScope(string path, ConnectionOptions options)
        {
            Path = new ManagementPath(path);
            Options = options;
        }

        public ManagementPath Path { get; set; }
        public ConnectionOptions Options { get; set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query) { QueryString = query; }

        public string QueryString { get; set; }
    }

    public class PropertyData
    {
        internal PropertyData(object value) { Value = value; }

        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementBaseObject owner;

        internal PropertyDataCollection(ManagementBaseObject owner) { this.owner = owner; }

        public PropertyData this[string name]
        {
            get { return new PropertyData(owner[name]); }
        }
    }

    /// <summary>A class's instance, or the in and out parameters of a method: named values.</summary>
    public class ManagementBaseObject : IDisposable
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject() { }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!values.TryGetValue(propertyName, out value)) throw new ManagementException("Not found");
                return value;
            }
            set { values[propertyName] = value; }
        }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(this); } }

        public object GetPropertyValue(string propertyName) { return this[propertyName]; }

        public void Dispose() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal string className;

        internal ManagementObject() { }

        /// <summary>The instance a path with a key names, such as win32_logicaldisk.deviceid='C:'.</summary>
        public ManagementObject(string path)
        {
            Path = new ManagementPath(path);
            className = Path.ClassName;
        }

        public ManagementPath Path { get; set; }
        public ManagementScope Scope { get; set; }

        /// <summary>Reads the instance the path names.</summary>
        public void Get()
        {
            Match key = Regex.Match(Path.Path, @"\.(\w+)\s*=\s*'?([^']*)'?$");
            string where = key.Success ? key.Groups[1].Value + "='" + key.Groups[2].Value + "'" : null;
            foreach (ManagementObject instance in Providers.Instances(className, where))
            {
                foreach (KeyValuePair<string, object> value in instance.values) values[value.Key] = value.Value;
                return;
            }
            throw new ManagementException("Not found");
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return Providers.Invoke(className, methodName, inParameters ?? new ManagementBaseObject(), this);
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass() { }

        public ManagementClass(string path) : base(path) { }

        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
            Scope = scope;
            Path = path;
        }

        public new ManagementPath Path
        {
            get { return base.Path; }
            set { base.Path = value; className = value.ClassName; }
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Providers.Instances(className, null));
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher() { }

        public ManagementObjectSearcher(string query) : this(new ManagementScope(@"\\.\root\CIMV2"), new ObjectQuery(query)) { }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            Scope = scope;
            Query = query;
        }

        public ManagementScope Scope { get; set; }
        public ObjectQuery Query { get; set; }

        public ManagementObjectCollection Get()
        {
            Match select = Regex.Match(Query.QueryString, @"^\s*select\s+.+?\s+from\s+(\w+)(?:\s+where\s+(.+?))?\s*$", RegexOptions.IgnoreCase);
            if (!select.Success) throw new ManagementException("Invalid query");
            return new ManagementObjectCollection(Providers.Instances(select.Groups[1].Value, select.Groups[2].Success ? select.Groups[2].Value : null));
        }

        public void Dispose() { }
    }
}
