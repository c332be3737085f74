using System.Linq;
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
            canChannel.ApplicationChannels[0].ChannelNumber = "4";
            Assert.False(copy == config);
        }
    }
}
