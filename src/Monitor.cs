/*
 * Collects CPU, GPU, motherboard, memory and storage readings from LibreHardwareMonitor sensors,
 * WMI queries and Windows performance counters, and stores them in public properties for callers
 * to read. The constructor records total installed RAM, opens a Computer with six device groups
 * enabled, and prepares a memory counter and an ACPI thermal-zone query; both refresh methods
 * depend on these fields. GetComputerInfo walks the hardware list into the GetInfo_* methods,
 * which fill the SetOrGet_* properties, then fills zero values from performance counters and WMI.
 * GetInfo is a separate path that fills the short-named properties through GetCpuInfo, GetGpuInfo
 * and GetMemoryInfo, falling back to parsed report text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using LibreHardwareMonitor.Hardware;

/// <summary>
/// 
/// 硬件信息获取（硬件版本PM01）
/// 
/// 使用到的第三方库：
/// 
/// System.Management;
/// System.Diagnostics;
/// LibreHardwareMonitorLib
/// 
/// 功能：读取CPU、显卡、主板、内存、存储器信息
/// 功能版本：V_202505022_PM01
/// 
/// </summary>


namespace LorveVia
{
    /// <summary>
    /// Holds two independent groups of results: the short-named properties are written only by
    /// GetInfo and its helpers, the SetOrGet_* properties only by the constructor and
    /// GetComputerInfo. Neither refresh path reads the other's group, so a caller must call the
    /// method that matches the properties it reads. One instance keeps one opened Computer, and
    /// g_getFanNumName carries the chosen fan sensor from one GetComputerInfo call to the next.
    /// </summary>
    public class Monitor
    {
        /// <summary>
        /// Taken from the first CPU item GetInfo sees; once set it is never replaced, even if a
        /// later call reports another name.
        /// </summary>
        public string CpuName { get; set; }

        /// <summary>
        /// Whole degrees, the higher of two CPU readings chosen in GetCpuInfo; 0 when neither
        /// reading exists.
        /// </summary>
        public int CpuTemperature { get; set; }

        /// <summary>
        /// Written twice per CPU in GetInfo: first from the report text by GetCpuInfo, then
        /// overwritten with the whole-MHz value of the last clock sensor whose name contains "#1",
        /// which is 0 if none does.
        /// </summary>
        public float CpuFrequency { get; set; }

        /// <summary>
        /// Percentage from the CPU Total load sensor; kept from the previous call when that sensor
        /// is absent, since nothing resets it.
        /// </summary>
        public float CpuUsage { get; set; }

        /// <summary>
        /// From the CPU Core voltage sensor as read by GetCpuInfo; not reset between calls.
        /// </summary>
        public float CpuVoltage { get; set; }

        /// <summary>
        /// First GPU name GetInfo sees, Intel GPUs included. GpuTemperature and GpuUsage, by
        /// contrast, are rewritten for each GPU in turn, so with several GPUs they end up holding
        /// the last one visited.
        /// </summary>
        public string GpuName { get; set; }

        /// <summary>
        /// Whole degrees from the GPU Core temperature sensor, or from the report's
        /// Sensor[0].CurrentTemp line when the stored value is zero or below.
        /// </summary>
        public int GpuTemperature { get; set; }

        public int GpuFrequency { get; set; }

        public string GpuRamSize { get; set; }

        /// <summary>
        /// GPU load percentage from a load sensor named D3D 3D or GPU Core; the last such sensor in
        /// the list wins.
        /// </summary>
        public float GpuUsage { get; set; }

        public float GpuVoltage { get; set; }

        /// <summary>
        /// Name of the first motherboard GetInfo sees; set once and then kept.
        /// </summary>
        public string MotherboardName { get; set; }

        public int MotherboardTemperature { get; set; }

        /// <summary>
        /// Name of the first memory item GetInfo sees; set once and then kept.
        /// </summary>
        public string MemoryName { get; set; }

        public int MemoryFrequency { get; set; }

        /// <summary>
        /// Taken from the Memory Used data sensor, the same reading GetInfo_Memory stores in
        /// SetOrGet_Memory_Used, so it holds an amount of memory rather than a percentage.
        /// </summary>
        public float MemoryUtilization { get; set; }


        /// <summary>
        /// Set once in the constructor; no refresh method changes it.
        /// </summary>
        public string SetOrGet_SDK_Version { get; set; }

        /// <summary>
        /// Name of the first NVIDIA or AMD GPU in the hardware list on each GetComputerInfo call;
        /// later GPUs of those types are skipped.
        /// </summary>
        public string SetOrGet_Gpu_Name { get; set; }

        public string SetOrGet_Gpu_RamSize { get; set; }

        /// <summary>
        /// Chosen in GetInfo_Gpu by priority: GPU Core temperature, else GPU VR SoC if seen while
        /// still zero, else GPU Hot Spot; stays 0 when all of these are zero or absent.
        /// </summary>
        public float SetOrGet_Gpu_Temperature { get; set; }

        /// <summary>
        /// Core clock from the GPU Core clock sensor; reset to 0 at the start of each
        /// GetComputerInfo call, so it reads 0 when no such sensor exists.
        /// </summary>
        public float SetOrGet_Gpu_CoreClock { get; set; }

        /// <summary>
        /// GPU Memory clock; unlike the core clock it is not reset per call, so a missing sensor
        /// leaves the previous value in place.
        /// </summary>
        public float SetOrGet_Gpu_MemoryClock { get; set; }

        /// <summary>
        /// GPU Core load from the sensor library when it is nonzero; otherwise GetComputerInfo
        /// replaces it with the summed 3D utilization of the GPU Engine performance counters.
        /// </summary>
        public float SetOrGet_Gpu_CoreLoad { get; set; }

        /// <summary>
        /// GPU Core voltage; reset to 0 on each GetComputerInfo call.
        /// </summary>
        public float SetOrGet_Gpu_Voltage { get; set; }

        /// <summary>
        /// Written by either the Power-type reading under GPU Core or the Load-type reading of the
        /// GPU Power sensor; whichever comes later in the sensor list is kept.
        /// </summary>
        public float SetOrGet_Gpu_Power { get; set; }

        /// <summary>
        /// GPU Fan speed; not reset between calls.
        /// </summary>
        public float SetOrGet_Gpu_Fan { get; set; }

        /// <summary>
        /// This and the other *_Max values copy the sensor's Max, the highest value the library has
        /// recorded for that sensor, not a rated hardware limit.
        /// </summary>
        public float SetOrGet_Gpu_CoreClock_Max { get; set; }

        /// <summary>
        /// Reset to 0 at the start of GetInfo_Gpu and written only by the GPU Fan sensor.
        /// </summary>
        public float SetOrGet_Gpu_Fan_Max { get; set; }

        /// <summary>
        /// Written at the same points as SetOrGet_Gpu_Power, from the same sensor.
        /// </summary>
        public float SetOrGet_Gpu_Power_Max { get; set; }

        /// <summary>
        /// Motherboard name, replaced on every GetComputerInfo call that finds a motherboard.
        /// </summary>
        public string SetOrGet_Motherboard_Name { get; set; }

        /// <summary>
        /// Chosen through layered fallbacks: motherboard sub-hardware sensors in
        /// GetInfo_Motherboard first, then the ACPI thermal zone query in GetComputerInfo only when
        /// those left it at zero.
        /// </summary>
        public float SetOrGet_Motherboard_Temperature { get; set; }

        /// <summary>
        /// CPU name, replaced on every GetComputerInfo call; with several CPU items the last one
        /// visited wins.
        /// </summary>
        public string SetOrGet_Cpu_Name { get; set; }

        /// <summary>
        /// Reset to 0 per CPU item and chosen in GetInfo_Cpu: CPU Package temperature first, then
        /// Core Average, Core Max, Core (Tctl/Tdie) and CCD1 (Tdie).
        /// </summary>
        public float SetOrGet_Cpu_Temperature { get; set; }


        /// <summary>
        /// Clock of the last CPU clock sensor whose name contains "#1"; names such as "Core #10"
        /// also match, so with many cores the last match in sensor order is what gets stored.
        /// </summary>
        public float SetOrGet_Cpu_Clock { get; set; }

        /// <summary>
        /// CPU Total load percentage from GetInfo_Cpu.
        /// </summary>
        public float SetOrGet_Cpu_Load { get; set; }

        /// <summary>
        /// CPU Core voltage from GetInfo_Cpu.
        /// </summary>
        public float SetOrGet_Cpu_Voltage { get; set; }

        /// <summary>
        /// CPU Package power, or the Package power sensor when its reading is above zero; the later
        /// of the two in sensor order wins.
        /// </summary>
        public float SetOrGet_Cpu_Power { get; set; }

        /// <summary>
        /// Despite the CPU prefix, filled from motherboard sub-hardware fan sensors chosen in
        /// GetInfo_Motherboard; keeps its last value when no fan qualifies on a call.
        /// </summary>
        public float SetOrGet_Cpu_Fan { get; set; }

        /// <summary>
        /// Max of the same clock sensor that set SetOrGet_Cpu_Clock.
        /// </summary>
        public float SetOrGet_Cpu_Clock_Max { get; set; }

        /// <summary>
        /// Set alongside SetOrGet_Cpu_Fan from the same fan sensor's Max.
        /// </summary>
        public float SetOrGet_Cpu_Fan_MaX { get; set; }

        /// <summary>
        /// Set alongside SetOrGet_Cpu_Power from the same sensor.
        /// </summary>
        public float SetOrGet_Cpu_Power_Max { get; set; }

        /// <summary>
        /// Holds available physical memory in megabytes from the Memory / Available MBytes counter,
        /// not a memory clock; reset and read again on every GetComputerInfo call.
        /// </summary>
        public float SetOrGet_Memory_Clock { get; set; }

        /// <summary>
        /// Memory load percentage from the sensor named Memory.
        /// </summary>
        public float SetOrGet_Memory_Load { get; set; }

        /// <summary>
        /// Total installed RAM in bytes as a decimal string, summed over Win32_PhysicalMemory
        /// modules in the constructor, e.g. two modules of 8589934592 give "17179869184"; null if
        /// the query returns no modules.
        /// </summary>
        public string SetOrGet_Memory_Total { get; set; }

        /// <summary>
        /// Written by GetInfo_Memory from the Memory Used data sensor; not reset between calls.
        /// </summary>
        public float SetOrGet_Memory_Used { get; set; }

        /// <summary>
        /// Written by GetInfo_Memory from the Memory Available data sensor; not reset between
        /// calls.
        /// </summary>
        public float SetOrGet_Memory_Available { get; set; }


        /// <summary>
        /// Name of the first storage item in the hardware list; other drives are not read.
        /// </summary>
        public string SetOrGet_Storage_Name { get; set; }

        /// <summary>
        /// Temperature of that first drive from its sensor named Temperature.
        /// </summary>
        public float SetOrGet_Storage_Temperature { get; set; }

        /// <summary>
        /// Used-space percentage of that first drive.
        /// </summary>
        public float SetOrGet_Storage_Load { get; set; }

        // ************ 添加 6/4/2025
        UpdateVisitor updateVisitor;
        /// <summary>
        /// Opened once in the constructor and reused by both refresh paths; if its setup block
        /// threw, it stays null and both refresh methods fail on their first use of it.
        /// </summary>
        private Computer mComputer;
        /// <summary>
        /// Read in GetComputerInfo into SetOrGet_Memory_Clock.
        /// </summary>
        private PerformanceCounter counter;
        /// <summary>
        /// Each Get() call on this searcher runs the thermal zone query afresh, so readings are
        /// current per refresh.
        /// </summary>
        private ManagementObjectSearcher thermalZoneSearcher;
        private System.Random random;

        // ************ 添加 15/4/2025
        private string g_getFanNumName = ""; // 用于标记是哪个风扇传感器遍历到的

        /// <summary>
        /// Each of the three setup steps sits in its own try block that catches only
        /// ManagementException, so one failing WMI step does not stop the next; exceptions of other
        /// types leave the constructor. mComputer must be opened here before either refresh method
        /// is called.
        /// </summary>
        public Monitor() {
            SetOrGet_SDK_Version = "V_202505022_PM01";
            Console.WriteLine("--------------------- Start SDK ---------------------");

            Console.WriteLine("\n");
            // -------------------- 随机挡获取温度、负载、占用内存、温度 --------------------

            random = new System.Random();

            // -------------------- 获取运行内存总量 --------------------

            try
            {
                // 创建一个 ManagementObjectSearcher 对象，用于查询 Win32_PhysicalMemory 类
                ManagementObjectSearcher memorySearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");
                // ulong keeps the byte sum exact; Convert.ToUInt64 turns each Capacity value into
                // a number first.
                ulong memoryTotal = 0;

                // 执行查询
                foreach (ManagementObject mo in memorySearcher.Get())
                {
                    // 获取运行内存的总容量（单位：字节）
                    System.Console.WriteLine("运行内存总容量: " + mo["Capacity"] + " 字节");

                    // 获取运行内存频率（单位：MHz）
                    System.Console.WriteLine("运行内存总频率: " + mo["Speed"] + " MHz");

                    // The loop runs once per memory module, so this holds the sum of the modules'
                    // capacities in bytes, as a string.
                    memoryTotal += Convert.ToUInt64(mo["Capacity"]);
                    SetOrGet_Memory_Total = memoryTotal.ToString();
                }
            }
            catch (ManagementException e)
            {
                // On a WMI failure partway through, SetOrGet_Memory_Total keeps the partial sum
                // reached so far, or null if no module was added.
                Console.WriteLine("WMI操作0B失败: {0}", e.Message);
            }


            //括号误杀，代表SDK初始化执行完成
            System.Console.WriteLine("\n--------------------- *** 等待SDK执行完成，请稍等... *** ------------------------\n");


            // -------------------- 测试是否一致的信息 --------------------
            try
            {
                // The same visitor instance is handed to Accept on every refresh.
                updateVisitor = new UpdateVisitor();

                // Only groups enabled here appear in mComputer.Hardware, so turning one off would
                // leave its GetInfo_* method uncalled.
                mComputer = new Computer
                {
                    IsMotherboardEnabled = true,
                    IsControllerEnabled = true,  // 当前版本不获取FAN信息很奇怪，但是正常
                    IsCpuEnabled = true,
                    IsGpuEnabled = true,
                    IsStorageEnabled = true,
                    IsMemoryEnabled = true,
                };
                // Open must run before Accept or Hardware are used; it builds the hardware list
                // that both refresh paths iterate.
                mComputer.Open();


            }
            catch (ManagementException e)
            {
                Console.WriteLine("WMI操作0C失败: {0}", e.Message);
            }


            try
            {
                // Category "Memory", counter "Available MBytes"; read once per GetComputerInfo
                // call with NextValue.
                counter = new PerformanceCounter("Memory", "Available MBytes");
                // Targets the root\WMI namespace, where MSAcpi_ThermalZoneTemperature is defined,
                // rather than the default root\cimv2.
                thermalZoneSearcher = new ManagementObjectSearcher("root\\WMI", "SELECT * FROM MSAcpi_ThermalZoneTemperature");

            }
            catch (ManagementException e)
            {
                Console.WriteLine("WMI操作0D失败: {0}", e.Message);
            }
        }

        /// <summary>
        /// Builds one counter per GPU Engine instance whose name ends in engtype_3D, keeping only
        /// each instance's Utilization Percentage counter. Instances are per process and engine, so
        /// the list length follows what is running. If the category does not exist,
        /// PerformanceCounterCategory throws InvalidOperationException, which GetComputerInfo
        /// catches.
        /// </summary>
        public static List<PerformanceCounter> GetGPUCounters()
        {
            var category = new PerformanceCounterCategory("GPU Engine");
            var counterNames = category.GetInstanceNames()
                                            .Where(counterName => counterName.EndsWith("engtype_3D"));

            // SelectMany flattens the counters of every matching instance before they are filtered
            // by counter name.
            return counterNames.SelectMany(counterName => category.GetCounters(counterName))
                        .Where(counter => counter.CounterName.Equals("Utilization Percentage"))
                        .ToList();
        }


        /// <summary>
        /// Samples each counter twice: the first NextValue only sets a baseline for these rate
        /// counters, and the value read after the pause is utilization over that interval. Results
        /// are summed across processes, e.g. 12, 30 and 5 give 47; an empty list gives 0.
        /// </summary>
        public static float GetGPUUsage(List<PerformanceCounter> gpuCounters)
        {
            gpuCounters.ForEach(x =>
            {
                x.NextValue();
            });

            // The pause blocks the calling thread; it is the interval between the two samples, so
            // shortening it narrows the window the utilization is measured over.
            System.Threading.Thread.Sleep(100);   // 读取GPU计数器前要等待1秒再读取，我用的是100ms

            return gpuCounters.Sum(x => x.NextValue());
        }

        // 5/2/2025
        /// <summary>
        /// 20/2/2025--没杂碎打印，直接存储方式
        /// </summary>
        public void GetComputerInfo()
        {
            // 每次重新获取时候归零
            SetOrGet_Gpu_CoreClock = 0;
            // GPU readings are zeroed before the sensor pass so the zero checks below can tell
            // whether the library supplied them; SetOrGet_Gpu_CoreLoad staying 0 is what triggers
            // the performance-counter fallback.
            SetOrGet_Gpu_CoreLoad = 0;
            SetOrGet_Gpu_Temperature = 0;
            SetOrGet_Gpu_Voltage = 0;
            SetOrGet_Gpu_Power = 0;

            // Zeroing this makes the available-memory read below run on every call.
            SetOrGet_Memory_Clock = 0;

            // 这俩用于动态添加修改，类似于异步传入进去
            bool isGetGpuInfoOk = false, isGetHardInfoOk = false;
            // Counts hardware items only for the console listing.
            int hardwareNum = 0;
            try
            {
                // The visitor runs over the whole Computer first; each item also calls Update in
                // the loop before its GetInfo_* method reads sensors.
                mComputer.Accept(updateVisitor);

                
                foreach (IHardware hardware in mComputer.Hardware)
                {
                    hardware.Update();
                    hardwareNum++;
                    Console.WriteLine($"编号：{hardwareNum}  {hardware.HardwareType} 型号是：{hardware.Name}");
                    // Only NVIDIA and AMD GPUs feed the SetOrGet_Gpu_* properties here, and only
                    // the first in list order; Intel GPUs match no branch on this path.
                    if (hardware.HardwareType == HardwareType.GpuNvidia || hardware.HardwareType == HardwareType.GpuAmd)
                    {
                        // The flag is local, so each call chooses the first matching GPU again.
                        if (!isGetGpuInfoOk)
                        {
                            isGetGpuInfoOk = true;
                            GetInfo_Gpu(hardware);
                        }

                    }
                    else if (hardware.HardwareType == HardwareType.Motherboard)
                    {
                        // Motherboard, CPU and memory items are handled every time they appear, so
                        // with duplicates the last one visited overwrites earlier values.
                        GetInfo_Motherboard(hardware);
                    }
                    else if (hardware.HardwareType == HardwareType.Cpu)
                    {
                        GetInfo_Cpu(hardware);
                    }
                    else if (hardware.HardwareType == HardwareType.Memory)
                    {
                        GetInfo_Memory(hardware);
                    }
                    else if (hardware.HardwareType == HardwareType.Storage)
                    {
                        // Only the first storage drive is read; because the flag is local, the
                        // same drive is chosen again on the next call as long as list order holds.
                        if (!isGetHardInfoOk)
                        {
                            isGetHardInfoOk = true;
                            GetInfo_Storage(hardware);
                        }
                    }
                }
            }
            catch (ManagementException e)
            {
                // Only ManagementException is caught; an exception of another type, such as one
                // from unwrapping a sensor with no reading, leaves GetComputerInfo before the
                // fallbacks below run.
                Console.WriteLine("WMI操作000000失败: {0}", e.Message);
            }

            Console.WriteLine("------------------------------------------- *** Hardware Over *** 01 -------------------------------------------");

            // -------------------- GPU负载 --------------------
            try
            {
                // Runs only when GetInfo_Gpu set no load or no NVIDIA/AMD GPU was found; the
                // counters are created and disposed within this call, costing the 100 ms pause in
                // GetGPUUsage each time.
                if (SetOrGet_Gpu_CoreLoad == 0)
                {
                    // 1/12给过来了 ------- 显卡负载
                    List<PerformanceCounter> gpuCounters = Monitor.GetGPUCounters();
                    float gpuUsage = GetGPUUsage(gpuCounters);
                    // Disposed right after reading because a new list is built on every call.
                    gpuCounters.ForEach(x => x.Dispose());
                    SetOrGet_Gpu_CoreLoad = gpuUsage;

                }
            }
            catch (Exception e) when (e is ManagementException || e is InvalidOperationException)
            {
                // The filter also admits InvalidOperationException, which the performance-counter
                // classes throw when the GPU Engine category is missing.
                Console.WriteLine("WMI操作01失败: {0}", e.Message);
            }

            Console.WriteLine("------------------------------------------- *** Hardware Over *** 02 -------------------------------------------");

            // -------------------- 内存占用大小 --------------------

            try
            {
                // Always true after the reset at the top of the method, so the counter is read on
                // each call.
                if (SetOrGet_Memory_Clock == 0)
                {
                    // 2/2
                    float availableMemory = counter.NextValue();

                    // Stored in megabytes of free memory, e.g. 6144 means 6 GiB available.
                    SetOrGet_Memory_Clock = availableMemory;
                }
            }
            catch (ManagementException e)
            {
                Console.WriteLine("WMI操作02失败: {0}", e.Message);
            }


            Console.WriteLine("------------------------------------------- *** Hardware Over *** 03 -------------------------------------------");

            // -------------------- 主板温度 --------------------

            try
            {
                // Runs only when GetInfo_Motherboard found no usable sensor. This property is not
                // reset in GetComputerInfo, so when no motherboard item is present, a value from
                // an earlier call suppresses the query.
                if (SetOrGet_Motherboard_Temperature == 0)
                {
                    //3/4
                    bool isGetThermalZoneOk = false;
                    // This WMI query runs only when no motherboard temperature came from the
                    // sensor library. The first thermal zone that has a reading is the one kept.
                    foreach (ManagementObject queryObj in thermalZoneSearcher.Get())
                    {
                        // Thermal zones without a reading are passed over.
                        if (queryObj["CurrentTemperature"] != null)
                        {
                            // Keeps the first zone with a reading; the loop still walks the
                            // remaining zones without using them.
                            if (!isGetThermalZoneOk)
                            {
                                //3/4
                                // Extract and convert temperature to Celsius - 17/02/2025  ??加273.15，目前底层返回的数值是站在k过来的
                                float currentTemperatureCelsius = Convert.ToInt32(queryObj["CurrentTemperature"]) / 10.0f - 273.15f;

                                // CurrentTemperature is in tenths of a kelvin, e.g. 3032 gives
                                // 303.2 - 273.15 = 30.05 degrees Celsius.
                                SetOrGet_Motherboard_Temperature = currentTemperatureCelsius;
                                isGetThermalZoneOk = true;
                            }
                        }


                    }
                }
            }
            catch (ManagementException e)
            {
                Console.WriteLine("WMI操作03失败: {0}", e.Message);
            }

            Console.WriteLine("------------------------------------------- *** Hardware Over *** 04 -------------------------------------------");

        }

        /// <summary>
        /// Reads one GPU's sensors into the SetOrGet_Gpu_* properties. The outer switch matches the
        /// sensor name, the inner one the sensor type, so a known name with an unlisted type is
        /// ignored. Each (float) cast unwraps the nullable sensor Value and needs a reading to be
        /// present.
        /// </summary>
        private void GetInfo_Gpu(IHardware hardware)
        {

            SetOrGet_Gpu_Name = hardware.Name; // 3/2/2025

            // Holds the GPU Hot Spot temperature until the loop ends; it is used only when nothing
            // else set the temperature.
            float tempNum = 0;
            // Both are zeroed so values left from an earlier call do not count as found.
            SetOrGet_Gpu_Temperature = 0;
            SetOrGet_Gpu_Fan_Max = 0;
            foreach (ISensor subSensor in hardware.Sensors)
            {
                // Every sensor is printed whether or not a case below uses it.
                Console.WriteLine($"Get Computer info *Gpu, Name:{subSensor.Name}, SensorType:{subSensor.SensorType}, Value:{subSensor.Value}");

                switch (subSensor.Name)
                {
                    case "GPU Core":
                        switch(subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Temperature:
                                //12/2
                                // 给温度
                                SetOrGet_Gpu_Temperature = (float)subSensor.Value;
                                break;
                            case SensorType.Clock:
                                //12/2
                                // 给核心时钟
                                SetOrGet_Gpu_CoreClock = (float)subSensor.Value;
                                SetOrGet_Gpu_CoreClock_Max = (float)subSensor.Max;
                                break;
                            case SensorType.Load:
                                //12/2
                                // 给GPU负载
                                SetOrGet_Gpu_CoreLoad = (float)subSensor.Value;
                                break;
                            case SensorType.Voltage:
                                //12/2
                                // 显卡电压
                                SetOrGet_Gpu_Voltage = (float)subSensor.Value;
                                break;
                            // A Power-type reading here writes the same properties as the GPU
                            // Power case below; the later sensor in the list wins.
                            case SensorType.Power:
                                // 备选显卡功耗
                                SetOrGet_Gpu_Power = (float)subSensor.Value;
                                SetOrGet_Gpu_Power_Max = (float)subSensor.Max;
                                break;
                        }
                        break;
                    case "GPU Memory":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Clock:
                                //12/2
                                // 显卡存储器频率
                                SetOrGet_Gpu_MemoryClock = (float)subSensor.Value;
                                break;
                            case SensorType.Load:
                                //12/2
                                // 暂时取消显卡内存占用
                                break;
                        }
                        break;
                    // Stores the Load-type reading of the sensor named GPU Power as the power
                    // value; a Power-type reading under this name is not matched.
                    case "GPU Power":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Load:
                                //12/2
                                // 获取显卡功耗
                                SetOrGet_Gpu_Power = (float)subSensor.Value;
                                SetOrGet_Gpu_Power_Max = (float)subSensor.Max;
                                break;
                        }
                        break;
                    case "GPU Fan":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Fan:
                                //12/2
                                // 获取显卡风扇转速
                                SetOrGet_Gpu_Fan= (float)subSensor.Value;
                                SetOrGet_Gpu_Fan_Max = (float)subSensor.Max;
                                break;
                        }
                        break;
                    case "GPU Hot Spot": // 暂时作为GPU温度备选
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Temperature:
                                // Only remembered here, so it cannot override a GPU Core or VR SoC
                                // temperature.
                                tempNum = (float)subSensor.Value;
                                break;
                        }
                        break;
                    case "GPU VR SoC":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Temperature:
                                // 备选温度 - 环绕vr引擎热能设备
                                if (SetOrGet_Gpu_Temperature == 0)
                                {
                                    // Taken only while no temperature is set yet; a GPU Core
                                    // temperature later in the sensor list still overwrites it.
                                    SetOrGet_Gpu_Temperature = (float)subSensor.Value;
                                }
                                break; 
                        }
                        break;
                }
            }

            // 备选
            if (SetOrGet_Gpu_Temperature == 0)
            {
                // Last fallback: e.g. with GPU Core absent, VR SoC at 0 and Hot Spot at 71, the
                // temperature becomes 71.
                SetOrGet_Gpu_Temperature = tempNum;
            }
        }

        /// <summary>
        /// Reads every sub-hardware of the motherboard, which carry its temperature and fan
        /// sensors, and picks one temperature and one fan. Temperature is reset once per call; then
        /// each sub-hardware can set it directly from CPU Core or through its own fallback chain
        /// after its loop. Fan choice is pinned across calls by g_getFanNumName.
        /// </summary>
        private void GetInfo_Motherboard(IHardware hardware)
        {
            SetOrGet_Motherboard_Name = hardware.Name; // 3/2/2025
            // Reset once per call so the zero checks below and the thermal-zone query in
            // GetComputerInfo can tell whether any sensor supplied a value.
            SetOrGet_Motherboard_Temperature = 0;
            // --------------------- 4/2/2025 ---------------------
            foreach (IHardware subhardware in hardware.SubHardware)
            {
                // The fallback temperatures and the fan flag are per sub-hardware, so a later
                // sub-hardware with a sensor of the remembered fan name writes SetOrGet_Cpu_Fan
                // again.
                float tempCPUNum = 0.0f, tempSystemNum = 0.0f, tempChipsetNum = 0.0f, tempTemperatureNum_1 = 0.0f;
                bool tempCheckIsFanInfoOk = false;
                foreach (ISensor subSensor in subhardware.Sensors)
                {
                    Console.WriteLine($"**********Next---- Get Computer info *Motherboard, Name:{subSensor.Name}, SensorType:{subSensor.SensorType}, Value:{subSensor.Value}");

                    switch (subSensor.Name)
                    {
                        // A CPU Core temperature on any sub-hardware sets the motherboard
                        // temperature outright, overriding what an earlier sub-hardware's fallback
                        // chain chose.
                        case "CPU Core":
                            switch (subSensor.SensorType)
                            {
                                // 备选主板温度
                                case SensorType.Temperature:
                                    //12/2
                                    SetOrGet_Motherboard_Temperature = (float)subSensor.Value;

                                    break;
                            }
                            break;
                        // Rule shared by every fan name below: before any fan is remembered, the
                        // first sensor in list order with a nonzero speed is stored and its name
                        // kept in g_getFanNumName; afterwards only the sensor with that exact name
                        // is taken, even at 0 rpm. E.g. a first call with Fan #1 = 0 and Fan #2 =
                        // 1200 picks Fan #2; a later call with Fan #1 = 800 and Fan #2 = 0 stores
                        // 0.
                        case "Fan #1":
                        case "System Fan #1":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    // Passes a nonzero speed, or any sensor once a name is
                                    // remembered, so the remembered fan is still found while it is
                                    // stopped.
                                    if((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        // Within one sub-hardware the first accepted fan ends the
                                        // search.
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            // Exact, case-sensitive name match against the
                                            // remembered fan.
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    // Setting the name here is what pins later calls to
                                                    // this sensor; nothing in this class clears
                                                    // g_getFanNumName.
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        //-------
                        case "Fan #2":
                        // Repeats the Fan #1 rule unchanged; the winner depends on the order the
                        // library lists sensors, not on the fan number.
                        case "System Fan #2":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        //------
                        case "Fan #3":
                        // Only the fourteen names handled in this switch can be chosen; a fan
                        // sensor under any other name is printed but never stored.
                        case "System Fan #3":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        // Plain and System spellings share one case, so the remembered name keeps
                        // whichever spelling the chosen sensor had.
                        case "Fan #4":
                        case "System Fan #4":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        //-------
                        //------
                        case "Fan #5":
                        case "System Fan #5":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        case "Fan #6":
                        case "System Fan #6":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        //--------
                        case "CPU":
                            // CPU, System, Chipset and Temperature #1 readings are only held as
                            // fallbacks until this sub-hardware's loop ends.
                            switch (subSensor.SensorType)
                            {
                                case SensorType.Temperature:
                                    tempCPUNum = (float)subSensor.Value;
                                    break;
                            }
                            break;
                        case "System":
                            switch (subSensor.SensorType)
                            {
                                case SensorType.Temperature:
                                    tempSystemNum = (float)subSensor.Value;
                                    break;
                            }
                            break;
                        case "Chipset":
                            switch (subSensor.SensorType)
                            {
                                case SensorType.Temperature:
                                    tempChipsetNum = (float)subSensor.Value;
                                    break;
                            }
                            break;
                        case "Temperature #1":
                            switch (subSensor.SensorType)
                            {
                                case SensorType.Temperature:
                                    tempTemperatureNum_1 = (float)subSensor.Value;
                                    break;
                            }
                            break;
                        // CPU Fan and Pump Fan compete on equal terms with the numbered fans;
                        // their place in this switch gives them no lower priority, since only
                        // sensor order decides.
                        case "CPU Fan":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    //12/2
                                    // 这里表明并非通过对比转速健康获取到的
                                    // 如果 他能通过其他方式知道获取最大转速额，则也符合条件
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                        //------
                        case "Pump Fan":
                            switch (subSensor.SensorType)
                            {
                                //2/4
                                case SensorType.Fan:
                                    //12/2
                                    // 这里表明并非通过对比转速健康获取到的
                                    // 如果 他能通过其他方式知道获取最大转速额，则也符合条件
                                    if ((float)subSensor.Value != 0 || !string.IsNullOrEmpty(g_getFanNumName))
                                    {
                                        if (!tempCheckIsFanInfoOk)
                                        {
                                            if (subSensor.Name.Equals(g_getFanNumName))
                                            {
                                                tempCheckIsFanInfoOk = true;
                                                SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                            }
                                            else
                                            {
                                                //这里不判断是否ok，因为此判断前，要进行第一步的判断
                                                if ((float)subSensor.Value != 0 && string.IsNullOrEmpty(g_getFanNumName))
                                                {
                                                    //这里应该同时对比转速健康和名字一致来判断是否满足获取的标准
                                                    //这里现在做简单处理，只有大于0的我们就认为可以作为我们的主板风扇信息
                                                    //目前三星g9990i中，不设置检测系统信息，那么就是会去看Fan #1，所以我们这边暂时这么处理
                                                    g_getFanNumName = subSensor.Name;
                                                    tempCheckIsFanInfoOk = true;
                                                    SetOrGet_Cpu_Fan = (float)subSensor.Value;
                                                    SetOrGet_Cpu_Fan_MaX = (float)subSensor.Max;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                            break;
                    }
                }

                //备选添加
                //--如果是第一个
                if (SetOrGet_Motherboard_Temperature == 0)
                {
                    // Fallback order for this sub-hardware is CPU, System, Chipset, then
                    // Temperature #1, e.g. CPU 0, System 34, Chipset 41 gives 34. A value already
                    // set by an earlier sub-hardware skips the whole chain.
                    SetOrGet_Motherboard_Temperature = tempCPUNum;
                }
                //--如果是第二个
                if (SetOrGet_Motherboard_Temperature == 0)
                {
                    SetOrGet_Motherboard_Temperature = tempSystemNum;
                }
                //--如果是第三个
                if (SetOrGet_Motherboard_Temperature == 0)
                {
                    SetOrGet_Motherboard_Temperature = tempChipsetNum;
                }
                //--如果是第四个
                if (SetOrGet_Motherboard_Temperature == 0)
                {
                    SetOrGet_Motherboard_Temperature = tempTemperatureNum_1;
                }
            }
        }

        /// <summary>
        /// Fills the SetOrGet_Cpu_* properties from one CPU item's own sensors by name and type.
        /// Only the temperature is reset first, so clock, load, voltage and power keep earlier
        /// values when their sensors are absent. Temperatures other than CPU Package are gathered
        /// into locals and used as an ordered fallback after the loop.
        /// </summary>
        private void GetInfo_Cpu(IHardware hardware)
        {

            SetOrGet_Cpu_Name = hardware.Name; //3/2/2025
            SetOrGet_Cpu_Temperature = 0;

            // --------------------- 4/2/2025 ---------------------
            float tempNum_Average = 0, tempNum_Max = 0,tempNum_Package = 0, tempNum_ccd1 = 0;
            foreach (ISensor subSensor in hardware.Sensors)
            {
                Console.WriteLine($"Get Computer info *CPU, Name:{subSensor.Name}, SensorType:{subSensor.SensorType}, Value:{subSensor.Value}");

                switch (subSensor.Name)
                {
                    //4/2
                    case "CPU Package":
                    switch(subSensor.SensorType)
                        {
                            //4/2  --目前是确认的，这里方向就应该是对的
                            //用来获取温度
                            case SensorType.Temperature:
                                //12/2
                                // 备选CPU温度
                                SetOrGet_Cpu_Temperature = (float)subSensor.Value;
                                break;
                            //2/4   --目前是确认的，这里方向就应该是对的
                            // 获取CPU功耗
                            case SensorType.Power:
                                // Power here and under Package below write the same properties;
                                // the later one in sensor order wins, with Package needing a
                                // reading above zero.
                                SetOrGet_Cpu_Power = (float)subSensor.Value;
                                SetOrGet_Cpu_Power_Max = (float)subSensor.Max;
                                break;
                        }
                      break;
                    // Matches any name containing "#1" that is not CPU Package; only its Clock
                    // reading is used, so temperature or load sensors with such names are ignored.
                    case string clockName when clockName.Contains("#1"):
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Clock:
                                //12/2
                                // 获取CPU频率
                                SetOrGet_Cpu_Clock = (float)subSensor.Value;
                                SetOrGet_Cpu_Clock_Max = (float)subSensor.Max;

                                break;
                        }
                        break;
                    //2/4
                    case "CPU Total":
                        switch(subSensor.SensorType)
                        {
                            // 获取CPU负载
                            case SensorType.Load:
                                SetOrGet_Cpu_Load = (float)subSensor.Value;
                                break;
                        }
                      break;
                    //2/4
                    case "CPU Core":
                        switch (subSensor.SensorType)
                        {
                            // 获取CPU电压
                            case SensorType.Voltage:
                                SetOrGet_Cpu_Voltage = (float)subSensor.Value;
                                break;
                        }
                        break;
                    //4/2
                    case "Core Average": //3-175 通过
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Temperature:
                                //12/2
                                tempNum_Average = (float)subSensor.Value;
                                break;
                        }
                        break;
                    case "Core Max":    // 通过
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Temperature:
                                //12/2
                                tempNum_Max = (float)subSensor.Value;
                                break;
                        }
                        break;
                    case "Package":
                        switch (subSensor.SensorType)
                        {
                            // 备选CPU功耗
                            case SensorType.Power:
                                // A zero Package reading is skipped so it cannot overwrite a CPU
                                // Package power reading.
                                if((float)subSensor.Value > 0)
                                {
                                    SetOrGet_Cpu_Power = (float)subSensor.Value;
                                    SetOrGet_Cpu_Power_Max = (float)subSensor.Max; // 随便给的数值
                                }

                                break;
                        }
                        break;
                    case "Core (Tctl/Tdie)":
                        switch (subSensor.SensorType)
                        {
                            // 备选CPU温度  --   --目前是确认的，这里方向就应该是对的
                            case SensorType.Temperature:
                                tempNum_Package = (float)subSensor.Value;
                                break;
                        }
                        break;
                    case "CCD1 (Tdie)":
                        switch (subSensor.SensorType)
                        {
                            // --   --目前是确认的，这里方向就应该是对的
                            case SensorType.Temperature:
                                tempNum_ccd1 = (float)subSensor.Value;
                                break;
                        }
                        break;
                }
            }

            // 备选添加
            //--如果第一个不符合
            if(SetOrGet_Cpu_Temperature == 0)
            {
                // Fallback order: Core Average, Core Max, Core (Tctl/Tdie), CCD1 (Tdie); e.g. with
                // CPU Package absent, Core Average 0 and Core Max 68, the temperature becomes 68.
                SetOrGet_Cpu_Temperature = tempNum_Average;
            }
            //--如果第二个不符合
            if (SetOrGet_Cpu_Temperature == 0)
            {
                SetOrGet_Cpu_Temperature = tempNum_Max;
            }
            //--如果第三个不符合
            if (SetOrGet_Cpu_Temperature == 0)
            {
                SetOrGet_Cpu_Temperature = tempNum_Package;
            }
            //--如果第四个不符合
            if (SetOrGet_Cpu_Temperature == 0)
            {
                SetOrGet_Cpu_Temperature = tempNum_ccd1;
            }
        }

        /// <summary>
        /// Copies the memory load, used and available readings; nothing is reset, so absent sensors
        /// keep earlier values.
        /// </summary>
        private void GetInfo_Memory(IHardware hardware)
        {
            // --------------------- 4/2/2025 ---------------------
            foreach (ISensor subSensor in hardware.Sensors)
            {
                Console.WriteLine($"Get Computer info *Memory, Name:{subSensor.Name}, SensorType:{subSensor.SensorType}, Value:{subSensor.Value}");

                switch (subSensor.Name)
                {
                    // 获取运行内存负载
                    case "Memory":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Load:
                                SetOrGet_Memory_Load = (float)subSensor.Value;
                                break;
                        }
                        break;
                    // 获取内存使用量（单位：GB）
                    case "Memory Used":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Data:
                                SetOrGet_Memory_Used = (float)subSensor.Value;
                                break;
                        }
                        break;
                    // 获取内存可用量（单位：GB）
                    case "Memory Available":
                        switch (subSensor.SensorType)
                        {
                            //2/4
                            case SensorType.Data:
                                SetOrGet_Memory_Available = (float)subSensor.Value;
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the temperature and used-space percentage of the one drive GetComputerInfo passes
        /// in; other sensors on that drive are only printed.
        /// </summary>
        private void GetInfo_Storage(IHardware hardware)
        {

            SetOrGet_Storage_Name = hardware.Name; // 3/2/2025
            // --------------------- 4/2/2025 ---------------------
            foreach (ISensor subSensor in hardware.Sensors)
            {
                Console.WriteLine($"Get Computer info *Storage, Name:{subSensor.Name}, SensorType:{subSensor.SensorType}, Value:{subSensor.Value}");

                switch(subSensor.Name)
                {
                    //2/4
                    case "Temperature":
                        switch(subSensor.SensorType)
                        {
                            case SensorType.Temperature:
                                //12/2
                                // 获取SSD温度
                                SetOrGet_Storage_Temperature = (float)subSensor.Value;
                                break;
                        }
                        break;
                    //2/4
                    case "Used Space":
                        switch(subSensor.SensorType)
                        {
                            case SensorType.Load:
                                //12/2
                                // 获取占用空间
                                SetOrGet_Storage_Load = (float)subSensor.Value;
                                break;
                        }
                        break;
                }
            }
        }

        //14/02/2025  ------------------- 20250214主部分硬件温度--------------------------

        // 显卡温度，显卡利用率，CPU核心温度，CPU频率，CPU负载,内存大小

        /// <summary>
        /// 3/2/2025
        /// </summary>
        public void GetInfo()
        {
            
            // Unlike GetComputerInfo, this path calls no Update per item and catches no
            // exceptions, so a sensor read error leaves the method.
            mComputer.Accept(updateVisitor);

            foreach (IHardware hardware in mComputer.Hardware)
            {
                Console.WriteLine($"-{hardware.HardwareType} 型号是：{hardware.Name}");

                if (hardware.HardwareType == HardwareType.Cpu)
                {
                    // Sets CpuFrequency from the report text first; the loop below then overwrites
                    // it.
                    GetCpuInfo(hardware);

                    // Starts at 0, so CpuFrequency ends at 0 when no clock sensor name contains
                    // "#1".
                    int tempCpuClock = 0;

                    foreach (ISensor subSensor in hardware.Sensors)
                    {
                        switch (subSensor.SensorType)
                        {
                            case SensorType.Clock:
                                {
                                    if (subSensor.Name.Contains("#1"))
                                    {
                                        // Truncates to whole MHz, e.g. 4299.8 becomes 4299; .Value
                                        // throws when the sensor has no reading.
                                        tempCpuClock = (int)subSensor.Value.Value;
                                    }
                                    break;
                                }
                        }
                    }

                    CpuFrequency = tempCpuClock;

                    
                }
                else if (hardware.HardwareType == HardwareType.GpuNvidia || hardware.HardwareType == HardwareType.GpuAmd || hardware.HardwareType == HardwareType.GpuIntel || hardware.HardwareType == HardwareType.GpuAmd)
                {
                    // This branch also admits Intel GPUs; the loop below only prints load and
                    // temperature readings.
                    Console.WriteLine("get gpu info");
                    GetGpuInfo(hardware);

                    foreach (ISensor subSensor in hardware.Sensors)
                    {
                        switch (subSensor.SensorType)
                        {
                            case SensorType.Load:
                                {
                                    Console.WriteLine($"-TALVADOR GPU负载：{subSensor.Value}%");
                                    break;
                                }
                            case SensorType.Temperature:
                                {
                                    Console.WriteLine($"-TALVADOR GPU温度：{subSensor.Value}℃");
                                    break;
                                }
                        }
                    }
                }
                else if (hardware.HardwareType == HardwareType.Motherboard)
                {
                    if (string.IsNullOrEmpty(MotherboardName))
                    {
                        MotherboardName = hardware.Name;
                    }
                }
                else if (hardware.HardwareType == HardwareType.Memory)
                {
                    GetMemoryInfo(hardware);
                }

            }


        }


        #region 获取CPU、Gpu的参数
        /// <summary>
        /// Finds the first line holding "Estimated Time Stamp Counter Frequency:" and parses the
        /// text between the colon and "MHz". float.Parse uses the current culture and accepts group
        /// separators, so under an en-US culture "2,592" reads as 2592. Returns 0 for empty input,
        /// no matching line, or a matching line without "MHz" after the colon.
        /// </summary>
        private float GetFrequencyFromReport(string reportInfo)
        {
            // Estimated Time Stamp Counter Frequency:     2,592 MHz
            float cpuClock = 0;

            if (string.IsNullOrEmpty(reportInfo))
            {
                return cpuClock;
            }

            var reportLines = reportInfo.Split('\n');

            foreach (var line in reportLines)
            {
                if (line.Contains("Estimated Time Stamp Counter Frequency:"))
                {
                    // IndexOf(':') finds the first colon, which on this line is the one after the
                    // label.
                    var start = line.IndexOf(':') + 1;
                    var end = line.IndexOf("MHz");

                    if (start < 0 || end < 0 || end <= start)
                    {
                        break;
                    }

                    cpuClock = float.Parse(line.Substring(start, end - start).Trim());

                    break;
                }
            }

            return cpuClock;
        }

        /// <summary>
        /// Parses the integer after the colon on a line containing "Sensor[0].CurrentTemp", e.g.
        /// "Sensor[0].CurrentTemp : 52" gives 52. Unlike the frequency parser it does not stop at
        /// the first match, so the last matching line wins. Text after the colon that is not a
        /// whole number makes int.Parse throw FormatException.
        /// </summary>
        private int GetTemperatureFromReport(string reportInfo)
        {


            int temperature = 0;

            if (string.IsNullOrEmpty(reportInfo))
            {
                return temperature;
            }



            // Splitting on \n leaves a trailing \r on Windows-style lines; Trim below removes it
            // before parsing.
            var reportLines = reportInfo.Split('\n');

            foreach (var line in reportLines)
            {
                //   Sensor[0].CurrentTemp        :            52
                if (line.Contains("Sensor[0].CurrentTemp"))
                {
                    var start = line.IndexOf(':') + 1;
                    var end = line.Length;

                    if (start >= 0 && end >= 0 && end > start)
                    {
                        temperature = int.Parse(line.Substring(start, end - start).Trim());
                    }
                }
            }

            return temperature;
        }

        /// <summary>
        /// Fills CpuName, CpuFrequency, CpuTemperature, CpuUsage and CpuVoltage for GetInfo.
        /// CpuUsage and CpuVoltage use .Value, which throws when the matching sensor has no
        /// reading.
        /// </summary>
        private void GetCpuInfo(IHardware hardware)
        {
            // cpu型号
            if (string.IsNullOrEmpty(CpuName))
            {
                CpuName = hardware.Name;
            }

            // cpu频率 - Estimated Time Stamp Counter Frequency:     2,592 MHz
            this.CpuFrequency = this.GetFrequencyFromReport(hardware.GetReport());

            // 温度
            var Temp_1 = 0;  //温度1
            var Temp_2 = 0; //温度2
            var temps = new List<int>();
            // Searches sub-hardware for temperature sensors whose name contains "CPU"; the last
            // one with a reading becomes Temp_1.
            foreach (var subHardware in hardware.SubHardware)
            {
                foreach (var subSensor in subHardware.Sensors)
                {
                    if (subSensor.SensorType == SensorType.Temperature && subSensor.Name.Contains("CPU"))
                    {
                        if (subSensor.Value.HasValue)
                        {
                            Temp_1 = (int)subSensor.Value.Value;
                        }
                    }
                }
            }

            foreach (var sensor in hardware.Sensors)
            {
                if (sensor.SensorType == SensorType.Temperature)
                {
                    // Either name feeds Temp_2; if both exist, the later one in the sensor list
                    // wins.
                    if (sensor.Name.Equals("CPU Package") || sensor.Name.Equals("Core (Tctl/Tdie)"))
                    {
                        if (sensor.Value.HasValue)
                        {
                            Temp_2 = (int)sensor.Value.Value;
                        }
                    }
                }

                if (sensor.SensorType == SensorType.Load)
                {
                    if (sensor.Name.Equals("CPU Total"))
                    {
                        CpuUsage = sensor.Value.Value;
                    }
                }

                switch(sensor.SensorType)
                {
                    case SensorType.Voltage:
                        if (sensor.Name.Equals("CPU Core") && !sensor.Name.Equals("#"))
                        {
                                CpuVoltage = sensor.Value.Value;
                        }
                        break;
                }
            }

            // Uses the higher of the two readings. One comes from the CPU's sub-hardware sensors
            // whose name contains "CPU", and the other from CPU Package or Tctl/Tdie. The last
            // matching sensor in each loop wins.
            if(Temp_1 > Temp_2)
            {
                CpuTemperature = Temp_1;
            }
            else
            {
                CpuTemperature = Temp_2;
            }
        }



        //获取显卡温度
        private void GetGpuInfo(IHardware hardware)
        {
            // gpu型号
            if (string.IsNullOrEmpty(GpuName))
            {
                GpuName = hardware.Name;
            }

            // The report text is fetched on every call, even when a GPU Core temperature makes the
            // fallback unnecessary.
            var report = hardware.GetReport();
            foreach (var sensor in hardware.Sensors)
            {
                if (sensor.Name.Equals("GPU Core") && sensor.SensorType == SensorType.Temperature)
                {
                    // .Value throws if GPU Core has no temperature reading; the cast truncates to
                    // whole degrees.
                    GpuTemperature = (int)sensor.Value.Value;
                }

                if (sensor.SensorType == SensorType.Load)
                {
                    if (sensor.Name.Equals("D3D 3D") || sensor.Name.Equals("GPU Core"))
                    {
                        GpuUsage = sensor.Value.Value;
                    }
                }
            }




            // GpuTemperature is not reset per call, so this fallback runs only when the stored
            // value, possibly left from an earlier call or GPU, is zero or below.
            if (GpuTemperature <= 0)
            {
                GpuTemperature = GetTemperatureFromReport(report);
            }

            Console.WriteLine($"{GpuName},{GpuTemperature},{GpuUsage},{GpuVoltage},{GpuFrequency}");
        }

        /// <summary>
        /// Sets MemoryName once and copies the Memory Used reading into MemoryUtilization; other
        /// memory sensors are only printed.
        /// </summary>
        private void GetMemoryInfo(IHardware hardware)
        {

            if (string.IsNullOrEmpty(MemoryName))
            {
                MemoryName = hardware.Name;
            }

            foreach (ISensor subSensor in hardware.Sensors)
            {
                Console.WriteLine($"+++--+++{subSensor.Name}的{subSensor.SensorType}是========>{subSensor.Value}");
                switch(subSensor.SensorType)
                {
                    case SensorType.Data:
                        {
                            if (subSensor.Name.Equals("Memory Used"))
                            {
                                MemoryUtilization = (float)subSensor.Value;
                            }
                            break;
                        }
                }
            }
        }
        #endregion
    }
}
