// Plain stand-in for System.Management (WMI), whose Mono build throws NotImplementedException;
// not the real thing. It answers the one query the program makes,
// "Select * from Win32_Printer WHERE Name LIKE '%X'", from the printers this machine has.
// Under CUPS a printer's port name is its queue name. Nothing here holds a handle, so Dispose
// has nothing to free.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = Regex.Match(queryString, @"^Select \* from Win32_Printer WHERE Name LIKE '%(.*)'$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new NotSupportedException(queryString);
            }

            // WQL string escapes: \\ -> \ and \' -> '
            string suffix = Regex.Replace(match.Groups[1].Value, @"\\(.)", "$1");

            List<ManagementObject> printers = new List<ManagementObject>();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                if (name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    Dictionary<string, object> properties = new Dictionary<string, object>();
                    properties["Name"] = name;
                    properties["PortName"] = name;
                    printers.Add(new ManagementObject(properties));
                }
            }
            return new ManagementObjectCollection(printers);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject : IDisposable
    {
        private Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }

        public void Dispose()
        {
        }
    }
}
