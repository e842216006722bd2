// Stand-in for Windows' WMI (System.Management), which Mono does not implement: only what
// cylaTia's USB class calls. A "Win32_PnPEntity" query gives one USB bootloader entity per
// phone, a phone being a folder of $STUB_PHONES named by its serial.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// A property name the object lacks gives null in this stub, while WMI's
        /// ManagementBaseObject throws ManagementException.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                properties.TryGetValue(propertyName, out value);
                return value;
            }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> objects = new List<ManagementBaseObject>();
            string phones = Environment.GetEnvironmentVariable("STUB_PHONES");
            // Only the class name is matched and the rest of the query, such as a WHERE clause, is
            // ignored; any other query gives an empty collection instead of being run against WMI.
            if (queryString.IndexOf("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) >= 0 && Directory.Exists(phones))
            {
                foreach (string phone in Directory.GetDirectories(phones))
                {
                    objects.Add(new ManagementBaseObject(new Dictionary<string, object>
                    {
                        { "PNPDeviceID", @"USB\VID_18D1&PID_D00D\" + Path.GetFileName(phone) },
                        { "Name", "Android Bootloader Interface" },
                        { "Description", "Android Bootloader Interface" },
                        { "Service", "WinUSB" },
                        { "Status", "OK" },
                        { "ClassGuid", "{3F966BD9-FA04-4ec5-991C-D326973B5128}" },
                    }));
                }
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public int Count { get { return objects.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)objects).CopyTo(array, index);
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> objects;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> objects)
            {
                this.objects = objects;
            }

            public ManagementBaseObject Current { get { return objects[index]; } }
            object IEnumerator.Current { get { return Current; } }

            public bool MoveNext()
            {
                return ++index < objects.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
