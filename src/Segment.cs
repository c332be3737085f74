using System;
using System.Collections.Generic;
using System.Linq;
using Vector.HardwareConfigurator.Model.Utils;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    /// <summary>
    /// A network segment. Its ports, and the LTMasterPort resolved from LTMasterPortRef, belong to
    /// one HardwareConfiguration.
    /// </summary>
    public class Segment : IDataModelInternal, IComparable<Segment>, IComparable
    {
        public List<Port> Ports { get; set; } = new List<Port>();
        public List<ApplicationChannel> ApplicationChannels { get; set; } = new List<ApplicationChannel>();

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public SegmentEnumType SegmentType { get; set; }

        [XmlAttribute]
        public bool LinkTransparency { get; set; }

        /// <summary>
        /// This flag controls wether we even serialize this property. If LinkTransparency was not set to true the serialized
        /// XML would contain the defaut bool value of false, which is not correct. The property should not be serialized at all 
        /// if it was not set.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeLinkTransparency() { return SegmentType == SegmentEnumType.Link; }

        [XmlAttribute]
        public LTMasterSlaveSelectionType LTMasterSlave { get; set; }
        public bool ShouldSerializeLTMasterSlave() { return SegmentType == SegmentEnumType.Link; }

        [XmlAttribute]
        public string LTMasterPortRef { get; set; }
        /// <summary>
        /// The master port reference is written for link segments only.
        /// </summary>
        public bool ShouldSerializeLTMasterPortRef() { return SegmentType == SegmentEnumType.Link; }

        [XmlIgnore]
        public Port LTMasterPort { get; private set; }

        [XmlAttribute]
        public FrameForwardType SwitchFrameForwardType { get; set; }

        /// <summary>
        /// This flag controls wether we even serialize this property. If SwitchFrameForwardType was not set to true the serialized
        /// XML would contain the defaut bool value of false, which is not correct. The property should not be serialized at all 
        /// if it was not set.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeSwitchFrameForwardType() { return SegmentType == SegmentEnumType.Switch; }

        [XmlAttribute]
        public bool ForwardGPTP { get; set; }

        /// <summary>
        /// This flag controls wether we even serialize this property. If ForwardGPTP was not set to true the serialized
        /// XML would contain the defaut bool value of false, which is not correct. The property should not be serialized at all 
        /// if it was not set.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeForwardGPTP() { return SegmentType == SegmentEnumType.Switch; }

        public bool ShouldSerializePorts() { return Ports.Any(); }

        public bool ShouldSerializeApplicationChannels() { return ApplicationChannels.Any();}

        [XmlAttribute]
        public Utils.SegmentBypassMode BypassMode { get; set; }

        /// <summary>
        /// BypassMode is never written to the XML; on load it keeps whatever value is read, or the
        /// enum default.
        /// </summary>
        public bool ShouldSerializeBypassMode() { return false; }

        [XmlAttribute]
        public Utils.RelayPowerMode PowerOnState { get; set; }

        [XmlAttribute]
        public Utils.RelayPowerMode PowerOffState { get; set; }

        /// <summary>
        /// This function is called after this configuration was loaded from a representing XML file.
        /// </summary>
        /// <param name="root">The root.</param>
        public void PostLoadComplete(HardwareConfiguration root)
        {
            if (Ports?.Count > 0)
            {
                Ports.ForEach(p => p.PostLoadComplete(root));
            }

            // Ports are resolved first, then the master port is looked up across the whole
            // configuration. With no match, or a null ref, LTMasterPort is null.
            LTMasterPort = root.GetPortByRef(LTMasterPortRef);
        }

        public override int GetHashCode() 
        {
            // ApplicationChannels, ForwardGPTP and BypassMode are not part of either the hash or
            // equality.
            return Helper.HashCombine(Name, SegmentType, Ports, LinkTransparency, SwitchFrameForwardType, LTMasterSlave, LTMasterPort, PowerOnState, PowerOffState);
        }

        public override bool Equals(object other) { return Equals(other as Segment); }

        private bool Equals(Segment other)
        {
            // LTMasterPort is compared with Port.Equals, so the resolved port's own equality
            // decides this check.
            return ReferenceEquals(this, other) ||
                   !(other is null) && GetType() == other.GetType() &&
                   (Name, SegmentType, LinkTransparency, SwitchFrameForwardType, LTMasterSlave, LTMasterPort,
                       PowerOnState, PowerOffState)
                   .Equals((other.Name, other.SegmentType, other.LinkTransparency, other.SwitchFrameForwardType,
                       other.LTMasterSlave, other.LTMasterPort, other.PowerOnState, other.PowerOffState)) &&
                   Helper.Compare(Ports, other.Ports);
        }

        public static bool operator ==(Segment x, Segment y) { return ReferenceEquals(x, y) || !(x is null) && x.Equals(y); }

        public static bool operator !=(Segment x, Segment y) { return !(x == y); }

        public int CompareTo(Segment other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other is null)
            {
                return 1;
            }

            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        public int CompareTo(object obj)
        {
            if (obj is null)
            {
                return 1;
            }

            if (ReferenceEquals(this, obj))
            {
                return 0;
            }

            if(!(obj is Segment other))
            {
                // Unlike AbstractEthernetConfiguration, comparing with another type throws here
                // instead of ordering by type name.
                throw new ArgumentException("Object must be of type Segment");
            }

            return CompareTo(other);
        }

        public static bool operator <(Segment left, Segment right)
        {
            return Comparer<Segment>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(Segment left, Segment right)
        {
            return Comparer<Segment>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(Segment left, Segment right)
        {
            return Comparer<Segment>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(Segment left, Segment right)
        {
            return Comparer<Segment>.Default.Compare(left, right) >= 0;
        }
    }
}
