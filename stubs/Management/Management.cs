// Stand-in for WMI's System.Management (Windows' printer list), which throws under Mono.
// Only the printer class Win32_Printer is served: one object a printer of the machine's printers
// file (StandIns.PrintersFile), with the properties Name and DriverName. Only the members the
// programs call are here.
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using StandIns;

namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(ManagementObject.Instances(path));
        }

        /// <summary>
        /// This stub releases nothing on Dispose, while System.Management's ManagementClass frees
        /// the WMI object it holds.
        /// </summary>
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        // The one WQL form the programs build: SELECT * FROM class [WHERE property LIKE 'pattern'].
        private static readonly Regex Wql = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s+LIKE\s+'((?:[^'\\]|\\.)*)')?\s*$",
            RegexOptions.IgnoreCase);
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Wql.Match(query);
            // Queries outside that one form throw NotSupportedException in this stub, while
            // System.Management runs any WQL query.
            if (!m.Success) throw new NotSupportedException("Query not supported by the stand-in: " + query);
            List<ManagementObject> found = ManagementObject.Instances(m.Groups[1].Value);
            if (m.Groups[2].Success)
            {
                Regex like = LikeToRegex(Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1"));
                found = found.FindAll(o => like.IsMatch(Convert.ToString(o.GetPropertyValue(m.Groups[2].Value))));
            }
            return new ManagementObjectCollection(found);
        }

        /// <summary>WQL LIKE: % any run of characters, _ one character, [..] one of a set; no case.</summary>
        private static Regex LikeToRegex(string pattern)
        {
            var sb = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                if (c == '%') sb.Append(".*");
                else if (c == '_') sb.Append('.');
                else if (close > i) { sb.Append(pattern, i, close - i + 1); i = close; }
                else sb.Append(Regex.Escape(c.ToString()));
            }
            return new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        public void Dispose() { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose() { }
    }

    public class ManagementObject
    {
        private readonly PropertyDataCollection properties = new PropertyDataCollection();

        internal static List<ManagementObject> Instances(string className)
        {
            if (!string.Equals(className, "Win32_Printer", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Class not served by the stand-in: " + className);
            var list = new List<ManagementObject>();
            foreach (InstalledPrinter p in PrintersFile.Read())
            {
                var o = new ManagementObject();
                o.properties.Add(new PropertyData("Name", p.Name));
                o.properties.Add(new PropertyData("DriverName", p.DriverName));
                list.Add(o);
            }
            return list;
        }

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName].Value;
        }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> items = new List<PropertyData>();

        internal void Add(PropertyData data)
        {
            items.Add(data);
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData data = items.Find(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                // An unknown property throws ArgumentException in this stub, while
                // System.Management throws ManagementException.
                if (data == null) throw new ArgumentException("Not found: " + propertyName, "propertyName");
                return data;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
