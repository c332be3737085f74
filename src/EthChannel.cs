/*
 * Holds the settings of one Ethernet channel as XML attributes and lists, and links the channel to
 * a Port object once loading has finished. The serializer fills PortRef. PostLoadComplete then
 * asks the root configuration for the matching Port, and equality and hashing are built on that
 * resolved object. Until PostLoadComplete runs, Port is null, so equality cannot tell apart
 * channels that differ only in PortRef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class EthChannel : IDataModelInternal, IComparable<EthChannel>, IComparable
    {
        [XmlAttribute]
        public string PortRef { get; set; }
        [XmlIgnore]
        public Port Port { get; private set; }
        [XmlAttribute]
        public ushort PhysicalPortNumber { get; set; }
        public List<ApplicationChannel> ApplicationChannels { get; set; } = new List<ApplicationChannel>();
        /// <summary>
        /// Written as the ID attribute, but it takes no part in equality, hashing or ordering.
        /// </summary>
        [XmlAttribute("ID")]
        public string UniqueID { get; set; }
        /// <summary>
        /// The serializer creates the object through its constructor, so when the AdminMode
        /// attribute is missing this default of true stays in place.
        /// </summary>
        [XmlAttribute]
        public bool AdminMode { get; set; } = true;
        public List<AutoNegotiationCapability> AutoNegotiationCapabilities { get; set; } = new List<AutoNegotiationCapability>();
        [XmlAttribute]
        public ConnectorType Connector { get; set; }
        /// <summary>
        /// Kept nullable so that an unset value can be told apart from a set one. The serializer
        /// cannot write a nullable attribute, so the value goes through _masterSlave instead.
        /// </summary>
        [XmlIgnore]
        public BrClockType? MasterSlave;
        [XmlAttribute]
        public MDIType MdiMode { get; set; }
        [XmlAttribute]
        public SpeedType Speed { get; set; }
        [XmlAttribute]
        public bool LegacyMode { get; set; }
        [XmlAttribute("MasterSlave")]
        public BrClockType _masterSlave
        { get => MasterSlave.Value; set => MasterSlave = value; }
        /// <summary>
        /// Without this check, the serializer would read _masterSlave while MasterSlave is null,
        /// and Value would throw InvalidOperationException. With it, the attribute is simply left
        /// out.
        /// </summary>
        public bool ShouldSerialize_masterSlave() => MasterSlave.HasValue;

        public bool ShouldSerializeApplicationChannels() => ApplicationChannels.Any();
        public bool ShouldSerializeAutoNegotiationCapabilities() => AutoNegotiationCapabilities.Any();

        private void ResolveReferences(HardwareConfiguration root)
        {
            // Port takes whatever GetPortByRef returns for PortRef. Equality and hashing use this
            // resolved Port, not the PortRef string.
            Port = root.GetPortByRef(PortRef);
        }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            ResolveReferences(root);
        }

        public override int GetHashCode() =>
            Helper.HashCombine(
                ApplicationChannels, 
                AutoNegotiationCapabilities, 
                Port, 
                PhysicalPortNumber, 
                AdminMode, 
                Connector, 
                MasterSlave, 
                MdiMode, 
                Speed, 
                LegacyMode);

        public override bool Equals(object other) => Equals(other as EthChannel);

        private bool Equals(EthChannel other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null || GetType() != other.GetType()) return false;
            return (Port, PhysicalPortNumber, AdminMode, Connector, MasterSlave, MdiMode, Speed, LegacyMode)
                   .Equals((other.Port, other.PhysicalPortNumber, other.AdminMode, other.Connector, other.MasterSlave, other.MdiMode, other.Speed, other.LegacyMode))
                   && Helper.Compare(ApplicationChannels, other.ApplicationChannels) 
                   && Helper.Compare(AutoNegotiationCapabilities, other.AutoNegotiationCapabilities);
        }

        public static bool operator ==(EthChannel x, EthChannel y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(EthChannel x, EthChannel y) => !(x == y);

        public int CompareTo(EthChannel other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (other is null) return 1;

            // Order depends on PhysicalPortNumber alone, so two channels on port 3 compare as 0
            // even if their speed or Port differ.
            return PhysicalPortNumber.CompareTo(other.PhysicalPortNumber);
        }
        public int CompareTo(object obj)
        {
            if (obj is null) return 1;
            if (ReferenceEquals(this, obj)) return 0;

            // A non-null object of another type throws ArgumentException.
            if (!(obj is EthChannel inst)) throw new ArgumentException("Object must be of type " + nameof(EthChannel));
            return CompareTo(inst);
        }

        public static bool operator <(EthChannel left, EthChannel right)
        { return Comparer<EthChannel>.Default.Compare(left, right) < 0; }
        public static bool operator >(EthChannel left, EthChannel right)
        { return Comparer<EthChannel>.Default.Compare(left, right) > 0; }
        public static bool operator <=(EthChannel left, EthChannel right)
        { return Comparer<EthChannel>.Default.Compare(left, right) <= 0; }
        public static bool operator >=(EthChannel left, EthChannel right)
        { return Comparer<EthChannel>.Default.Compare(left, right) >= 0; }
    }
}
