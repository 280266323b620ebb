// Stand-in for the host framework (Aurora.Api) that loads the scanner device. Only the members
// the driver uses are here; the real host is not part of this project.
using System;

namespace Aurora.Api
{
    public enum CommunicationType
    {
        ETH
    }

    public interface IConnConfig
    {
    }

    public interface IDeviceConfig
    {
    }

    /// <summary>
    /// Set by the host to ask a running sequence to stop.
    /// </summary>
    public class SequenceContext
    {
        public bool Stopped { get; set; }
    }

    /// <summary>
    /// Writes one console line per message.
    /// </summary>
    public class Logger
    {
        private readonly string m_name;

        public Logger(string name)
        {
            m_name = name;
        }

        public void D(string message, string method = null)
        {
            Write("D", message, method);
        }

        public void I(string message, string method = null)
        {
            Write("I", message, method);
        }

        public void E(string message, string method = null)
        {
            Write("E", message, method);
        }

        private void Write(string level, string message, string method)
        {
            Console.WriteLine("[{0}] {1} {2}{3}", m_name, level, method == null ? "" : method + ": ", message);
        }
    }

    /// <summary>
    /// A device the host activates with its settings and deactivates.
    /// </summary>
    public abstract class Device
    {
        public bool IsActivated { get; private set; }

        public bool IsSimul { get; protected set; }

        public CommunicationType CommType { get; protected set; }

        public int Activate(IDeviceConfig config)
        {
            int result = DoActivate(config);
            if (result == 0)
            {
                IsActivated = true;
            }
            return result;
        }

        public int Deactivate()
        {
            int result = DoDeactivate();
            IsActivated = false;
            return result;
        }

        protected abstract int DoActivate(IDeviceConfig config);

        protected abstract int DoDeactivate();
    }
}
