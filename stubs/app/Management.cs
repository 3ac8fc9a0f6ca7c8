// Stand-in for System.Management (WMI), which Mono only stubs: the members that
// ScanningSerialPort calls. A "SELECT ... FROM Win32_SerialPort" lists this machine's serial
// ports (SerialPort.GetPortNames()), each named as WMI names it, "Serial Port (PORT)".
// /dev/ttyS* are left out: on this platform they are the machine's own lines, which the program
// must never open, and the scanner opens the first port listed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObjectSearcher
    {
        private SelectQuery query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            if (query.QueryString.Contains("Win32_SerialPort"))
            {
                foreach (string port in System.IO.Ports.SerialPort.GetPortNames().Where(p => !p.StartsWith("/dev/ttyS")).OrderBy(p => p))
                {
                    found.Add(new ManagementObject("Serial Port (" + port + ")"));
                }
            }
            return new ManagementObjectCollection(found);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private string name;

        internal ManagementObject(string name)
        {
            this.name = name;
        }

        public object this[string propertyName]
        {
            get { return propertyName == "Name" ? name : null; }
        }
    }
}
