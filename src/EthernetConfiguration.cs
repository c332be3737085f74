/*
 * Groups the Ethernet channels of a configuration and forwards the post-load step to each channel
 * so that it resolves its port reference. Equality and hashing are handed to Helper over the
 * channel list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class EthernetConfiguration : IDataModelInternal
    {
        public List<EthChannel> EthChannels { get; set; } = new List<EthChannel>();

        public bool ShouldSerializeEthChannels() => EthChannels.Any();

        public void PostLoadComplete(HardwareConfiguration root)
        {
            // The null check lets a configuration whose list was set to null finish loading
            // without an exception.
            if (EthChannels?.Count > 0)
                EthChannels.ForEach(c => c.PostLoadComplete(root));
        }

        public override int GetHashCode() => Helper.Hash(EthChannels);

        public override bool Equals(object other) => Equals(other as EthernetConfiguration);

        private bool Equals(EthernetConfiguration other)
            => ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType()
                                            && Helper.Compare(EthChannels, other.EthChannels);

        public static bool operator ==(EthernetConfiguration x, EthernetConfiguration y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(EthernetConfiguration x, EthernetConfiguration y) => !(x == y);
    }
}
