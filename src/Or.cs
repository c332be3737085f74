/*
 * Filter operator holding port references, each of which is written as a Port element and resolved
 * after loading.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    /// <summary>
    /// Filter operator listing ports. Equality ignores the order of the list.
    /// </summary>
    public class Or : FilterOperatorBase
    {
        [XmlElement(typeof(PortReference), ElementName = "Port")]
        public List<PortReference> Ports { get; set; } = new List<PortReference>();

        /// <summary>
        /// Lets the serializer leave out an empty port list.
        /// </summary>
        public bool ShouldSerializePorts() => Ports.Any();

        public override void PostLoadComplete(HardwareConfiguration root)
        {
            // Each PortReference resolves its Port here. PortReference equality uses that resolved
            // Port, so comparisons give meaningful results only after this step.
            Ports?.ForEach(p => p.PostLoadComplete(root));
        }

        public override int GetHashCode() => Helper.HashCombine(Ports);

        public override bool Equals(object other) => Equals(other as Or);

        private bool Equals(Or other)
            => ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType()
                                            && Helper.Compare(Ports, other.Ports);

        public static bool operator ==(Or x, Or y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));

        public static bool operator !=(Or x, Or y) => !(x == y);
    }
}
