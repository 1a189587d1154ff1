// Stand-in for System.Management (WMI): only the members that Monitor calls. The instances of each
// WMI class come from the "Wmi" object of the machine file, keyed by class name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Stubs;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObject
    {
        private readonly JsonElement properties;

        internal ManagementObject(JsonElement properties)
        {
            this.properties = properties;
        }

        /// <summary>A property's value: numbers come back as numbers, null as null.</summary>
        public object this[string propertyName]
        {
            get
            {
                if (!properties.TryGetProperty(propertyName, out JsonElement value))
                {
                    throw new ManagementException("Not found");
                }

                switch (value.ValueKind)
                {
                    case JsonValueKind.Number: return value.TryGetInt64(out long whole) ? whole : (object)value.GetDouble();
                    case JsonValueKind.Null: return null;
                    default: return value.ToString();
                }
            }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectSearcher(string scope, string queryString) : this(queryString) { }

        /// <summary>
        /// One object per instance of the class named after FROM. A class that the machine lacks
        /// fails, as WMI does for a class it doesn't support.
        /// </summary>
        public IEnumerable<ManagementObject> Get()
        {
            string className = Regex.Match(queryString, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            if (!Machine.Read().GetProperty("Wmi").TryGetProperty(className, out JsonElement instances))
            {
                throw new ManagementException("Not supported: " + className);
            }

            return instances.EnumerateArray().Select(instance => new ManagementObject(instance)).ToList();
        }
    }
}
