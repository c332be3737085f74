/*
 * Holds a port's ingress and egress VLAN tagging settings. The ingress part names a VLAN by
 * reference, resolves it into Vlan during PostLoadComplete, compares by its values plus that
 * resolved VLAN, and orders by the reference string. The egress part carries only a flag and a
 * count and has no post-load step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class IngressVLANConfiguration : IDataModelInternal, IComparable<IngressVLANConfiguration>, IComparable
    {
        [XmlAttribute]
        public TPIDType DoubleTaggingTPID { get; set; }
        [XmlAttribute]
        public string VLANRef { get; set; }
        /// <summary>
        /// Not serialized; null until PostLoadComplete sets it from VLANRef, and only this resolved
        /// VLAN, not VLANRef, takes part in Equals and the hash.
        /// </summary>
        [XmlIgnore]
        public VLAN Vlan { get; private set; }

        [XmlAttribute]
        public bool CFI { get; set; }

        [XmlAttribute]
        public uint Priority { get; set; }

        [XmlAttribute]
        public bool TagOnlyIfUntagged { get; set; }

        private void ResolveReferences(HardwareConfiguration root)
        {
            // The result of GetVLANByRef is stored as it is, whatever that lookup yields for a
            // null or unknown VLANRef.
            Vlan = root.GetVLANByRef(VLANRef);
        }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            ResolveReferences(root);
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(DoubleTaggingTPID, Vlan, CFI, Priority, TagOnlyIfUntagged);
        }

        public override bool Equals(object other)
        {
            return Equals(other as IngressVLANConfiguration);
        }

        private bool Equals(IngressVLANConfiguration other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            // The tuple compares Vlan with EqualityComparer<VLAN>.Default, which calls VLAN's
            // overridden Equals, so settings that point at distinct VLANs with the same VLANId and
            // Name are equal.
            return (DoubleTaggingTPID,Vlan,CFI,Priority,TagOnlyIfUntagged).Equals((other.DoubleTaggingTPID,other.Vlan,other.CFI,other.Priority,other.TagOnlyIfUntagged));

        }

        public static bool operator ==(IngressVLANConfiguration x, IngressVLANConfiguration y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(IngressVLANConfiguration x, IngressVLANConfiguration y)
        {
            return !(x == y);
        }

        public int CompareTo(IngressVLANConfiguration other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(other, null)) return 1;
            // Ordinal comparison on VLANRef works before resolution, and a null VLANRef sorts
            // before any other.
            return string.Compare(VLANRef, other.VLANRef, StringComparison.Ordinal);
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (ReferenceEquals(this, obj)) return 0;
            // Any other type throws rather than being ordered.
            if (!(obj is IngressVLANConfiguration c)) throw new ArgumentException("Object must be of type IngressVLANConfiguration");
            return CompareTo(c);
        }
        public static bool operator <(IngressVLANConfiguration left, IngressVLANConfiguration right)
        {
            // Comparer<IngressVLANConfiguration>.Default handles null operands itself and puts
            // null first.
            return Comparer<IngressVLANConfiguration>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(IngressVLANConfiguration left, IngressVLANConfiguration right)
        {
            return Comparer<IngressVLANConfiguration>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(IngressVLANConfiguration left, IngressVLANConfiguration right)
        {
            return Comparer<IngressVLANConfiguration>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(IngressVLANConfiguration left, IngressVLANConfiguration right)
        {
            return Comparer<IngressVLANConfiguration>.Default.Compare(left, right) >= 0;
        }
    }

    public class EgressVLANConfiguration
    {
        [XmlAttribute]
        public bool EgressUntag { get; set; }

        [XmlAttribute]
        public int EgressUntagCount { get; set; }

        public override int GetHashCode()
        {
           return Helper.HashCombine(EgressUntag, EgressUntagCount);
        }

        public override bool Equals(object other)
        {
            return Equals(other as EgressVLANConfiguration);
        }

        private bool Equals(EgressVLANConfiguration other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            // Both fields must match; EgressUntagCount is compared as a plain int, with no range
            // rule.
            return EgressUntag == other.EgressUntag && EgressUntagCount == other.EgressUntagCount;

        }
        public static bool operator ==(EgressVLANConfiguration x, EgressVLANConfiguration y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(EgressVLANConfiguration x, EgressVLANConfiguration y)
        {
            return !(x == y);
        }
    }

}
