/*
 * Holds small enums of the model, plus an extension method that turns each FilterType into a
 * readable label.
 */
using System;
using static System.String;

namespace Vector.HardwareConfigurator.Model.Utils
{
    public enum Dir
    {
        Tx,
        Rx,
    }

    public static class FilterTypeExt
    {
        /// <summary>
        /// Returns a fixed label for each member. A value outside the listed cases, such as a
        /// FilterType cast from 11, throws ArgumentOutOfRangeException, so any new FilterType
        /// member needs its own case here.
        /// </summary>
        public static string Description(this FilterType type)
        {
            switch (type)
            {
                case FilterType.Ports: return "Ports";
                case FilterType.VLANId: return "VLAN ID";
                case FilterType.EtherType: return "EtherType (hex)";
                case FilterType.SrcMAC: return "Source MAC Address (hex)";
                case FilterType.DstMAC: return "Destination MAC Address (hex)";
                case FilterType.SrcIP: return "Source IP Address";
                case FilterType.DstIP: return "Destination IP Address";
                case FilterType.SrcPort: return "Source Port";
                case FilterType.DstPort: return "Destination Port";
                case FilterType.Direction: return "Direction";
                case FilterType.IpProtocol: return "IP Protocol (hex)";
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }

    /// <summary>
    /// Members are numbered in declaration order, from 0 for Ports to 10 for Direction, which
    /// differs from the order of the cases in Description.
    /// </summary>
    public enum FilterType
    {
        Ports,
        VLANId,
        EtherType,
        IpProtocol,
        SrcMAC,
        DstMAC,
        SrcIP,
        DstIP,
        SrcPort,
        DstPort,
        Direction
    }

    public enum RelayPowerMode
    {
        Open,
        Closed
    }

    public enum SegmentBypassMode
    {
        DontCare,
        NoBypass,
        PhyBypass,
        MacBypass,
    }
}
