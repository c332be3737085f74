/*
 * Reads a saved hardware configuration from the path in the first argument and prints a one-line
 * summary for each network and each interface device in it. When a second path is given, it writes
 * the loaded configuration back out to that path. It returns exit code 2 when no path is given and
 * 0 otherwise.
 */
using System;
using System.Linq;
using Vector.HardwareConfigurator.Model;
using Vector.HardwareConfigurator.Model.AbstractDataModel;

namespace Example
{
    /// <summary>
    /// Example.exe FILE [OUT]: loads FILE, prints one line per configuration, and saves the
    /// configuration to OUT when it is given.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Example.exe FILE [OUT]");
                // Exit code 2 marks a usage error, and nothing is read.
                return 2;
            }

            var config = Serialization.Deserialize(args[0]);
            foreach (var configuration in config.Configurations)
            {
                // An entry that is neither a network nor an interface device matches no case and
                // prints nothing.
                switch (configuration)
                {
                    case AbstractEthernetConfiguration network:
                        // The port count is summed over every segment, so two segments of two and
                        // three ports print 5 ports.
                        Console.WriteLine($"network {network.NetworkName}: {network.Segments.Count} segments, " +
                                          $"{network.Segments.Sum(s => s.Ports.Count)} ports, {network.VLANs.Count} VLANs");
                        break;
                    case VectorInterfaceConfiguration device:
                        // A device with no Ethernet or CAN configuration reports 0 channels of
                        // that kind instead of failing on null.
                        Console.WriteLine($"device {device.GetType().Name} {device.CompleteSerialNumber}: " +
                                          $"{device.EthernetConfiguration?.EthChannels.Count ?? 0} Ethernet channels, " +
                                          $"{device.CANConfiguration?.CANChannels.Count ?? 0} CAN channels, {device.Uplinks.Count} uplinks");
                        break;
                }
            }

            if (args.Length > 1)
            {
                // The configuration is saved unchanged because the loop above only reads it.
                Serialization.Serialize(config, args[1]);
            }

            return 0;
        }
    }
}
