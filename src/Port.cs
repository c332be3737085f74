/*
 * Models a switch port and its VLAN memberships for XML serialization, and after loading resolves
 * the VLAN references of the memberships and the ingress setting against the HardwareConfiguration
 * root. Equality compares configured values and resolved VLAN objects, while ordering compares
 * names or reference strings, so the comparison operators sort by text independently of Equals.
 * Both classes share one pattern: the typed Equals and CompareTo do the work, and the object
 * overloads and operators delegate to them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class Port : IDataModelInternal, IComparable<Port>, IComparable
    {
        [XmlAttribute("ID")]
        public string UniqueId { get; set; }

        /// <summary>
        /// Null means no clock is set; XmlSerializer cannot write a nullable value type as an
        /// attribute, so _clock carries the value to and from XML.
        /// </summary>
        [XmlIgnore]
        public BrClockType? Clock;

        [XmlAttribute("Clock")]
        public BrClockType _clock
        {
            // Reading Clock.Value throws when Clock is null, so the serializer has to call
            // ShouldSerialize_clock first, which skips the attribute in that case.
            get => Clock.Value;
            set => Clock = value;
        }

        public bool ShouldSerialize_clock()
        {
            return Clock.HasValue;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public LayerType Layer { get; set; }

        [XmlElement("VLANMembership")]
        public List<VLANMembership> VLANMemberships { get; set; } = new List<VLANMembership>();

        [XmlElement]
        public IngressVLANConfiguration IngressVLANConfiguration { get; set; }

        [XmlElement]
        public EgressVLANConfiguration EgressVLANConfiguration { get; set; }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            if (VLANMemberships?.Count > 0)
            {
                VLANMemberships.ForEach(v => v.PostLoadComplete(root));
            }
            else
            {
                // An empty list is replaced by null, so a port loaded without memberships exposes
                // null rather than an empty list and later readers must check for it.
                VLANMemberships = null;
            }

            IngressVLANConfiguration?.PostLoadComplete(root);
        }


        public override int GetHashCode()
        {
            // UniqueId is left out of the hash and of Equals, so two ports with different IDs but
            // the same settings are equal.
            return Helper.HashCombine(Name, Clock, Layer, VLANMemberships, IngressVLANConfiguration,
                EgressVLANConfiguration);
        }

        public override bool Equals(object other)
        {
            return Equals(other as Port);
        }
        private bool Equals(Port other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            // The tuple compares each element with its type's default equality, which reaches the
            // overridden Equals of the VLAN configuration classes; the membership lists go through
            // Helper.Compare instead.
            return (Name, Clock, Layer, IngressVLANConfiguration, EgressVLANConfiguration).Equals(
                       (other.Name, other.Clock, other.Layer, other.IngressVLANConfiguration, other.EgressVLANConfiguration))
                   && Helper.Compare(VLANMemberships, other.VLANMemberships);
        }

        public static bool operator ==(Port x, Port y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(Port x, Port y)
        {
            return !(x == y);
        }

        public int CompareTo(Port other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(other, null)) return 1;
            // Ordinal compares UTF-16 code units, so "Port10" sorts before "Port2" because '1'
            // precedes '2'; a null Name sorts before any non-null Name.
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (ReferenceEquals(this, obj)) return 0;
            if (!(obj is Port c)) throw new ArgumentException("Object must be of type Port");
            return CompareTo(c);
        }
        public static bool operator <(Port left, Port right)
        {
            // Comparer<Port>.Default calls CompareTo(Port) and itself places null before any port
            // and treats two nulls as equal, so these operators accept null on either side.
            return Comparer<Port>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(Port left, Port right)
        {
            return Comparer<Port>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(Port left, Port right)
        {
            return Comparer<Port>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(Port left, Port right)
        {
            return Comparer<Port>.Default.Compare(left, right) >= 0;
        }
    }

    /// <summary>
    /// One port's membership in a VLAN, stored as a reference string that PostLoadComplete turns
    /// into the VLAN object.
    /// </summary>
    public class VLANMembership : IDataModelInternal, IComparable<VLANMembership>, IComparable
    {
        [XmlAttribute]
        public bool EgressUntag { get; set; }

        [XmlAttribute]
        public string VLANRef { get; set; }

        [XmlIgnore]
        public VLAN Vlan { get; private set; }

        private void ResolveReferences(HardwareConfiguration root)
        {
            // Equals and GetHashCode use this resolved object, so until PostLoadComplete runs Vlan
            // is null and memberships that differ only in VLANRef compare equal.
            Vlan = root.GetVLANByRef(VLANRef);
        }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            ResolveReferences(root);
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(EgressUntag, Vlan);
        }

        public override bool Equals(object other)
        {
            return Equals(other as VLANMembership);
        }

        private bool Equals(VLANMembership other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            // VLANRef is not compared; two memberships that point to distinct VLAN objects with
            // the same VLANId and Name are equal.
            return (EgressUntag, Vlan).Equals((other.EgressUntag, other.Vlan));
               
        }
        public static bool operator ==(VLANMembership x, VLANMembership y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(VLANMembership x, VLANMembership y)
        {
            return !(x == y);
        }

        public int CompareTo(VLANMembership other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(other, null)) return 1;
            // Ordering uses the reference string rather than the resolved VLAN, so it works before
            // references are resolved.
            return string.Compare(VLANRef, other.VLANRef, StringComparison.Ordinal);
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (ReferenceEquals(this, obj)) return 0;
            if (!(obj is VLANMembership c)) throw new ArgumentException("Object must be of type VLANMembership");
            return CompareTo(c);
        }
        public static bool operator <(VLANMembership left, VLANMembership right)
        {
            return Comparer<VLANMembership>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(VLANMembership left, VLANMembership right)
        {
            return Comparer<VLANMembership>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(VLANMembership left, VLANMembership right)
        {
            return Comparer<VLANMembership>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(VLANMembership left, VLANMembership right)
        {
            return Comparer<VLANMembership>.Default.Compare(left, right) >= 0;
        }
    }

}
