using LibreHardwareMonitor.Hardware;

namespace LorveVia
{
    /// <summary>
    /// Handed to Computer.Accept so that every hardware, and each of its sub-hardware, is updated
    /// before its sensors are read.
    /// </summary>
    public class UpdateVisitor : IVisitor
    {
        public void VisitComputer(IComputer computer)
        {
            computer.Traverse(this);
        }

        public void VisitHardware(IHardware hardware)
        {
            hardware.Update();
            foreach (IHardware subHardware in hardware.SubHardware)
            {
                subHardware.Accept(this);
            }
        }

        public void VisitSensor(ISensor sensor) { }

        public void VisitParameter(IParameter parameter) { }
    }
}
