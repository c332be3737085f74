/*
 * Points to a port by its string key and, after loading, by the resolved Port object. Equality and
 * the hash use only the resolved Port, while ordering uses only PortRef. Before PostLoadComplete,
 * every pair of references therefore compares equal, yet they can still sort into different
 * places.
 */
using System;
using System.Collections.Generic;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class PortReference : IDataModelInternal, IComparable<PortReference>, IComparable
    {
        [System.Xml.Serialization.XmlAttribute]
        public string PortRef { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public Port Port { get; private set; }
        /// <summary>
        /// Being internal, this can also be called directly from the same assembly. It simply
        /// replaces Port with what GetPortByRef returns for PortRef.
        /// </summary>
        internal void ResolveReferences(HardwareConfiguration root)
        {
            Port = root.GetPortByRef(PortRef);
        }
        public void PostLoadComplete(HardwareConfiguration root)
        {
            ResolveReferences(root);
        }


        public override int GetHashCode() => Helper.Hash(Port);

        public override bool Equals(object other) => Equals(other as PortReference);

        private bool Equals(PortReference other)
            => ReferenceEquals(this, other) || !(other is null) && GetType() == other.GetType()
                                            && object.Equals(Port, other.Port);

        public static bool operator ==(PortReference x, PortReference y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(PortReference x, PortReference y) => !(x == y);

        public int CompareTo(PortReference other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (other is null) return 1;
            // The comparison is ordinal, so uppercase letters sort before lowercase; for example,
            // "P2" comes before "p1".
            return string.Compare(PortRef, other.PortRef, StringComparison.Ordinal);
        }
        public int CompareTo(object obj)
        {
            if (obj is null) return 1;
            if (ReferenceEquals(this, obj)) return 0;

            // A non-null object of another type throws ArgumentException.
            if (!(obj is PortReference inst)) throw new ArgumentException("Object must be of type " + nameof(PortReference));
            return CompareTo(inst);
        }

        public static bool operator <(PortReference left, PortReference right)
        { return Comparer<PortReference>.Default.Compare(left, right) < 0; }
        public static bool operator >(PortReference left, PortReference right)
        { return Comparer<PortReference>.Default.Compare(left, right) > 0; }
        public static bool operator <=(PortReference left, PortReference right)
        { return Comparer<PortReference>.Default.Compare(left, right) <= 0; }
        public static bool operator >=(PortReference left, PortReference right)
        { return Comparer<PortReference>.Default.Compare(left, right) >= 0; }
    }
}
