/*
 * Models one named Ethernet network that holds segments and VLANs and is read and written as XML.
 * After loading, PostLoadComplete passes the root configuration down to each segment so it can
 * resolve its references. Equality and hashing look at the name and both lists, and treat each
 * list as an unordered set in which null equals empty. Ordering looks at the name alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class AbstractEthernetConfiguration : ConfigurationBase, IComparable<AbstractEthernetConfiguration>
    {
        [XmlAttribute]
        public string NetworkName { get; set; }
        
        /// <summary>
        /// Segments that are in this network
        /// </summary>
        public List<Segment> Segments { get; set; } = new List<Segment>();

        /// <summary>
        /// XmlSerializer calls this by naming convention, so an empty segment list writes no
        /// elements.
        /// </summary>
        public bool ShouldSerializeSegments() {return Segments.Any(); }

        /// <summary>
        /// VLANs that are configured on this network
        /// </summary>
        public List<VLAN> VLANs { get; set; } = new List<VLAN>();

        public bool ShouldSerializeVLANs() {return VLANs.Any(); }

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            if (Segments?.Count > 0)
            {
                // Each segment resolves its ports and its master port reference against the root,
                // so the root's configurations must already be in place.
                Segments.ForEach(s => s.PostLoadComplete(root));
            }

            if (VLANs?.Count > 0)
            {

            }
        }

        public override int GetHashCode() 
        {
            // HashCombine hashes each list without regard to order, matching Equals, and a null
            // list hashes the same as an empty one.
            return Helper.HashCombine(NetworkName, Segments, VLANs);
        }

        public override bool Equals(object other) { return Equals(other as AbstractEthernetConfiguration); }

        private bool Equals(AbstractEthernetConfiguration other)
        {
            // The exact type check keeps a derived network from equaling a base one with the same
            // contents.
            return ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType() &&
                   string.Equals(NetworkName, other.NetworkName) && Helper.Compare(Segments, other.Segments) &&
                   Helper.Compare(VLANs, other.VLANs);
        }

        public static bool operator ==(AbstractEthernetConfiguration x, AbstractEthernetConfiguration y)
        {
            return ReferenceEquals(x, y) || !(x is null) && x.Equals(y);
        }

        public static bool operator !=(AbstractEthernetConfiguration x, AbstractEthernetConfiguration y) { return !(x == y); }

        public int CompareTo(AbstractEthernetConfiguration other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other is null)
            {
                return 1;
            }

            // Only the name is compared, ordinally, so two networks with the same name but
            // different segments compare as 0 without being Equal.
            return string.Compare(NetworkName, other.NetworkName, StringComparison.Ordinal);
        }
        public override int CompareTo(object obj)
        {
            if (obj is null)
            {
                return 1;
            }

            if (ReferenceEquals(this, obj))
            {
                return 0;
            }

            // An object of another type is ordered by comparing the two type names ordinally,
            // instead of throwing.
            return !(obj is AbstractEthernetConfiguration other)
                ? string.Compare($"{GetType().Name}", $"{obj.GetType().Name}", StringComparison.Ordinal)
                : CompareTo(other);
        }

        public static bool operator <(AbstractEthernetConfiguration left, AbstractEthernetConfiguration right)
        {
            // Comparer.Default handles nulls before calling CompareTo: two nulls compare equal,
            // and null sorts before any instance.
            return Comparer<AbstractEthernetConfiguration>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(AbstractEthernetConfiguration left, AbstractEthernetConfiguration right)
        {
            return Comparer<AbstractEthernetConfiguration>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(AbstractEthernetConfiguration left, AbstractEthernetConfiguration right)
        {
            return Comparer<AbstractEthernetConfiguration>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(AbstractEthernetConfiguration left, AbstractEthernetConfiguration right)
        {
            return Comparer<AbstractEthernetConfiguration>.Default.Compare(left, right) >= 0;
        }
    }
}
