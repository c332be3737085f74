/*
 * Holds a device's CAN channel list, passes the post-load step on to each channel, and defines
 * value equality over that list. Two instances of the same runtime type are equal when
 * Helper.Compare accepts their channel lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public class CANConfiguration : IDataModelInternal
    {
        public List<CANChannel> CANChannels { get; set; } = new List<CANChannel>();

        /// <summary>
        /// XmlSerializer calls this method by naming convention and leaves out the CANChannels
        /// element when the list is empty.
        /// </summary>
        public bool ShouldSerializeCANChannels()
        {
            return CANChannels.Any();
        }

        public void PostLoadComplete(HardwareConfiguration root)
        {
            // The null-conditional count check lets a null list pass without an exception.
            if (CANChannels?.Count > 0)
            {
                CANChannels.ForEach(c => c.PostLoadComplete(root));
            }
        }

        public override int GetHashCode()
        {
            return Helper.Hash(CANChannels);
        }

        public override bool Equals(object other)
        {
            return Equals(other as CANConfiguration);
        }
        private bool Equals(CANConfiguration other)
        {
            return ReferenceEquals(this, other) || !ReferenceEquals(other, null) && GetType() == other.GetType()  && Helper.Compare(CANChannels, other.CANChannels);
        }

        public static bool operator ==(CANConfiguration x, CANConfiguration y)
        {
            return ReferenceEquals(x, y) || !ReferenceEquals(x, null) && x.Equals(y);
        }

        public static bool operator !=(CANConfiguration x, CANConfiguration y)
        {
            return !(x == y);
        }
    }
}
