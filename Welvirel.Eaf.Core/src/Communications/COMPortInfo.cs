/*
 * Lists the serial ports of this machine through WMI: every plug-and-play entity whose name carries
 * "(COMn)" gives one item, with the port name COMn and the rest of the entity's name as description.
 * Windows only.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Welvirel.Eaf.Core.Communications
{
    public class COMPortInfo
    {
        /// <summary>
        /// Example: in "USB Serial Port (COM3)", LastIndexOf finds this marker at 16 and IndexOf
        /// finds ')' at 21, so Name is "COM3" and Description is "USB Serial Port".
        /// </summary>
        private const string COM_MARKER = "(COM";

        public string Name { get; set; }

        public string Description { get; set; }

        public static List<COMPortInfo> GetCOMPortsInfo()
        {
            List<COMPortInfo> comPortInfoList = new List<COMPortInfo>();

            ConnectionOptions options = ProcessConnection.ProcessConnectionOptions();
            ManagementScope connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

            // ConfigManagerErrorCode 0 keeps only devices for which the Configuration Manager
            // reports no error.
            ObjectQuery objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
            using (ManagementObjectSearcher comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery))
            {
                foreach (ManagementBaseObject entity in comPortSearcher.Get())
                {
                    string caption = entity["Name"] as string;
                    // The last marker counts, so a name that holds an earlier "(COM" still gives
                    // the final port.
                    int start = caption == null ? -1 : caption.LastIndexOf(COM_MARKER, StringComparison.Ordinal);
                    int end = start < 0 ? -1 : caption.IndexOf(')', start);
                    // A missing marker gives -1 for both values, and a marker without a later ')'
                    // leaves end at -1. In both cases end is not above start, so the entity is
                    // skipped.
                    if (end > start)
                    {
                        COMPortInfo comPortInfo = new COMPortInfo();
                        comPortInfo.Name = caption.Substring(start + 1, end - start - 1);
                        // Remove cuts out the marker, the digits and the bracket; Trim drops the
                        // space that was in front of them.
                        comPortInfo.Description = caption.Remove(start, end - start + 1).Trim();
                        comPortInfoList.Add(comPortInfo);
                    }
                }
            }

            // An empty list when no entity carries a port marker.
            return comPortInfoList;
        }
    }
}
