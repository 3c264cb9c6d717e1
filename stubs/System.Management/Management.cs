// Stand-in for WMI (System.Management), which only Windows has. It answers
// "SELECT * FROM <class>" with the devices that the device stand-ins announce: each running
// stand-in keeps a file "<name>.dev" of "Property=value" lines (Class, ProcessId and the WMI
// properties) in the folder DeviceFolder; a file whose process has ended is ignored.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, string> _Properties;

        internal ManagementBaseObject(Dictionary<string, string> properties)
        {
            _Properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                // An unknown property name gives null in this stub, unlike System.Management,
                // which throws a ManagementException.
                _Properties.TryGetValue(propertyName, out string value);
                return value;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> _Objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _Objects = objects;
        }

        public IEnumerator GetEnumerator() => _Objects.GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public static string DeviceFolder => Path.Combine(Path.GetTempPath(), "talteza-wmi");

        private readonly string _ClassName;

        public ManagementObjectSearcher(string queryString)
        {
            // Only the class name after FROM is taken; a WHERE clause or a property list is
            // ignored here, whereas WMI applies them.
            _ClassName = Regex.Match(queryString, @"FROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        public ManagementObjectCollection Get()
        {
            var objects = new List<ManagementBaseObject>();
            if (Directory.Exists(DeviceFolder))
            {
                foreach (var file in Directory.GetFiles(DeviceFolder, "*.dev"))
                {
                    var properties = new Dictionary<string, string>();
                    try
                    {
                        foreach (var line in File.ReadAllLines(file))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                properties[line.Substring(0, split)] = line.Substring(split + 1);
                            }
                        }
                        Process.GetProcessById(int.Parse(properties["ProcessId"]));
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (string.Equals(properties["Class"], _ClassName, StringComparison.OrdinalIgnoreCase))
                    {
                        objects.Add(new ManagementBaseObject(properties));
                    }
                }
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }
}
