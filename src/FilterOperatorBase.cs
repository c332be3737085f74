/*
 * Defines the common base of filter operators, which must implement the post-load hook. Also
 * defines Equal, a single field match given as a Value with either a Mask or a Prefix.
 */
namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public abstract class FilterOperatorBase : IDataModelInternal
    {
        public abstract void PostLoadComplete(HardwareConfiguration root);
    }


    public class Equal : FilterOperatorBase
    {
        [System.Xml.Serialization.XmlAttribute]
        public string Value { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string Mask { get; set; }

        /// <summary>
        /// Mask is written only when no Prefix is set. An Equal with Prefix 24 and a Mask therefore
        /// writes only the Prefix and reloads with Mask null, and the reloaded object is no longer
        /// equal to the one that was written.
        /// </summary>
        public bool ShouldSerializeMask() => Prefix == null && !string.IsNullOrEmpty(Mask);

        [System.Xml.Serialization.XmlAttribute]
        public string Field { get; set; }
        /// <summary>
        /// Stands in for the nullable Prefix, which the serializer cannot write directly.
        /// ShouldSerialize_prefix keeps the serializer from reading Value while Prefix is null.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Prefix")]
        public ushort _prefix { get => Prefix.Value; set => Prefix = value; }
        [System.Xml.Serialization.XmlIgnore]
        public ushort? Prefix { get; set; }
        public bool ShouldSerialize_prefix() => Prefix.HasValue;

        public override void PostLoadComplete(HardwareConfiguration root)
        {

        }

        public override int GetHashCode() => Helper.HashCombine(Value, Mask, Field, Prefix);

        public override bool Equals(object other) => Equals(other as Equal);

        private bool Equals(Equal other)
            => ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType()
                                            && (Value, Mask, Field, Prefix)
                                            .Equals((other.Value, other.Mask, other.Field, other.Prefix));

        public static bool operator ==(Equal x, Equal y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(Equal x, Equal y) => !(x == y);
    }
}
