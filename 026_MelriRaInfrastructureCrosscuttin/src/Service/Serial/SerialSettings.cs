using System.IO.Ports;

namespace MelriRa.Infrastructure.Crosscutting.Service.Serial
{
    /// <summary>
    /// The settings a serial port is opened with.
    /// </summary>
    public class SerialSettings
    {
        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public Parity Parity { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }
    }
}
