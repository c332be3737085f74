using System.Collections.Generic;

namespace Vector.HardwareConfigurator.Plugins
{
    /// <summary>
    /// Names the interface hardware types that the data model supports. DynamicVNCreator makes one
    /// device type for each name.
    /// </summary>
    public class PluginAPIService
    {
        public IEnumerable<string> GetSupportedHWType()
        {
            return new[] { "VN5610A", "VN5620", "VN5640", "VN5430" };
        }
    }
}
