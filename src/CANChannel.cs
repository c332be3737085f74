/*
 * Describes a CAN channel by physical port number and network name, together with the application
 * channels mapped to it. Equality covers all three. The ordering used by CompareTo and the
 * comparison operators looks only at NetworkName, then PhysicalPortNumber. PostLoadComplete has an
 * empty body because the class holds no port reference to resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class CANChannel : IDataModelInternal, IComparable<CANChannel>, IComparable
    {
        [XmlAttribute]
        public ushort PhysicalPortNumber { get; set; }
        [XmlAttribute]
        public string NetworkName { get; set; }
        public List<ApplicationChannel> ApplicationChannels { get; set; } = new List<ApplicationChannel>();

        /// <summary>
        /// Lets the serializer skip the ApplicationChannels element when the list is empty.
        /// </summary>
        public bool ShouldSerializeApplicationChannels() => ApplicationChannels.Any();

        public void PostLoadComplete(HardwareConfiguration root)
        {
        }

        /// <summary>
        /// The hash includes the whole list, so the contents of the application channels count,
        /// in any order, just as they do in Equals.
        /// </summary>
        public override int GetHashCode() =>
            Helper.HashCombine(
                ApplicationChannels, 
                PhysicalPortNumber, 
                NetworkName);

        public override bool Equals(object other) => Equals(other as CANChannel);

        private bool Equals(CANChannel other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null || GetType() != other.GetType()) return false;
            // Tuple == compares the items pair by pair, so NetworkName is matched with ordinal
            // string equality.
            return (PhysicalPortNumber, NetworkName) == (other.PhysicalPortNumber, other.NetworkName)
                   && Helper.Compare(ApplicationChannels, other.ApplicationChannels);
        }

        public static bool operator ==(CANChannel x, CANChannel y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(CANChannel x, CANChannel y) => !(x == y);

        public int CompareTo(CANChannel other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (other is null) return 1;

            var n = string.Compare(NetworkName, other.NetworkName, StringComparison.Ordinal);
            // Ordering ignores ApplicationChannels. Two channels on the same network and port
            // compare as 0 even when Equals is false because their application channels differ.
            return n != 0 ? n : PhysicalPortNumber.CompareTo(other.PhysicalPortNumber);
        }
        public int CompareTo(object obj)
        {
            if (obj is null) return 1;
            if (ReferenceEquals(this, obj)) return 0;

            // Comparing against a non-null object of another type throws ArgumentException instead
            // of returning an order.
            if (!(obj is CANChannel inst)) throw new ArgumentException("Object must be of type " + nameof(CANChannel));
            return CompareTo(inst);
        }

        /// <summary>
        /// Comparer.Default handles null operands and treats null as smaller than any channel.
        /// </summary>
        public static bool operator <(CANChannel left, CANChannel right)
        { return Comparer<CANChannel>.Default.Compare(left, right) < 0; }
        public static bool operator >(CANChannel left, CANChannel right)
        { return Comparer<CANChannel>.Default.Compare(left, right) > 0; }
        public static bool operator <=(CANChannel left, CANChannel right)
        { return Comparer<CANChannel>.Default.Compare(left, right) <= 0; }
        public static bool operator >=(CANChannel left, CANChannel right)
        { return Comparer<CANChannel>.Default.Compare(left, right) >= 0; }
    }
}
