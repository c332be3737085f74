/*
 * Represents one Vector interface device, with its identity numbers, uplinks, and Ethernet and CAN
 * settings, serialized to XML. PostLoadComplete passes the root to every uplink and then to the
 * Ethernet and CAN parts; uplinks that search for their device find it by locating themselves in
 * this Uplinks list. Equality covers only the three configuration parts, and ordering sorts by
 * runtime type name, which for classes built by DynamicVNCreator is the hardware type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class VectorInterfaceConfiguration : ConfigurationBase, IComparable<VectorInterfaceConfiguration>
    {
        [XmlAttribute]
        public int SerialNumber { get; set; } = -1;

        public bool ShouldSerializeSerialNumber()
        {
            return SerialNumber != -1;
        }

        [XmlAttribute]
        public int ArticleNumber { get; set; } = -1;

        public bool ShouldSerializeArticleNumber()
        {
            return ArticleNumber != -1;
        }

        [XmlAttribute]
        public int HwIndex { get; set; } = -1;

        public bool ShouldSerializeHwIndex()
        {
            // Unlike the two checks above, this one skips every negative value: HwIndex -5 is
            // omitted, while SerialNumber -5 would be written.
            return HwIndex > -1;
        }

        /// <summary>
        /// Each XmlArrayItem maps one concrete uplink class to an element, so the serializer can
        /// read the list back as the right subtypes.
        /// </summary>
        [XmlArrayItem(typeof(USBUplink))]
        [XmlArrayItem(typeof(MirrorUplink)), XmlArrayItem(typeof(VectorEthernetUplink)), XmlArrayItem(typeof(VLANUplink))]
        public List<Uplink> Uplinks { get; set; } = new List<Uplink>();

        public bool ShouldSerializeUplinks()
        {
            return Uplinks.Any();
        }

        public EthernetConfiguration EthernetConfiguration { get; set; }
        public CANConfiguration CANConfiguration { get; set; }

        /// <summary>
        /// D6 pads to six digits: ArticleNumber 1234 and SerialNumber 56 give "001234-000056", and
        /// an unset -1 formats as "-000001".
        /// </summary>
        public string CompleteSerialNumber => $"{ArticleNumber:D6}-{SerialNumber:D6}";

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            if (Uplinks?.Count > 0)
            {
                Uplinks.ForEach(u => u.PostLoadComplete(root));
            }

            EthernetConfiguration?.PostLoadComplete(root);
            CANConfiguration?.PostLoadComplete(root);
        }

        public override int GetHashCode()
        {
            return Helper.HashCombine(EthernetConfiguration, CANConfiguration, Uplinks);
        }

        public override bool Equals(object other)
        {
            return Equals(other as VectorInterfaceConfiguration);
        }
        private bool Equals(VectorInterfaceConfiguration other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null) || GetType() != other.GetType()) return false;
            // SerialNumber, ArticleNumber and HwIndex are not compared, so two devices with the
            // same settings are equal whatever their numbers.
            return (EthernetConfiguration, CANConfiguration).Equals(
                       (other.EthernetConfiguration, other.CANConfiguration))
                   && Helper.Compare(Uplinks, other.Uplinks);
        }

        public static bool operator ==(VectorInterfaceConfiguration x, VectorInterfaceConfiguration y)
        {
            return ReferenceEquals(x, y) || (!ReferenceEquals(x, null) && x.Equals(y));
        }

        public static bool operator !=(VectorInterfaceConfiguration x, VectorInterfaceConfiguration y)
        {
            return !(x == y);
        }

        public int CompareTo(VectorInterfaceConfiguration other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(other, null)) return 1;
            // Two devices of the same class compare as 0 regardless of their contents.
            return string.Compare(GetType().Name, other.GetType().Name, StringComparison.Ordinal);
        }

        public override int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (ReferenceEquals(this, obj)) return 0;
            // Objects of other types are ordered by type name instead of being rejected, unlike
            // the other model classes.
            if (!(obj is VectorInterfaceConfiguration c)) return string.Compare(GetType().Name, obj.GetType().Name, StringComparison.Ordinal) ;

            return CompareTo(c);
        }

        public static bool operator <(VectorInterfaceConfiguration left, VectorInterfaceConfiguration right)
        {
            return Comparer<VectorInterfaceConfiguration>.Default.Compare(left, right) < 0;
        }

        public static bool operator >(VectorInterfaceConfiguration left, VectorInterfaceConfiguration right)
        {
            return Comparer<VectorInterfaceConfiguration>.Default.Compare(left, right) > 0;
        }

        public static bool operator <=(VectorInterfaceConfiguration left, VectorInterfaceConfiguration right)
        {
            return Comparer<VectorInterfaceConfiguration>.Default.Compare(left, right) <= 0;
        }

        public static bool operator >=(VectorInterfaceConfiguration left, VectorInterfaceConfiguration right)
        {
            return Comparer<VectorInterfaceConfiguration>.Default.Compare(left, right) >= 0;
        }
    }
}
