/*
 * Models a filter rule that the XML serializer reads and writes, holding Or and Equal operators
 * plus two flags. After loading, PostLoadComplete passes the root configuration down to each
 * operator so they can resolve their references. Equality and hashing combine both flags with the
 * operator list.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    /// <summary>
    /// One filter rule. Negate and PassFilter are stored alongside the operators. Equality ignores
    /// the order of the operators.
    /// </summary>
    public class And : IDataModelInternal
    {
        [XmlAttribute]
        public bool Negate { get; set; }
        /// <summary>
        /// Each operator is written as an element named after its type: Or objects as Or elements
        /// and Equal objects as Equals elements.
        /// </summary>
        [XmlElement(typeof(Or))]
        [XmlElement(typeof(Equal), ElementName = "Equals")]
        public List<FilterOperatorBase> FilterOperators { get; set; } = new List<FilterOperatorBase>();
        [XmlAttribute]
        public bool PassFilter { get; set; }

        /// <summary>
        /// The serializer calls this and leaves out the list when it is empty.
        /// </summary>
        public bool ShouldSerializeFilterOperators() => FilterOperators.Any();

        public void PostLoadComplete(HardwareConfiguration root)
        {
            FilterOperators?.ForEach(p => p.PostLoadComplete(root));
        }

        public override int GetHashCode() => Helper.HashCombine(Negate, FilterOperators, PassFilter);

        public override bool Equals(object other) => Equals(other as And);

        /// <summary>
        /// An instance of a subclass is never equal to an And, because the runtime types must
        /// match.
        /// </summary>
        private bool Equals(And other)
            => ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType()
                                            && Negate == other.Negate
                                            && PassFilter == other.PassFilter
                                            && Helper.Compare(FilterOperators, other.FilterOperators);

        public static bool operator ==(And x, And y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(And x, And y) => !(x == y);
    }
}
