// Stand-in for System.IO.Ports.SerialPort's DataReceived event, which Mono never raises.
// The project's own "SerialPort" names resolve to this class; while the port is open it raises
// DataReceived when bytes are waiting. Nothing else of it differs from the framework's class.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace TTL2ETHTest
{
    public class SerialPort : System.IO.Ports.SerialPort
    {
        public new event SerialDataReceivedEventHandler DataReceived;

        private Thread watch;

        public new void Open()
        {
            base.Open();
            watch = new Thread(Watch);
            watch.IsBackground = true;
            watch.Start();
        }

        private void Watch()
        {
            SerialDataReceivedEventArgs args = (SerialDataReceivedEventArgs)Activator.CreateInstance(
                typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic,
                null, new object[] { SerialData.Chars }, null);
            int last = 0;
            try
            {
                while (watch == Thread.CurrentThread && IsOpen)
                {
                    int waiting = BytesToRead;
                    if (waiting > 0 && waiting != last && DataReceived != null)
                    {
                        DataReceived(this, args);
                        waiting = BytesToRead;
                    }
                    last = waiting;
                    Thread.Sleep(10);
                }
            }
            catch (InvalidOperationException)
            {
                // closed while asking
            }
            catch (System.IO.IOException)
            {
                // the device went away; the port scanner drops it from the list
            }
        }
    }
}
