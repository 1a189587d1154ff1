// Stand-in for Windows performance counters (System.Diagnostics.PerformanceCounter): only the
// members that Monitor calls. Each counter's value comes from the "Counters" object of the machine
// file: category, then instance ("" for a category with one instance), then counter.
using System.Linq;
using System.Text.Json;
using Stubs;

namespace System.Diagnostics
{
    public class PerformanceCounter
    {
        private readonly string categoryName;
        private readonly string instanceName;

        public string CounterName { get; }

        public PerformanceCounter(string categoryName, string counterName) : this(categoryName, counterName, "") { }

        internal PerformanceCounter(string categoryName, string counterName, string instanceName)
        {
            this.categoryName = categoryName;
            this.instanceName = instanceName;
            CounterName = counterName;
            Lookup(categoryName, instanceName, counterName);
        }

        public float NextValue()
        {
            return Lookup(categoryName, instanceName, CounterName).GetSingle();
        }

        /// <summary>A stand-in counter holds no handle, so there is nothing to release.</summary>
        public void Dispose() { }

        /// <summary>An unknown category, instance or counter throws, as Windows does.</summary>
        internal static JsonElement Lookup(params string[] names)
        {
            JsonElement element = Machine.Read().GetProperty("Counters");
            foreach (string name in names)
            {
                if (!element.TryGetProperty(name, out element))
                {
                    throw new InvalidOperationException($"'{name}' does not exist among the performance counters.");
                }
            }

            return element;
        }
    }

    public class PerformanceCounterCategory
    {
        private readonly string categoryName;

        public PerformanceCounterCategory(string categoryName)
        {
            this.categoryName = categoryName;
        }

        public string[] GetInstanceNames()
        {
            return PerformanceCounter.Lookup(categoryName).EnumerateObject().Select(instance => instance.Name).ToArray();
        }

        public PerformanceCounter[] GetCounters(string instanceName)
        {
            return PerformanceCounter.Lookup(categoryName, instanceName).EnumerateObject()
                .Select(counter => new PerformanceCounter(categoryName, counter.Name, instanceName)).ToArray();
        }
    }
}
