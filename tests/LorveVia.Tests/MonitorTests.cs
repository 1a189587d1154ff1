using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

// Every test points STUB_MACHINE at its own machine file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorveVia.Tests
{
    public class MonitorTests
    {
        /// <summary>
        /// Created once for the run. Every test overwrites the whole file before its Monitor reads
        /// anything, so the order the tests run in does not matter.
        /// </summary>
        private static readonly string MachinePath = Path.GetTempFileName();

        private static object Sensor(string name, string type, float? value)
        {
            return new { Name = name, SensorType = type, Value = value };
        }

        private static object Hardware(string type, string name, object[] sensors, object[] subHardware = null, string report = "")
        {
            return new { HardwareType = type, Name = name, Report = report, Sensors = sensors, SubHardware = subHardware ?? new object[0] };
        }

        /// <summary>A motherboard whose sensors are on its SuperIO sub-hardware, as the sensor library lists them.</summary>
        private static object Board(params object[] superIoSensors)
        {
            // The board entry has no sensors of its own, so its sensor readings come from the
            // SuperIO child.
            return Hardware("Motherboard", "Test Board", new object[0], new[] { Hardware("SuperIO", "Test SuperIO", superIoSensors) });
        }

        /// <summary>Two 8 GiB modules, the Memory counter, the GPU Engine counters unless left out, and the thermal zones when given.</summary>
        private static void WriteMachine(object[] hardware, object[] thermalZones = null, bool gpuEngine = true)
        {
            // Two modules of 8589934592 bytes each sum to 17179869184, the total the first test
            // expects.
            var wmi = new Dictionary<string, object>
            {
                ["Win32_PhysicalMemory"] = new[] { new { Capacity = 8589934592L, Speed = 3200 }, new { Capacity = 8589934592L, Speed = 3200 } },
            };
            if (thermalZones != null)
            {
                wmi["MSAcpi_ThermalZoneTemperature"] = thermalZones;
            }

            // The single Memory instance "" gives 9216 Available MBytes, which shows up as
            // SetOrGet_Memory_Clock. The Copy engine is the one GPU Engine instance that is not
            // 3D.
            var counters = new Dictionary<string, object>
            {
                ["Memory"] = new Dictionary<string, object> { [""] = new Dictionary<string, float> { ["Available MBytes"] = 9216 } },
                ["GPU Engine"] = new Dictionary<string, object>
                {
                    ["pid_4_luid_0x0_0x1_phys_0_eng_0_engtype_3D"] = new Dictionary<string, float> { ["Utilization Percentage"] = 12.5f },
                    ["pid_90_luid_0x0_0x1_phys_0_eng_0_engtype_3D"] = new Dictionary<string, float> { ["Utilization Percentage"] = 20 },
                    ["pid_90_luid_0x0_0x1_phys_0_eng_5_engtype_Copy"] = new Dictionary<string, float> { ["Utilization Percentage"] = 3 },
                },
            };
            if (!gpuEngine)
            {
                counters.Remove("GPU Engine");
            }
            File.WriteAllText(MachinePath, JsonSerializer.Serialize(new { Hardware = hardware, Wmi = wmi, Counters = counters }));
            Environment.SetEnvironmentVariable("STUB_MACHINE", MachinePath);
        }

        private static Monitor Refreshed(object[] hardware, object[] thermalZones = null, bool gpuEngine = true)
        {
            WriteMachine(hardware, thermalZones, gpuEngine);
            Monitor monitor = new Monitor();
            monitor.GetComputerInfo();
            return monitor;
        }

        /// <summary>
        /// Values differ across sensors, so each assertion shows which sensor a reading came from.
        /// Names such as CPU Package and GPU Core repeat across sensor types and are told apart
        /// only by type.
        /// </summary>
        private static object[] Desktop()
        {
            return new[]
            {
                Board(Sensor("CPU Core", "Temperature", 41), Sensor("CPU Fan", "Fan", 1200), Sensor("System Fan #1", "Fan", 800)),
                Hardware("Cpu", "Test CPU", new[]
                {
                    Sensor("CPU Core #1", "Clock", 4489.5f), Sensor("CPU Package", "Temperature", 45.5f), Sensor("CPU Total", "Load", 12.5f),
                    Sensor("CPU Package", "Power", 31.5f), Sensor("CPU Core", "Voltage", 1.25f),
                }),
                Hardware("Memory", "Test Memory", new[] { Sensor("Memory", "Load", 43.5f), Sensor("Memory Used", "Data", 6.5f), Sensor("Memory Available", "Data", 9.5f) }),
                // The core temperature is listed before the core clock and load and the VR SoC fallback, as a GPU lists them.
                Hardware("GpuAmd", "Test GPU", new[]
                {
                    Sensor("GPU Core", "Temperature", 52), Sensor("GPU VR SoC", "Temperature", 60), Sensor("GPU Core", "Clock", 1830), Sensor("GPU Memory", "Clock", 7500),
                    Sensor("GPU Core", "Voltage", 0.75f), Sensor("GPU Fan", "Fan", 1450), Sensor("GPU Core", "Load", 37), Sensor("GPU Power", "Load", 45),
                }),
                Hardware("Storage", "Test SSD", new[] { Sensor("Temperature", "Temperature", 38), Sensor("Used Space", "Load", 61.5f) }),
            };
        }

        /// <summary>
        /// No refresh runs here. The memory total comes from the WMI modules alone, with an empty
        /// hardware list.
        /// </summary>
        [Fact]
        public void StartSetsVersionAndSumsMemoryModules()
        {
            WriteMachine(new object[0]);
            Monitor monitor = new Monitor();

            Assert.Equal("V_202505022_PM01", monitor.SetOrGet_SDK_Version);
            Assert.Equal("17179869184", monitor.SetOrGet_Memory_Total);
        }

        /// <summary>
        /// GPU power 45 comes from the GPU Power sensor of type Load, and the motherboard's 41 from
        /// the SuperIO's CPU Core temperature.
        /// </summary>
        [Fact]
        public void GetComputerInfoFillsDetailedReadings()
        {
            Monitor monitor = Refreshed(Desktop());

            Assert.Equal("Test CPU", monitor.SetOrGet_Cpu_Name);
            Assert.Equal(45.5f, monitor.SetOrGet_Cpu_Temperature);
            Assert.Equal(4489.5f, monitor.SetOrGet_Cpu_Clock);
            Assert.Equal(12.5f, monitor.SetOrGet_Cpu_Load);
            Assert.Equal(1.25f, monitor.SetOrGet_Cpu_Voltage);
            Assert.Equal(31.5f, monitor.SetOrGet_Cpu_Power);
            Assert.Equal("Test GPU", monitor.SetOrGet_Gpu_Name);
            Assert.Equal(52, monitor.SetOrGet_Gpu_Temperature);
            Assert.Equal(1830, monitor.SetOrGet_Gpu_CoreClock);
            Assert.Equal(7500, monitor.SetOrGet_Gpu_MemoryClock);
            Assert.Equal(37, monitor.SetOrGet_Gpu_CoreLoad);
            Assert.Equal(0.75f, monitor.SetOrGet_Gpu_Voltage);
            Assert.Equal(45, monitor.SetOrGet_Gpu_Power);
            Assert.Equal(1450, monitor.SetOrGet_Gpu_Fan);
            Assert.Equal("Test Board", monitor.SetOrGet_Motherboard_Name);
            Assert.Equal(41, monitor.SetOrGet_Motherboard_Temperature);
            Assert.Equal(1200, monitor.SetOrGet_Cpu_Fan);
            // The GPU is read after the motherboard and must not clear the CPU fan's max.
            Assert.Equal(1200, monitor.SetOrGet_Cpu_Fan_MaX);
            Assert.Equal(43.5f, monitor.SetOrGet_Memory_Load);
            Assert.Equal(6.5f, monitor.SetOrGet_Memory_Used);
            Assert.Equal(9.5f, monitor.SetOrGet_Memory_Available);
            Assert.Equal(9216, monitor.SetOrGet_Memory_Clock);
            Assert.Equal("Test SSD", monitor.SetOrGet_Storage_Name);
            Assert.Equal(38, monitor.SetOrGet_Storage_Temperature);
            Assert.Equal(61.5f, monitor.SetOrGet_Storage_Load);
        }

        /// <summary>
        /// Only GetInfo runs. CpuTemperature 45 and CpuFrequency 4489 are the whole parts of 45.5
        /// and 4489.5, and MemoryUtilization 6.5 matches Memory Used, not the 43.5 load.
        /// </summary>
        [Fact]
        public void GetInfoFillsSummaryReadings()
        {
            WriteMachine(Desktop());
            Monitor monitor = new Monitor();
            monitor.GetInfo();

            Assert.Equal("Test CPU", monitor.CpuName);
            Assert.Equal(45, monitor.CpuTemperature);
            Assert.Equal(4489, monitor.CpuFrequency);
            Assert.Equal(12.5f, monitor.CpuUsage);
            Assert.Equal(1.25f, monitor.CpuVoltage);
            Assert.Equal("Test GPU", monitor.GpuName);
            // The core clock and load listed after the core temperature must not take its place.
            Assert.Equal(52, monitor.GpuTemperature);
            Assert.Equal(37, monitor.GpuUsage);
            Assert.Equal("Test Board", monitor.MotherboardName);
            Assert.Equal("Test Memory", monitor.MemoryName);
            Assert.Equal(6.5f, monitor.MemoryUtilization);
        }

        /// <summary>
        /// Only counters are needed: the 3D engines give 12.5 + 20 = 32.5, and the Copy engine's 3
        /// is left out.
        /// </summary>
        [Fact]
        public void GpuUsageSumsOnlyThe3DEngines()
        {
            WriteMachine(new object[0]);

            Assert.Equal(32.5f, Monitor.GetGPUUsage(Monitor.GetGPUCounters()));
        }

        [Fact]
        public void FanRuleLatchesTheFirstSpinningFanAndReportsItStoppedAsZero()
        {
            // CPU Fan reads 0, so the first fan that spins, System Fan #1 at 900, is taken.
            Monitor monitor = Refreshed(new[] { Board(Sensor("CPU Fan", "Fan", 0), Sensor("System Fan #1", "Fan", 900), Sensor("System Fan #2", "Fan", 700)) });
            Assert.Equal(900, monitor.SetOrGet_Cpu_Fan);

            WriteMachine(new[] { Board(Sensor("CPU Fan", "Fan", 1100), Sensor("System Fan #1", "Fan", 0), Sensor("System Fan #2", "Fan", 700)) });
            monitor.GetComputerInfo();
            Assert.Equal(0, monitor.SetOrGet_Cpu_Fan);
            Assert.Equal(900, monitor.SetOrGet_Cpu_Fan_MaX);
        }

        /// <summary>
        /// The temperature sensors of a fallback chain without its first <paramref name="missing"/>
        /// names; the n-th name reads 50 + n. Listed from the last fallback up, so that no later
        /// sensor of the list overwrites an earlier link of the chain.
        /// </summary>
        private static object[] Chain(int missing, params string[] names)
        {
            // With missing 1 and four names, the values are 50, 51, 52 and 53. Skipping one leaves
            // 51, 52, 53, which reversed gives 53, 52, 51, and the chain's reading is 51.
            return names.Select((name, n) => Sensor(name, "Temperature", 50 + n)).Skip(missing).Reverse().ToArray();
        }

        [Theory]
        [InlineData(0, 50)]
        [InlineData(1, 51)]
        [InlineData(2, 52)]
        [InlineData(3, 53)]
        public void CpuTemperatureFallsBackInOrder(int missing, float expected)
        {
            Monitor monitor = Refreshed(new[] { Hardware("Cpu", "CPU", Chain(missing, "CPU Package", "Core Average", "Core Max", "Core (Tctl/Tdie)")) });

            Assert.Equal(expected, monitor.SetOrGet_Cpu_Temperature);
        }

        [Theory]
        [InlineData(0, 50)]
        [InlineData(1, 51)]
        [InlineData(2, 52)]
        [InlineData(3, 53)]
        [InlineData(4, 54)]
        [InlineData(5, 49.95)] // the first thermal zone with a reading: 3231 tenths of a kelvin
        public void MotherboardTemperatureFallsBackInOrderThenToTheThermalZone(int missing, float expected)
        {
            // The null zone is passed over. 3231 tenths is 323.1 K, and 323.1 − 273.15 = 49.95 °C.
            // With missing 5, the board has no temperature sensor at all, so only the zones
            // remain.
            object[] zones = { new { CurrentTemperature = (int?)null }, new { CurrentTemperature = (int?)3231 }, new { CurrentTemperature = (int?)3331 } };
            Monitor monitor = Refreshed(new[] { Board(Chain(missing, "CPU Core", "CPU", "System", "Chipset", "Temperature #1")) }, zones);

            Assert.Equal(expected, monitor.SetOrGet_Motherboard_Temperature, 3);
        }

        [Theory]
        [InlineData(0, 50)]
        [InlineData(1, 51)]
        [InlineData(2, 52)]
        public void GpuTemperatureFallsBackInOrder(int missing, float expected)
        {
            Monitor monitor = Refreshed(new[] { Hardware("GpuAmd", "GPU", Chain(missing, "GPU Core", "GPU VR SoC", "GPU Hot Spot")) });

            Assert.Equal(expected, monitor.SetOrGet_Gpu_Temperature);
        }

        [Fact]
        public void GpuWithoutCoreSensorsTakesLoadFromCountersAndTemperatureFromReport()
        {
            // The GPU has only a fan. Its core load falls back to the 3D engine sum of 32.5, and
            // GetInfo takes 58 from the report line Sensor[0].CurrentTemp.
            Monitor monitor = Refreshed(new[] { Hardware("GpuNvidia", "GPU", new[] { Sensor("GPU Fan", "Fan", 1300) }, report: "Thermal\n  Sensor[0].CurrentTemp : 58\n") });
            monitor.GetInfo();

            Assert.Equal(32.5f, monitor.SetOrGet_Gpu_CoreLoad);
            Assert.Equal(58, monitor.GpuTemperature);
        }

        [Fact]
        public void OnlyTheFirstGpuAndDriveAreReadAndNamesLatch()
        {
            // The integrated GPU is listed first, with no sensors. The detailed GPU readings come
            // from First GPU, not from the second GPU's 90, while GetInfo's GpuName is the
            // integrated one. Running GetInfo afterwards leaves the detailed names unchanged.
            Monitor monitor = Refreshed(new[]
            {
                Hardware("GpuIntel", "Integrated GPU", new object[0]),
                Hardware("GpuNvidia", "First GPU", new[] { Sensor("GPU Core", "Load", 30) }),
                Hardware("GpuAmd", "Second GPU", new[] { Sensor("GPU Core", "Load", 90) }),
                Hardware("Storage", "First drive", new[] { Sensor("Temperature", "Temperature", 35) }),
                Hardware("Storage", "Second drive", new[] { Sensor("Temperature", "Temperature", 45) }),
            });
            monitor.GetInfo();

            Assert.Equal("First GPU", monitor.SetOrGet_Gpu_Name);
            Assert.Equal(30, monitor.SetOrGet_Gpu_CoreLoad);
            Assert.Equal("First drive", monitor.SetOrGet_Storage_Name);
            Assert.Equal(35, monitor.SetOrGet_Storage_Temperature);
            Assert.Equal("Integrated GPU", monitor.GpuName);
        }

        [Fact]
        public void MissingThermalZoneClassAndGpuEngineCategoryAreLoggedAndTheRefreshStillFills()
        {
            // Output is captured to check the logged failures. It is restored in finally, so a
            // refresh that throws does not leave later tests writing into this writer.
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            Monitor monitor;
            try
            {
                monitor = Refreshed(new[] { Board(Sensor("CPU Fan", "Fan", 1000)), Hardware("Cpu", "CPU", new[] { Sensor("CPU Total", "Load", 20) }) }, gpuEngine: false);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Both failures are only logged. With no board temperature sensor and no thermal zone
            // class, the temperature is 0, while the fan, the CPU load and the Memory counter are
            // still read.
            Assert.Contains("WMI操作03失败", log.ToString());
            Assert.Contains("WMI操作01失败", log.ToString());
            Assert.Equal(0, monitor.SetOrGet_Motherboard_Temperature);
            Assert.Equal(1000, monitor.SetOrGet_Cpu_Fan);
            Assert.Equal(20, monitor.SetOrGet_Cpu_Load);
            Assert.Equal(9216, monitor.SetOrGet_Memory_Clock);
        }
    }
}
