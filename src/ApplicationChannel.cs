/*
 * Identifies an application's channel by name and channel number, with equality, hashing and an
 * ordering over both fields. Ordering sorts by ApplicationName first and looks at ChannelNumber
 * only when the names match.
 */
using System;
using System.Collections.Generic;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class ApplicationChannel : IComparable<ApplicationChannel>, IComparable
    {
        [System.Xml.Serialization.XmlAttribute]
        public string ApplicationName { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string ChannelNumber { get; set; }

        public override int GetHashCode() => Helper.HashCombine(ApplicationName, ChannelNumber);

        public override bool Equals(object other) => Equals(other as ApplicationChannel);

        private bool Equals(ApplicationChannel other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null || GetType() != other.GetType()) return false;
            // The tuple's default equality compares both strings ordinally, so case matters.
            return (ApplicationName, ChannelNumber).Equals((other.ApplicationName, other.ChannelNumber));
        }

        public static bool operator ==(ApplicationChannel x, ApplicationChannel y) => ReferenceEquals(x, y) || (!(x is null) && x.Equals(y));
        public static bool operator !=(ApplicationChannel x, ApplicationChannel y) => !(x == y);

        public int CompareTo(ApplicationChannel other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (other is null) return 1;

            var c = string.Compare(ApplicationName, other.ApplicationName, StringComparison.Ordinal);
            // ChannelNumber is compared as text, not as a number, so "10" sorts before "9".
            return c != 0 ? c : ChannelNumber.CompareTo(other.ChannelNumber);
        }
        public int CompareTo(object obj)
        {
            if (obj is null) return 1;
            if (ReferenceEquals(this, obj)) return 0;

            // A non-null object of another type cannot be placed in this ordering, so the method
            // throws rather than returning a value.
            if (!(obj is ApplicationChannel inst)) throw new ArgumentException("Object must be of type " + nameof(ApplicationChannel));
            return CompareTo(inst);
        }

        /// <summary>
        /// Comparer.Default handles null operands itself and places null before any channel, so
        /// these operators never call CompareTo on a null left side.
        /// </summary>
        public static bool operator <(ApplicationChannel left, ApplicationChannel right)
        { return Comparer<ApplicationChannel>.Default.Compare(left, right) < 0; }
        public static bool operator >(ApplicationChannel left, ApplicationChannel right)
        { return Comparer<ApplicationChannel>.Default.Compare(left, right) > 0; }
        public static bool operator <=(ApplicationChannel left, ApplicationChannel right)
        { return Comparer<ApplicationChannel>.Default.Compare(left, right) <= 0; }
        public static bool operator >=(ApplicationChannel left, ApplicationChannel right)
        { return Comparer<ApplicationChannel>.Default.Compare(left, right) >= 0; }
    }
}
