using Vector.HardwareConfigurator.Model.AbstractDataModel;
using Vector.HardwareConfigurator.Model.Utils;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model
{
    /// <summary>
    /// Gets thrown if the version of the app under which the configuration is meant to be read is older than the current configuration version.
    /// </summary>
    public class XmlVersionException : Exception
    {
        /// <summary>
        /// The version of the app in which the configuration is supposed to be loaded under.
        /// </summary>
        public Version AppVersion { get; }
        /// <summary>
        /// The version of the configuration that confirms with this app.
        /// </summary>
        public Version ConfigVersion { get; }

        /// <summary>
        /// The message lists the application version first and the configuration version second,
        /// the reverse of the parameter order.
        /// </summary>
        public XmlVersionException(Version configVersion, Version appVersion)
            : base($"Version mismatch: Application version {appVersion} is older than configuration version {configVersion}.")
        {
            ConfigVersion = configVersion;
            AppVersion = appVersion;
        }
    }

    public static class Serialization
    {
        /// <summary>
        /// The file which is used for XML schema validation.
        /// </summary>
        private const string _schemaFile = @"Resources/v3_HW_Config.xsd";

        /// <summary>
        /// Gets the current app version.
        /// </summary>
        public static readonly Version AppVersion = Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// XmlAttributeOverrides for the serializer that register subtypes of ConfigurationBase.
        /// </summary>
        private static XmlAttributeOverrides XMLAttrOverrides = new XmlAttributeOverrides();

        /// <summary>
        /// Used XmlSerializer.
        /// </summary>
        private static readonly XmlSerializer Serializer;

        /// <summary>
        /// Gets or sets the path to the .xsd file that will be used for XM Schema validation.
        /// Default value is the path where the .xsd file is copied to in the test application.
        /// </summary>
        public static string schemaPath { get; set; }

        /// <summary>
        /// Order matters: the overrides must be complete before the serializer is built, since
        /// XmlSerializer reads them only at construction.
        /// </summary>
        static Serialization()
        {
           
            var overrides = new XmlAttributes();


            // Each entry maps an XML element name to a concrete ConfigurationBase subtype, so the
            // serializer can read and write every subtype in the Configurations list.
            foreach (var node in DynamicVNCreator.Dict)
            {
                overrides.XmlElements.Add(new XmlElementAttribute() { ElementName = node.Key, Type = node.Value});
            }

            // The overrides replace the attributes on Configurations, so the ethernet type has to
            // be registered here again or it could no longer be read.
            overrides.XmlElements.Add(new XmlElementAttribute()
            {
                ElementName = "AbstractEthernetConfiguration",
                Type = typeof(AbstractEthernetConfiguration)
            });

            XMLAttrOverrides.Add(typeof(HardwareConfiguration), "Configurations", overrides);
            
            // The schema is looked up next to this assembly, not in the working directory; callers
            // can set schemaPath afterwards to point elsewhere.
            schemaPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), _schemaFile);
            Serializer = new XmlSerializer(typeof(HardwareConfiguration), XMLAttrOverrides);
            
        }

        /// <summary>
        /// Serializes the specified object model and stores it within the specified file.
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        /// <param name="outputFile">The file where to store the configuration.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Serialize(HardwareConfiguration objectToSerialize, string outputFile)
        {
            if (objectToSerialize == null)
            {
                throw new ArgumentNullException(nameof(objectToSerialize));
            }

            // The file is always stamped with the running assembly version, whatever version it
            // was loaded with.
            objectToSerialize.Version = AppVersion.ToString();

            // Resolves port and segment references before writing, so derived members such as
            // LTMasterPort match the refs being saved.
            objectToSerialize.PostLoadComplete();

            using (var writer = new StreamWriter(outputFile))
            {
                Serializer.Serialize(writer, objectToSerialize);
            }
            
            // The file is checked against the schema only after it is written, so a failed check
            // throws but leaves the file on disk.
            Validate(outputFile);
        }

        /// <summary>
        /// Serializes the specified object model and returns the serialized buffer.
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static byte[] Serialize(HardwareConfiguration objectToSerialize)
        {
            if (objectToSerialize == null)
            {
                throw new ArgumentNullException(nameof(objectToSerialize));
            }

            // The buffer overload stamps the version and resolves references the same way, but it
            // does not validate against the schema.
            objectToSerialize.Version = AppVersion.ToString();

            objectToSerialize.PostLoadComplete();

            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, objectToSerialize);
                return stream.ToArray();
            }
        }


        /// <summary>
        /// Deserializes the specified stream and returns the represented object model.
        /// </summary>
        /// <param name="stream">The stream to the XML serialized configuration.</param>
        /// <returns></returns>
        public static HardwareConfiguration Deserialize(Stream stream, bool validate = true)
        {
            // A null stream, or XML that cannot be mapped to HardwareConfiguration, makes the
            // serializer throw InvalidOperationException or fail earlier.
            HardwareConfiguration loadedConfiguration =
                (HardwareConfiguration)Serializer.Deserialize(stream);

            // A configuration written by a newer version is refused, whether or not it is validated.
            if (Version.TryParse(loadedConfiguration.Version, out var configVersion) && configVersion > AppVersion)
            {
                throw new XmlVersionException(configVersion, AppVersion);
            }

            // References are resolved before validation, so the object graph is fully built even
            // when the schema check later throws.
            loadedConfiguration.PostLoadComplete();
            
            if (validate)
            {
                // The stream is read a second time from the start, so it must be seekable; file
                // and memory streams are.
                stream.Seek(0, SeekOrigin.Begin);
                Validate(stream);
            }
            
            return loadedConfiguration;
        }

        /// <summary>
        /// Deserializes the specified XML serialized file to the represented object model.
        /// </summary>
        /// <param name="inputFile">The input file.</param>
        /// <returns></returns>
        /// <exception cref="FileNotFoundException">File does not exist.</exception>
        /// <exception cref="InvalidOperationException">File could not be deserialized.</exception>
        /// <exception cref="XmlSchemaValidationException">File does not confirm with schema.</exception>
        public static HardwareConfiguration Deserialize(string inputFile, bool validate = true)
        {
            using (var stream = File.OpenRead(inputFile))
            {
                return Deserialize(stream, validate);
            }
        }
        
        /// <summary>
        /// Deserializes the specified byte buffer and returns the represented object model.
        /// </summary>
        /// <param name="byteBuffer">The buffer holding the XML serialized configuration.</param>
        /// <returns></returns>
        public static HardwareConfiguration Deserialize(byte[] byteBuffer, bool validate = true)
        {
            // The buffer is wrapped without copying, so the caller must not change it while this
            // call runs.
            using (var stream = new MemoryStream(byteBuffer))
            {
                return Deserialize(stream, validate);
            }
        }
        
        /// <summary>
        /// Validates the XML strcuture of the file.
        /// </summary>
        /// <param name="xmlFilePath">The XML file path.</param>
        /// <exception cref="FileNotFoundException">File does not exist.</exception>
        /// <exception cref="XmlSchemaValidationException">File does not confirm with schema.</exception>
        public static void Validate(string xmlFilePath)
        {
            using (var stream = File.OpenRead(xmlFilePath))
            {
                Validate(stream);
            }
        }
        
        /// <summary>
        /// Validates the XML strcuture of the buffer.
        /// </summary>
        /// <param name="byteBuffer">The buffer holding the XML data.</param>
        /// <exception cref="XmlSchemaValidationException">Buffer does not confirm with schema.</exception>
        public static void Validate(byte[] byteBuffer)
        {
            using (var stream = new MemoryStream(byteBuffer))
            {
                Validate(stream);
            }
        }

        /// <summary>
        /// Loads the whole document and throws XmlSchemaValidationException on the first schema
        /// error, because no handler is passed.
        /// </summary>
        public static void Validate(Stream stream)
        {
            // load the xsd schema file
            var schemaSet = new XmlSchemaSet();
            // The empty namespace means the schema's own target namespace is used; the schema file
            // is read again on every call.
            schemaSet.Add("", schemaPath);

            XDocument xdoc;
            using (var reader = XmlReader.Create(stream))
            {
                xdoc = XDocument.Load(reader);
            }
            xdoc.Validate(schemaSet, null);
        }
    }
}
