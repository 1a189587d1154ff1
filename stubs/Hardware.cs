// Stand-in for LibreHardwareMonitorLib (namespace LibreHardwareMonitor.Hardware): only the members
// that Monitor and UpdateVisitor call. The hardware tree and its sensor readings come from the
// "Hardware" list of the machine file instead of from the devices of a Windows PC.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Stubs;

namespace LibreHardwareMonitor.Hardware
{
    /// <summary>
    /// Imitates the sensor library's computer, hardware and sensor types. The hardware tree is read
    /// from the machine file when Open runs, and each Update reads the file again for its sensor
    /// values. HardwareType and SensorType hold only some of the library's members: the library
    /// also has hardware types such as Network and sensor types such as Current.
    /// </summary>
    public enum HardwareType { Motherboard, SuperIO, Cpu, Memory, GpuNvidia, GpuAmd, GpuIntel, Storage }

    public enum SensorType { Voltage, Clock, Temperature, Load, Fan, Power, Data }

    public interface IVisitor
    {
        void VisitComputer(IComputer computer);
        void VisitHardware(IHardware hardware);
        void VisitSensor(ISensor sensor);
        void VisitParameter(IParameter parameter);
    }

    public interface IParameter { }

    public interface IComputer
    {
        void Traverse(IVisitor visitor);
    }

    public interface ISensor
    {
        string Name { get; }
        SensorType SensorType { get; }
        float? Value { get; }
        float? Max { get; }
    }

    public interface IHardware
    {
        string Name { get; }
        HardwareType HardwareType { get; }
        ISensor[] Sensors { get; }
        IHardware[] SubHardware { get; }
        void Update();
        string GetReport();
        void Accept(IVisitor visitor);
    }

    public class Computer : IComputer
    {
        /// <summary>
        /// These flags count only when Open runs. In the library, changing one on a computer that
        /// is already open adds or removes that class of hardware at once.
        /// </summary>
        public bool IsMotherboardEnabled { get; set; }
        public bool IsControllerEnabled { get; set; }
        public bool IsCpuEnabled { get; set; }
        public bool IsGpuEnabled { get; set; }
        public bool IsStorageEnabled { get; set; }
        public bool IsMemoryEnabled { get; set; }

        public IList<IHardware> Hardware { get; private set; } = new List<IHardware>();

        /// <summary>
        /// Builds the hardware tree from the file, in the file's order, leaving out the classes
        /// that are not enabled. The sensors have no value until their hardware is updated.
        /// </summary>
        public void Open()
        {
            Hardware = StubHardware.Children(Machine.Read(), "Hardware", null)
                .Where(hardware => IsEnabled(hardware.HardwareType))
                .ToList<IHardware>();
        }

        private bool IsEnabled(HardwareType type)
        {
            switch (type)
            {
                case HardwareType.Motherboard: return IsMotherboardEnabled;
                case HardwareType.Cpu: return IsCpuEnabled;
                case HardwareType.Memory: return IsMemoryEnabled;
                case HardwareType.Storage: return IsStorageEnabled;
                case HardwareType.GpuNvidia:
                case HardwareType.GpuAmd:
                case HardwareType.GpuIntel: return IsGpuEnabled;
                default: return IsControllerEnabled;
            }
        }

        public void Accept(IVisitor visitor)
        {
            visitor.VisitComputer(this);
        }

        public void Traverse(IVisitor visitor)
        {
            foreach (IHardware hardware in Hardware)
            {
                hardware.Accept(visitor);
            }
        }
    }

    internal class StubSensor : ISensor
    {
        public string Name { get; set; }
        public SensorType SensorType { get; set; }
        public float? Value { get; private set; }
        public float? Max { get; private set; }

        public void Take(JsonElement value)
        {
            Value = value.ValueKind == JsonValueKind.Null ? (float?)null : value.GetSingle();
            if (Value > (Max ?? float.MinValue))
            {
                Max = Value;
            }
        }
    }

    internal class StubHardware : IHardware
    {
        private readonly StubHardware parent;
        private readonly int index;

        public string Name { get; private set; }
        public HardwareType HardwareType { get; private set; }
        public ISensor[] Sensors { get; private set; }
        public IHardware[] SubHardware { get; private set; }

        private StubHardware(JsonElement entry, StubHardware parent, int index)
        {
            this.parent = parent;
            this.index = index;
            Name = entry.GetProperty("Name").GetString();
            HardwareType = Enum.Parse<HardwareType>(entry.GetProperty("HardwareType").GetString());
            Sensors = List(entry, "Sensors").Select(sensor => new StubSensor
            {
                Name = sensor.GetProperty("Name").GetString(),
                SensorType = Enum.Parse<SensorType>(sensor.GetProperty("SensorType").GetString()),
            }).ToArray<ISensor>();
            SubHardware = Children(entry, "SubHardware", this).ToArray<IHardware>();
        }

        internal static IEnumerable<StubHardware> Children(JsonElement entry, string list, StubHardware parent)
        {
            return List(entry, list).Select((child, index) => new StubHardware(child, parent, index)).ToList();
        }

        private static IEnumerable<JsonElement> List(JsonElement entry, string name)
        {
            return entry.TryGetProperty(name, out JsonElement list) ? list.EnumerateArray() : Enumerable.Empty<JsonElement>();
        }

        /// <summary>This hardware's entry in a fresh read of the file.</summary>
        private JsonElement Entry()
        {
            return parent == null
                ? Machine.Read().GetProperty("Hardware")[index]
                : parent.Entry().GetProperty("SubHardware")[index];
        }

        /// <summary>Takes this hardware's own sensor values from the file; sub-hardware is not updated.</summary>
        public void Update()
        {
            JsonElement[] values = List(Entry(), "Sensors").ToArray();
            for (int i = 0; i < Sensors.Length; i++)
            {
                ((StubSensor)Sensors[i]).Take(values[i].GetProperty("Value"));
            }
        }

        public string GetReport()
        {
            return Entry().TryGetProperty("Report", out JsonElement report) ? report.GetString() : "";
        }

        public void Accept(IVisitor visitor)
        {
            visitor.VisitHardware(this);
        }
    }
}
