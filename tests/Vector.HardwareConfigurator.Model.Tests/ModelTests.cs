/*
 * Tests of the hardware configuration model: creating device types by name, turning string
 * references into object links, ordering configurations, filter-type labels, serial number
 * formatting and structural equality. Most tests start from Sample.Build and call
 * PostLoadComplete, which fills in object links from the PortRef, VLANRef and EthChannelRef
 * strings. They then use Assert.Same to check that lookups and resolved properties point at the
 * very objects in the built graph, not at equal copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vector.HardwareConfigurator.Model.AbstractDataModel;
using Vector.HardwareConfigurator.Model.Utils;
using Xunit;

namespace Vector.HardwareConfigurator.Model.Tests
{
    public class ModelTests
    {
        [Fact]
        public void CreateInstance_MakesTheNamedDeviceType()
        {
            // The created type is named after the hardware string. An unknown name such as VN0000
            // is expected to throw KeyNotFoundException rather than return null.
            var device = DynamicVNCreator.CreateInstance("VN5640");

            Assert.IsAssignableFrom<VectorInterfaceConfiguration>(device);
            Assert.Equal("VN5640", device.GetType().Name);
            Assert.Throws<KeyNotFoundException>(() => DynamicVNCreator.CreateInstance("VN0000"));
        }

        [Fact]
        public void PostLoadComplete_ResolvesEveryReference()
        {
            var config = Sample.Build();
            config.PostLoadComplete();
            var network = config.AbstractEthernetConfigurations.Single();
            var segment = network.Segments.Single();
            Port p1 = segment.Ports[0], p2 = segment.Ports[1];
            var vlan = network.VLANs.Single();
            var device = config.VectorInterfaceConfigurations.Single();
            var channels = device.EthernetConfiguration.EthChannels;

            Assert.Same(p2, config.GetPortByRef("P2"));
            Assert.Same(vlan, config.GetVLANByRef("V1"));
            // GetEthChannelForPort finds the channel whose PortRef names the port. E2 refers to
            // P2, so the second channel is expected.
            Assert.Same(channels[1], config.GetEthChannelForPort(p2));
            Assert.Same(channels[0], config.GetEthChannelByRef("E1"));
            // A space-separated ref list resolves to channels in list order, so "E1 E2" gives both
            // channels in that order.
            Assert.Equal(channels, config.GetEthChannelByRefs("E1 E2"));
            Assert.Same(p1, channels[0].Port);
            Assert.Same(vlan, p1.VLANMemberships.Single().Vlan);
            Assert.Same(vlan, p1.IngressVLANConfiguration.Vlan);
            // LTMasterPortRef "P2" on the segment is expected to resolve to the second port.
            Assert.Same(p2, segment.LTMasterPort);
            Assert.Same(p1, device.Uplinks.OfType<USBUplink>().Single().PortMappings.Single().Port);
            // The Or is the first operator of the single And filter, and its PortReference entries
            // are resolved as well.
            var or = (Or)device.Uplinks.OfType<VectorEthernetUplink>().Single().Filters.Single().FilterOperators[0];
            Assert.Same(p2, or.Ports[1].Port);
        }

        [Fact]
        public void Uplinks_ResolveEthChannelsFromRefsOrFromPortNumberOnTheirDevice()
        {
            var config = Sample.Build();
            var device = config.VectorInterfaceConfigurations.Single();
            // This second device also has a channel on physical port 1, named F1. A port-number
            // lookup that searched every device could therefore pick F1, and the asserts expect E1
            // from the uplink's own device.
            var other = DynamicVNCreator.CreateInstance("VN5430");
            other.EthernetConfiguration = new EthernetConfiguration { EthChannels = { new EthChannel { UniqueID = "F1", PhysicalPortNumber = 1 } } };
            config.Configurations.Add(other);
            VectorEthernetUplink byRefs = device.Uplinks.OfType<VectorEthernetUplink>().Single(), byPort = new VectorEthernetUplink { PhysicalPortNumber = 1 };
            MirrorUplink mirrorByRef = device.Uplinks.OfType<MirrorUplink>().Single(), mirrorByPort = new MirrorUplink { PhysicalPortNumber = 1 };
            device.Uplinks.Add(byPort);
            device.Uplinks.Add(mirrorByPort);

            config.PostLoadComplete();

            var channels = device.EthernetConfiguration.EthChannels;
            Assert.Equal(channels, byRefs.EthChannels);
            // Port number 1 matches E1, whose PhysicalPortNumber is 1, on the same device.
            Assert.Same(channels[0], byPort.EthChannels.Single());
            // The sample's mirror uplink names E2, the second channel.
            Assert.Same(channels[1], mirrorByRef.EthChannel);
            Assert.Same(channels[0], mirrorByPort.EthChannel);
        }

        [Fact]
        public void Uplinks_ByPortNumber_KeepToTheirDeviceWhenAnotherHoldsEqualOnes()
        {
            // Each device has one channel on port 1 and two uplinks that give only port 1, so the
            // two devices differ only in the channel id.
            VectorInterfaceConfiguration Device(string channelId)
            {
                var device = DynamicVNCreator.CreateInstance("VN5430");
                device.EthernetConfiguration = new EthernetConfiguration { EthChannels = { new EthChannel { UniqueID = channelId, PhysicalPortNumber = 1 } } };
                device.Uplinks.Add(new VectorEthernetUplink { PhysicalPortNumber = 1 });
                device.Uplinks.Add(new MirrorUplink { PhysicalPortNumber = 1 });
                return device;
            }
            var config = new HardwareConfiguration { Configurations = { Device("E1"), Device("F1") } };

            // Loading resolves the uplinks and saving resolves them again.
            config.PostLoadComplete();
            Serialization.Serialize(config);

            // After both resolving passes, each device's uplinks must still point to its own
            // channel, E1 or F1.
            Assert.All(config.VectorInterfaceConfigurations, device =>
            {
                var channel = device.EthernetConfiguration.EthChannels.Single();
                Assert.Same(channel, device.Uplinks.OfType<VectorEthernetUplink>().Single().EthChannels.Single());
                Assert.Same(channel, device.Uplinks.OfType<MirrorUplink>().Single().EthChannel);
            });
        }

        [Fact]
        public void Sort_OrdersNetworksByNameBeforeDevicesByType()
        {
            var configurations = new List<ConfigurationBase>
            {
                DynamicVNCreator.CreateInstance("VN5640"),
                new AbstractEthernetConfiguration { NetworkName = "B" },
                DynamicVNCreator.CreateInstance("VN5430"),
                new AbstractEthernetConfiguration { NetworkName = "A" }
            };

            // Sorting uses the comparison of ConfigurationBase. Networks come first, ordered by
            // NetworkName, and devices follow, ordered by type name.
            configurations.Sort();

            Assert.Equal(new[] { "A", "B", "VN5430", "VN5640" },
                configurations.Select(c => c is AbstractEthernetConfiguration n ? n.NetworkName : c.GetType().Name));
        }

        [Fact]
        public void Description_LabelsEveryFilterType()
        {
            // Every FilterType value must have a label that is non-empty and different from every
            // other label.
            var labels = Enum.GetValues(typeof(FilterType)).Cast<FilterType>().Select(t => t.Description()).ToList();

            Assert.All(labels, label => Assert.False(string.IsNullOrEmpty(label)));
            Assert.Equal(labels.Count, labels.Distinct().Count());
            Assert.Equal("IP Protocol (hex)", FilterType.IpProtocol.Description());
        }

        [Fact]
        public void CompleteSerialNumber_PadsArticleAndSerialNumber()
        {
            // Sample sets ArticleNumber 12345 and SerialNumber 7. Each is zero-padded to six
            // digits and the two are joined by a hyphen.
            Assert.Equal("012345-000007", Sample.Build().VectorInterfaceConfigurations.Single().CompleteSerialNumber);
        }

        [Fact]
        public void Equals_IgnoresTheOrderOfNestedLists()
        {
            // Builds a configuration with one network whose segments carry the given names, in the
            // given order.
            HardwareConfiguration Network(params string[] segments) => new HardwareConfiguration
            {
                Configurations = { new AbstractEthernetConfiguration { NetworkName = "Net1", Segments = segments.Select(n => new Segment { Name = n }).ToList() } }
            };

            // Equality and hash codes treat the segment list as unordered, so A,B equals B,A but
            // not A,C.
            Assert.True(Network("A", "B") == Network("B", "A"));
            Assert.Equal(Network("A", "B").GetHashCode(), Network("B", "A").GetHashCode());
            Assert.False(Network("A", "B") == Network("A", "C"));
        }
    }
}
