/*
 * Maps a referenced port to an optional VLAN id and a monitoring flag. The serializer fills
 * PortRef and _vlanId, and PostLoadComplete resolves PortRef to a Port through the root
 * configuration. Equality and hashing use the resolved Port, while ordering uses the PortRef
 * string, so the two can disagree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class PortMapping : IDataModelInternal, IComparable<PortMapping>, IComparable
    {
        [XmlAttribute]
        public string PortRef { get; set; }
        [XmlIgnore]
        public Port Port { get; private set; }
        /// <summary>
        /// Stands in for the nullable VlanId in XML. ShouldSerialize_vlanId stops the serializer
        /// from reading this property while VlanId is null, where Value would throw.
        /// </summary>
        [XmlAttribute("VLANId")]
        public ushort _vlanId { get => VlanId.Value; set => VlanId = value; }
        [XmlIgnore]
        public ushort? VlanId;

        [XmlAttribute]
        public bool Monitoring { get; set; }

        public bool ShouldSerialize_vlanId() => VlanId.HasValue;

        private void ResolveReferences(HardwareConfiguration root)
        {
            Port = root.GetPortByRef(PortRef);
        }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            ResolveReferences(root);
        }

        public override int GetHashCode() => Helper.HashCombine(Monitoring, Port, VlanId);

        public override bool Equals(object other) => Equals(other as PortMapping);

        private bool Equals(PortMapping other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null || GetType() != other.GetType()) return false;
            return (Monitoring, Port, VlanId).Equals((other.Monitoring, other.Port, other.VlanId));
        }

        public static bool operator ==(PortMapping x, PortMapping y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(PortMapping x, PortMapping y) => !(x == y);

        public int CompareTo(PortMapping other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (other is null) return 1;

            // Ordering uses the unresolved PortRef text, so it works before PostLoadComplete and
            // does not depend on Port.
            var p = string.Compare(PortRef, other.PortRef, StringComparison.Ordinal);
            if (p != 0) return p;

            // Nullable.Compare puts a missing VLAN id before any value, so null comes before 1. A
            // tie then falls to Monitoring, where false sorts before true.
            var v = Nullable.Compare(VlanId, other.VlanId);
            return v !=0 ? v : Monitoring.CompareTo(other.Monitoring);
        }
        public int CompareTo(object obj)
        {
            if (obj is null) return 1;
            if (ReferenceEquals(this, obj)) return 0;

            // A non-null object of another type throws ArgumentException.
            if (!(obj is PortMapping inst)) throw new ArgumentException("Object must be of type " + nameof(PortMapping));
            return CompareTo(inst);
        }

        /// <summary>
        /// Comparer.Default places null operands before any mapping.
        /// </summary>
        public static bool operator <(PortMapping left, PortMapping right)
        { return Comparer<PortMapping>.Default.Compare(left, right) < 0; }
        public static bool operator >(PortMapping left, PortMapping right)
        { return Comparer<PortMapping>.Default.Compare(left, right) > 0; }
        public static bool operator <=(PortMapping left, PortMapping right)
        { return Comparer<PortMapping>.Default.Compare(left, right) <= 0; }
        public static bool operator >=(PortMapping left, PortMapping right)
        { return Comparer<PortMapping>.Default.Compare(left, right) >= 0; }
    }
}
