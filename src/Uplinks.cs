/*
 * Defines the uplink kinds a device can hold. They all share a filter list and enabled flags, and
 * each adds its own port or channel data. After XML loading, PostLoadComplete runs the base filter
 * step first and then resolves each subtype's mappings or Ethernet channels, either from stored
 * reference strings or by searching the owning device's channels on the uplink's physical port.
 * Equality requires the same runtime type, so uplinks of different kinds never compare equal, and
 * the Ethernet kinds compare the resolved channels rather than the reference text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public abstract class Uplink : IDataModelInternal
    {
        public List<And> Filters { get; set; } = new List<And>();

        /// <summary>
        /// Leaves out the Filters element when the list is empty.
        /// </summary>
        public bool ShouldSerializeFilters()
        {
            return Filters.Any();
        }

        [XmlAttribute]
        public bool Enabled { get; set; }

        /// <summary>
        /// Defaults to true when the attribute is absent; it takes part in Equals but not in
        /// GetHashCode.
        /// </summary>
        [XmlAttribute] public bool SparePassFilter { get; set; } = true;

        /// <summary>
        /// Leaves Enabled false. VLANUplink, which declares no constructor, gets this one, while
        /// USBUplink and VectorEthernetUplink pass true and MirrorUplink passes false.
        /// </summary>
        protected Uplink()
        {
        }

        protected Uplink(bool enabled)
        {
            Enabled = enabled;
        }

        public virtual void PostLoadComplete(HardwareConfiguration root)
        {
            if (Filters?.Count > 0)
            {
                Filters.ForEach(f => f.PostLoadComplete(root));
            }
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(Filters, Enabled);
        }

        public override bool Equals(object other)
        {
            return Equals(other as Uplink);
        }

        private bool Equals(Uplink other)
        {
            // && binds tighter than ||, so the field comparison runs only when other is non-null
            // and of the same runtime type.
            return ReferenceEquals(this, other) || !ReferenceEquals(other, null) && GetType() == other.GetType() && Enabled == other.Enabled &&
                   SparePassFilter == other.SparePassFilter && Helper.Compare(Filters, other.Filters);
        }

        public static bool operator ==(Uplink x, Uplink y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(Uplink x, Uplink y)
        {
            return !(x == y);
        }
    }

    public class USBUplink : Uplink
    {
        public List<PortMapping> PortMappings { get; set; } = new List<PortMapping>();

        public USBUplink() : base(true)
        {
        }

        public bool ShouldSerializePortMappings()
        {
            return PortMappings.Any();
        }

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            base.PostLoadComplete(root);
            if (PortMappings?.Count > 0)
            {
                PortMappings.ForEach(p => p.PostLoadComplete(root));
            }
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(base.GetHashCode(), PortMappings );
        }

        public override bool Equals(object other)
        {
            return Equals(other as USBUplink);
        }

        private bool Equals(USBUplink other)
        {
            // base.Equals returns false for null or for another runtime type, so the && stops
            // before other.PortMappings is read.
            return base.Equals(other) && Helper.Compare(PortMappings, other.PortMappings);
        }

        public static bool operator ==(USBUplink x, USBUplink y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(USBUplink x, USBUplink y)
        {
            return !(x == y);
        }

    }

    public class VectorEthernetUplink : Uplink
    {
        /// <summary>
        /// Not serialized and filled only by PostLoadComplete; before that step it is an empty list
        /// for every instance.
        /// </summary>
        [XmlIgnore]
        public List<EthChannel> EthChannels { get; private set; } = new List<EthChannel>();

        public VectorEthernetUplink() : base(true)
        {
        }

        [XmlAttribute] public ushort PhysicalPortNumber { get; set; }

        /// <summary>
        /// Always false, so the port number is read from XML but never written back.
        /// </summary>
        public bool ShouldSerializePhysicalPortNumber()
        {
            return false;
        }

        [XmlAttribute] public string EthChannelRefs { get; set; }

        public bool ShouldSerializeEthChannelRefs()
        {
            return !string.IsNullOrEmpty(EthChannelRefs);
        }

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            base.PostLoadComplete(root);
            // Stored reference text takes precedence; the port search below runs only when
            // EthChannelRefs is null or empty.
            if (!string.IsNullOrEmpty(EthChannelRefs))
            {
                EthChannels = root.GetEthChannelByRefs(EthChannelRefs);
                return;
            }

            // Only the device that holds this very uplink contributes its channels on the matching
            // port; an Equal uplink on another device does not.
            EthChannels = root.VectorInterfaceConfigurations.Where(x =>
                    x.Uplinks.Any(u => ReferenceEquals(u, this)) && x.EthernetConfiguration?.EthChannels != null)
                .SelectMany(x => x.EthernetConfiguration.EthChannels)
                .Where(x => x.PhysicalPortNumber == PhysicalPortNumber).ToList();
        }

        public override int GetHashCode()
        {
            // The hash covers the resolved channels, so it can change when PostLoadComplete
            // replaces EthChannels.
            return Helper.HashCombine(base.GetHashCode(), EthChannels);
        }

        public override bool Equals(object other)
        {
            return Equals(other as VectorEthernetUplink);
        }

        private bool Equals(VectorEthernetUplink other)
        {
            return base.Equals(other) && Helper.Compare(EthChannels, other.EthChannels);
        }

        public static bool operator ==(VectorEthernetUplink x, VectorEthernetUplink y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(VectorEthernetUplink x, VectorEthernetUplink y)
        {
            return !(x == y);
        }
    }

    public class VLANUplink : Uplink
    {
        /// <summary>
        /// Unlike the Ethernet uplinks, this port number is written to XML and takes part in Equals
        /// and the hash.
        /// </summary>
        [XmlAttribute]
        public ushort PhysicalPortNumber { get; set; }

        public List<PortMapping> PortMappings { get; set; } = new List<PortMapping>();

        public bool ShouldSerializePortMappings()
        {
            return PortMappings.Any();
        }

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            base.PostLoadComplete(root);
            if (PortMappings?.Count > 0)
            {
                PortMappings.ForEach(p => p.PostLoadComplete(root));
            }
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(base.GetHashCode(), PhysicalPortNumber , PortMappings );
        }

        public override bool Equals(object other)
        {
            return Equals(other as VLANUplink);
        }

        private bool Equals(VLANUplink other)
        {
            return base.Equals(other) && PhysicalPortNumber == other.PhysicalPortNumber && Helper.Compare(PortMappings, other.PortMappings);
        }

        public static bool operator ==(VLANUplink x, VLANUplink y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(VLANUplink x, VLANUplink y)
        {
            return !(x == y);
        }
    }

    public class MirrorUplink : Uplink
    {
        /// <summary>
        /// Mirror uplinks start disabled until the loaded Enabled attribute says otherwise.
        /// </summary>
        public MirrorUplink() : base(false)
        {
        }

        [XmlAttribute]
        public ushort PhysicalPortNumber { get; set; }

        /// <summary>
        /// Always false, so the port is only an input for finding EthChannel.
        /// </summary>
        public bool ShouldSerializePhysicalPortNumber()
        {
            return false;
        }

        [XmlAttribute]
        public string EthChannelRef { get; set; }

        public bool ShouldSerializeEthChannelRef()
        {
            return !string.IsNullOrEmpty(EthChannelRef);
        }

        [XmlIgnore]
        public EthChannel EthChannel { get; private set; }

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            base.PostLoadComplete(root);
            // A stored reference wins; otherwise the search below takes the first channel on the
            // port.
            if (!string.IsNullOrEmpty(EthChannelRef))
            {
                EthChannel = root.GetEthChannelByRef(EthChannelRef);
                return;
            }

            // Takes the first channel on the port of the device that holds this uplink, or null
            // when none matches.
            EthChannel = root.VectorInterfaceConfigurations.Where(x =>
                    x.Uplinks.Any(u => ReferenceEquals(u, this)) && x.EthernetConfiguration?.EthChannels != null)
                .SelectMany(x => x.EthernetConfiguration.EthChannels)
                .FirstOrDefault(x => x.PhysicalPortNumber == PhysicalPortNumber);

        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(base.GetHashCode(), EthChannel);
        }

        public override bool Equals(object other)
        {
            return Equals(other as MirrorUplink);
        }

        private bool Equals(MirrorUplink other)
        {
            // Compares the resolved channel with the == available for EthChannel; EthChannelRef
            // itself is not compared.
            return base.Equals(other) && EthChannel == other.EthChannel;
        }

        public static bool operator ==(MirrorUplink x, MirrorUplink y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(MirrorUplink x, MirrorUplink y)
        {
            return !(x == y);
        }
    }
}
