/*
 * Builds one in-memory configuration that the model and serialization tests share. Objects are
 * linked only through string references such as PortRef, VLANRef, EthChannelRefs and
 * LTMasterPortRef. The tests resolve these with PostLoadComplete or with a save-and-load pass
 * before they check the object links.
 */
using Vector.HardwareConfigurator.Model.AbstractDataModel;

namespace Vector.HardwareConfigurator.Model.Tests
{
    /// <summary>
    /// A configuration that uses every model class: a network with a link segment of two ports and
    /// a VLAN, and a VN5640 with Ethernet and CAN channels and one uplink of each kind.
    /// </summary>
    internal static class Sample
    {
        /// <summary>
        /// Each call builds new objects, so a test can change its graph without affecting another
        /// test.
        /// </summary>
        public static HardwareConfiguration Build()
        {
            var network = new AbstractEthernetConfiguration
            {
                NetworkName = "Net1",
                VLANs = { new VLAN { UniqueId = "V1", VLANId = 10, Name = "Ten" } },
                Segments =
                {
                    new Segment
                    {
                        // LTMasterPortRef names P2, the second port below. A serialization test
                        // expects this attribute to be left out once the segment type is Switch.
                        Name = "S1", SegmentType = SegmentEnumType.Link, LinkTransparency = true, LTMasterPortRef = "P2",
                        ApplicationChannels = { new ApplicationChannel { ApplicationName = "App", ChannelNumber = "2" } },
                        Ports =
                        {
                            new Port
                            {
                                // P1 is the only port with VLAN settings. Its membership and its
                                // ingress configuration both name V1, which is expected to resolve
                                // to the single VLAN object.
                                UniqueId = "P1", Name = "Port1", Clock = BrClockType.Master, Layer = LayerType.IEEE802_3,
                                VLANMemberships = { new VLANMembership { VLANRef = "V1", EgressUntag = true } },
                                IngressVLANConfiguration = new IngressVLANConfiguration { VLANRef = "V1", Priority = 3 },
                                EgressVLANConfiguration = new EgressVLANConfiguration { EgressUntag = true, EgressUntagCount = 2 }
                            },
                            new Port { UniqueId = "P2", Name = "Port2" }
                        }
                    }
                }
            };

            // ArticleNumber 12345 and SerialNumber 7 give the complete serial number
            // 012345-000007.
            var device = DynamicVNCreator.CreateInstance("VN5640");
            device.ArticleNumber = 12345;
            device.SerialNumber = 7;
            device.EthernetConfiguration = new EthernetConfiguration
            {
                EthChannels =
                {
                    new EthChannel
                    {
                        // E1 maps to P1 and E2 maps to P2. Uplinks can refer to these channels by
                        // id or by physical port number 1 or 2.
                        UniqueID = "E1", PortRef = "P1", PhysicalPortNumber = 1, MasterSlave = BrClockType.Slave, Speed = SpeedType.FDX100,
                        AutoNegotiationCapabilities = { AutoNegotiationCapability.FDX100, AutoNegotiationCapability.HDX10 },
                        ApplicationChannels = { new ApplicationChannel { ApplicationName = "App", ChannelNumber = "1" } }
                    },
                    new EthChannel { UniqueID = "E2", PortRef = "P2", PhysicalPortNumber = 2 }
                }
            };
            // A serialization test changes this channel's application channel number from 3 to 4
            // in a copy, which shows that the copy is deep.
            device.CANConfiguration = new CANConfiguration
            {
                CANChannels =
                {
                    new CANChannel
                    {
                        PhysicalPortNumber = 3, NetworkName = "CAN1",
                        ApplicationChannels = { new ApplicationChannel { ApplicationName = "App", ChannelNumber = "3" } }
                    }
                }
            };
            // This uplink names both channels in one space-separated string. Its pass filter is an
            // And over two operators: an Or of port references and an address match with prefix
            // length 16.
            device.Uplinks.Add(new VectorEthernetUplink
            {
                EthChannelRefs = "E1 E2",
                Filters =
                {
                    new And
                    {
                        PassFilter = true,
                        FilterOperators =
                        {
                            new Or { Ports = { new PortReference { PortRef = "P1" }, new PortReference { PortRef = "P2" } } },
                            new Equal { Field = "SrcIP", Value = "10.1.0.0", Prefix = 16 }
                        }
                    }
                }
            });
            // Setting this ref to an empty string makes saving leave the attribute out.
            device.Uplinks.Add(new MirrorUplink { EthChannelRef = "E2" });
            // The USB mapping's P1 is resolved to the port object. The VLAN uplink gives physical
            // port 2 and maps P2.
            device.Uplinks.Add(new USBUplink { PortMappings = { new PortMapping { PortRef = "P1", VlanId = 10, Monitoring = true } } });
            device.Uplinks.Add(new VLANUplink { PhysicalPortNumber = 2, PortMappings = { new PortMapping { PortRef = "P2" } } });

            // The network is listed before the device, which is the same order that sorting
            // produces.
            return new HardwareConfiguration { Title = "Sample", Description = "Every class", Configurations = { network, device } };
        }
    }
}
