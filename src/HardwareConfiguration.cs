using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    /// <summary>
    /// Root of the XML document, holding every network and interface configuration.
    /// </summary>
    public class HardwareConfiguration
    {
        [XmlAttribute]
        public string Version { get; set; }
        
        [XmlAttribute]
        public string Description { get; set; }

        [XmlElement(typeof(AbstractEthernetConfiguration))]
        public List<ConfigurationBase> Configurations { get; set; } = new List<ConfigurationBase>();

        
        /// <summary>
        /// An empty Configurations list is left out of the XML, and it reads back as an empty list
        /// because of the initializer.
        /// </summary>
        public bool ShouldSerializeConfigurations() { return Configurations.Any(); }


        [XmlAttribute]
        public string Title { get; set; }

        /// <summary>
        /// Returns all configuration that are for a vector interface.
        /// </summary>
        /// <value>
        /// The vector interface configurations.
        /// </value>
        [XmlIgnore]
        public IEnumerable<VectorInterfaceConfiguration> VectorInterfaceConfigurations => Configurations.OfType<VectorInterfaceConfiguration>();

        /// <summary>
        /// Returns all configurations that are abstract ethernet networks.
        /// </summary>
        /// <value>
        /// The abstract ethernet configurations.
        /// </value>
        [XmlIgnore]
        public IEnumerable<AbstractEthernetConfiguration> AbstractEthernetConfigurations => Configurations.OfType<AbstractEthernetConfiguration>();

        /// <summary>
        /// Gets a specific port based on the unique identifier.
        /// </summary>
        /// <param name="portRef">The port reference.</param>
        public Port GetPortByRef(string portRef)
        {
            // Returns the first port with a matching UniqueId, or null; a null ref matches ports
            // that have no id. Only ethernet networks are searched.
            return AbstractEthernetConfigurations.Where(c => c.Segments != null).SelectMany(c => c.Segments)
                .Where(s => s.Ports != null).SelectMany(s => s.Ports).FirstOrDefault(port => port.UniqueId == portRef);
        }

        /// <summary>
        /// Gets a specific VLAN based on it's reference
        /// </summary>
        /// <param name="vlanRef"></param>
        /// <returns></returns>
        public VLAN GetVLANByRef(string vlanRef)
        {
            return AbstractEthernetConfigurations.Where(c => c.VLANs != null).SelectMany(c => c.VLANs).FirstOrDefault(vlan => vlan.UniqueId == vlanRef);
        }

        /// <summary>
        /// Throws NullReferenceException if port is null.
        /// </summary>
        public EthChannel GetEthChannelForPort(Port port)
        {
            return VectorInterfaceConfigurations.Where(i => i.EthernetConfiguration?.EthChannels != null)
                .SelectMany(i => i.EthernetConfiguration.EthChannels)
                .FirstOrDefault(channel => channel.PortRef == port.UniqueId);
        }

        public EthChannel GetEthChannelByRef(string ethChannelRef)
        {
            return VectorInterfaceConfigurations.Where(c => c.EthernetConfiguration?.EthChannels != null)
                .SelectMany(c => c.EthernetConfiguration.EthChannels)
                .FirstOrDefault(ethCh => ethCh.UniqueID == ethChannelRef);
        }
        
        /// <summary>
        /// Gets all EthChannels by whitespace separated unique IDs.
        /// </summary>
        /// <param name="ethChannelRefs">whitespace separated unique IDs.</param>
        /// <returns></returns>
        public List<EthChannel> GetEthChannelByRefs(string ethChannelRefs)
        {
            // Splits on single spaces only, so two spaces in a row give an empty id, and a null
            // argument throws.
            string[] refs = ethChannelRefs.Split(' ');
            return VectorInterfaceConfigurations.Where(c => c.EthernetConfiguration?.EthChannels != null)
                .SelectMany(c => c.EthernetConfiguration.EthChannels)
                .Where(ethCh => refs.Contains(ethCh.UniqueID)).ToList();  
        }

        /// <summary>
        /// Uses the serializer methods to create a deep copy of the current instance.
        /// </summary>
        /// <returns></returns>
        public HardwareConfiguration DeepCopy()
        {
            // Because it uses Serialize, copying also changes this instance's Version and re-runs
            // PostLoadComplete on it.
            var serializedData = Serialization.Serialize(this);
            // The copy skips the schema check, so a configuration the schema would reject can
            // still be copied.
            return Serialization.Deserialize(serializedData, false);
        }
        
        /// <summary>
        /// This function is called after this configuration was loaded from a representing XML file.
        /// </summary>
        public void PostLoadComplete()
        {
            if (Configurations?.Count > 0)
            {
                Configurations.ForEach(c => c.PostLoadComplete(this));
            }
        }

        /// <summary>
        /// Like Equals, the hash ignores the order of the configurations.
        /// </summary>
        public override int GetHashCode() { return Helper.Hash(Configurations); }

        public override bool Equals(object other) { return Equals(other as HardwareConfiguration); }

        public bool Equals(HardwareConfiguration other)
        {
            return ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType() && Helper.Compare(Configurations, other.Configurations);
        }

        public static bool operator ==(HardwareConfiguration x, HardwareConfiguration y)
        {
            return ReferenceEquals(x, y) || !(x is null) && x.Equals(y);
        }

        public static bool operator !=(HardwareConfiguration x, HardwareConfiguration y) { return !(x == y); }
    }
}
