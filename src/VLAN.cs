/*
 * Describes a VLAN by ID string, number and name, with value equality over VLANId and Name and
 * ordering by UniqueId. Sorting therefore follows the ID string while Equals and the hash ignore
 * it. The other model classes hold VLAN objects resolved through GetVLANByRef and compare them
 * with this equality.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class VLAN : IComparable<VLAN>, IComparable
    {
        [XmlAttribute("ID")]
        public string UniqueId { get; set; }
        [XmlAttribute]
        public ushort VLANId { get; set; }
        [XmlAttribute]
        public string Name { get; set; }

        public override int GetHashCode()
        {
            // UniqueId stays out of the hash, as it does in Equals; for example VLANId 10 named
            // "A" hashes the same under any ID.
            return Helper.HashCombine(VLANId, Name);
        }

        public override bool Equals(object other)
        {
            return Equals(other as VLAN);
        }

        private bool Equals(VLAN other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            return (VLANId, Name).Equals((other.VLANId, other.Name));

        }
        public static bool operator ==(VLAN x, VLAN y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(VLAN x, VLAN y)
        {
            return !(x == y);
        }

        public int CompareTo(VLAN other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(other, null)) return 1;
            // Ordinal comparison: "V10" sorts before "V9" because '1' precedes '9', and a null
            // UniqueId sorts first.
            return string.Compare(UniqueId, other.UniqueId, StringComparison.Ordinal);
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (ReferenceEquals(this, obj)) return 0;
            // An object of another type throws ArgumentException instead of being ordered.
            if (!(obj is VLAN c)) throw new ArgumentException("Object must be of type VLAN");
            return CompareTo(c);
        }
        public static bool operator <(VLAN left, VLAN right)
        {
            // Comparer<VLAN>.Default handles null operands itself and puts null before any VLAN.
            return Comparer<VLAN>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(VLAN left, VLAN right)
        {
            return Comparer<VLAN>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(VLAN left, VLAN right)
        {
            return Comparer<VLAN>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(VLAN left, VLAN right)
        {
            return Comparer<VLAN>.Default.Compare(left, right) >= 0;
        }
    }
}
