using System;
using System.Reflection;
using LorveVia;

// Creates the monitor, runs both refreshes, then prints every reading and the GPU 3D load.
Monitor monitor = new Monitor();
monitor.GetComputerInfo();
monitor.GetInfo();

Console.WriteLine();
foreach (PropertyInfo property in typeof(Monitor).GetProperties())
{
    Console.WriteLine($"{property.Name}: {property.GetValue(monitor)}");
}

Console.WriteLine($"GPU 3D load: {Monitor.GetGPUUsage(Monitor.GetGPUCounters())}");
