/*
 * Tests of saving and loading XML through Serialization, to a byte buffer and to a file, along
 * with deep copies, schema validation, the version check and attributes that saving leaves out.
 * Configurations are compared with ==, which the model defines as structural equality. A loaded
 * graph can therefore equal the built one while holding different objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using Vector.HardwareConfigurator.Model.AbstractDataModel;
using Xunit;

namespace Vector.HardwareConfigurator.Model.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void SerializeToBuffer_AndDeepCopy_GiveEqualConfigurations()
        {
            var config = Sample.Build();

            // Passing false skips schema validation. The validation test shows that the default
            // setting throws on an unknown element.
            var loaded = Serialization.Deserialize(Serialization.Serialize(config), false);
            var copy = config.DeepCopy();

            Assert.True(loaded == config);
            Assert.True(copy == config);
            var device = copy.VectorInterfaceConfigurations.Single();
            Assert.Equal("VN5640", device.GetType().Name);
            var and = device.Uplinks.OfType<VectorEthernetUplink>().Single().Filters.Single();
            Assert.Equal(new[] { "P1", "P2" }, Assert.IsType<Or>(and.FilterOperators[0]).Ports.Select(p => p.Port.UniqueId));
            Assert.Equal((ushort?)16, Assert.IsType<Equal>(and.FilterOperators[1]).Prefix);
            var canChannel = device.CANConfiguration.CANChannels.Single();
            Assert.Equal("3", canChannel.ApplicationChannels.Single().ChannelNumber);
            // Changing a value deep inside the copy must make the copy differ from the original.
            // This shows the nested object is new and not shared.
            canChannel.ApplicationChannels[0].ChannelNumber = "4";
            Assert.False(copy == config);
        }

        [Fact]
        public void Deserialize_GivesAConfigurationEqualToTheSameOneBuiltInCode()
        {
            HardwareConfiguration Build() => new HardwareConfiguration
            {
                Configurations = { new AbstractEthernetConfiguration { NetworkName = "Net", Segments = { new Segment { Name = "S", Ports = { new Port { UniqueId = "P", Name = "Door" } } } } } }
            };

            // Both sides are separate builds, so the comparison passes only through structural
            // equality.
            Assert.True(Build() == Serialization.Deserialize(Serialization.Serialize(Build())));
        }

        [Fact]
        public void SerializeToFile_AndDeserialize_KeepEveryClassWithItsReferences()
        {
            var config = Sample.Build();
            // GetTempFileName creates an empty file, and the finally block deletes it even when an
            // assertion fails.
            var file = Path.GetTempFileName();
            try
            {
                Serialization.Serialize(config, file);
                var loaded = Serialization.Deserialize(file);

                Assert.True(loaded == config);
                // Saving writes the current AppVersion into the Version attribute, because Sample
                // sets no version.
                Assert.Equal(Serialization.AppVersion.ToString(), loaded.Version);
                Assert.Same(loaded.GetPortByRef("P2"), loaded.AbstractEthernetConfigurations.Single().Segments.Single().LTMasterPort);
                Assert.Same(loaded.GetEthChannelByRef("E2"), loaded.VectorInterfaceConfigurations.Single().Uplinks.OfType<MirrorUplink>().Single().EthChannel);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Validate_RefusesAnEnumValueOrAnElementThatTheModelLacks()
        {
            var config = Sample.Build();
            var xml = Encoding.UTF8.GetString(Serialization.Serialize(config));
            // The file gets two broken variants: a Speed value that SpeedType lacks and an element
            // the schema lacks. The NotEqual checks make sure Replace actually changed the text,
            // so that the expected exceptions are real.
            var unknownSpeed = xml.Replace("Speed=\"FDX100\"", "Speed=\"FDX40\"");
            var unknownElement = xml.Replace("<CANConfiguration>", "<CANConfiguration><Extra />");
            Assert.NotEqual(xml, unknownSpeed);
            Assert.NotEqual(xml, unknownElement);
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, xml);
                // The unchanged XML must validate without throwing.
                Serialization.Validate(file);
                foreach (var text in new[] { unknownSpeed, unknownElement })
                {
                    File.WriteAllText(file, text);
                    Assert.Throws<XmlSchemaValidationException>(() => Serialization.Validate(file));
                }
            }
            finally
            {
                File.Delete(file);
            }

            var buffer = Encoding.UTF8.GetBytes(unknownElement);
            // Deserialize validates by default and throws here. With validation off, the extra
            // element is ignored and the result still equals the sample.
            Assert.Throws<XmlSchemaValidationException>(() => Serialization.Deserialize(buffer));
            Assert.True(Serialization.Deserialize(buffer, false) == config);
        }

        [Fact]
        public void Deserialize_RefusesAConfigurationFromANewerVersion()
        {
            // A minimal document that has only a Version attribute.
            byte[] Buffer(string version) => Encoding.UTF8.GetBytes($"<HardwareConfiguration Version=\"{version}\" />");

            // Loading rejects version 99.0 even with schema validation off. The exception carries
            // the parsed file version and the application version.
            var e = Assert.Throws<XmlVersionException>(() => Serialization.Deserialize(Buffer("99.0"), false));

            Assert.Equal(new Version(99, 0), e.ConfigVersion);
            Assert.Equal(Serialization.AppVersion, e.AppVersion);
            // Version 1.0 loads, and the configuration keeps its own Version string.
            Assert.Equal("1.0", Serialization.Deserialize(Buffer("1.0")).Version);
        }

        [Fact]
        public void Serialize_LeavesOutTheMasterPortOfASwitchAndAnEmptyMirrorReference()
        {
            var config = Sample.Build();
            // In a Switch segment the master port is not written, and an empty EthChannelRef is
            // not written either.
            config.AbstractEthernetConfigurations.Single().Segments.Single().SegmentType = SegmentEnumType.Switch;
            config.VectorInterfaceConfigurations.Single().Uplinks.OfType<MirrorUplink>().Single().EthChannelRef = "";

            var xml = Encoding.UTF8.GetString(Serialization.Serialize(config));

            Assert.DoesNotContain("LTMasterPortRef", xml);
            Assert.DoesNotContain("EthChannelRef=", xml);
        }
    }
}
