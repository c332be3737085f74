/*
 * Declares enums used across the hardware model, which the serializer writes by member name, and
 * the post-load hook interface.
 */
namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    
    /// <summary>
    /// Each value is a distinct power of two, so values can be combined bitwise; for example,
    /// FDX100 | FDX1000 is 40.
    /// </summary>
    public enum AutoNegotiationCapability
    {
        HDX10 = 1,
        FDX10 = 2,
        HDX100 = 4,
        FDX100 = 8,
        HDX1000 = 16,
        FDX1000 = 32,
        FDX10000 = 64,
        FDX2500 = 128,
        FDX5000 = 256
    }

    public enum BrClockType
    {
        Autoscan,
        Master,
        Slave
    }
    public enum ConnectorType
    {
        AutoConnector,
        DSUB,
        RJ45
    }
    
    public interface IDataModelInternal
    {
        /// <summary>
        /// Called with the root configuration after deserialization, so the implementer can look up
        /// the objects its string references point to.
        /// </summary>
        void PostLoadComplete(HardwareConfiguration root);
    }

    public enum LayerType
    {
        BroadRReach,
        IEEE802_3
    }

    
    public enum FrameForwardType
    {
        StoreAndForward,
        CutThrough,
    }

    public enum MDIType
    {
        Autocross,
        Straight,
        Crossover,
    }

    public enum LTMasterSlaveSelectionType
    {
        MasterSlaveAuto,
        MasterSlaveStatic,
    }

    public enum SegmentEnumType
    {
        Switch,
        Link,
    }


    /// <summary>
    /// Members are numbered 0 to 9 in order, not with the capability bit values. A cast between the
    /// two enums therefore does not match names: SpeedType.HDX100 is 3, while the capability HDX100
    /// is 4.
    /// </summary>
    public enum SpeedType
    {
        Auto,
        HDX10,
        FDX10,
        HDX100,
        FDX100,
        HDX1000,
        FDX1000,
        FDX10000,
        FDX2500,
        FDX5000
    }


    
    public enum TPIDType
    {
        tag88A8,
        tag9100,
        tag9200
    }

}
