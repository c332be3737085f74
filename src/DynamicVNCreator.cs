/*
 * Builds one in-memory subclass of VectorInterfaceConfiguration for each hardware type name that
 * PluginAPIService reports, and keeps them in Dict keyed by that name. The static constructor
 * fills Dict on the first use of the class, so CreateInstance can look up the type and instantiate
 * it; a name that was not reported makes the dictionary indexer throw KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Vector.HardwareConfigurator.Plugins;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public static class DynamicVNCreator
    {
        public static Dictionary<string, Type> Dict { get; set; } = new Dictionary<string, Type>();
        static DynamicVNCreator()
        {
            AddVNs();
        }

        public static Type CreateHWType(string typeName)
        {
            var asmname = new AssemblyName("Vector.HardwareConfigurator." + typeName);
            // Each call defines its own run-only assembly, so repeated names do not clash; the
            // generated type's Name is typeName, which VectorInterfaceConfiguration.CompareTo
            // orders by.
            var asmbuild = AppDomain.CurrentDomain.DefineDynamicAssembly(asmname, AssemblyBuilderAccess.Run);
            var modulbuild = asmbuild.DefineDynamicModule("MainModule");
            TypeBuilder hwModel = modulbuild.DefineType(typeName, TypeAttributes.Public | TypeAttributes.AutoClass | TypeAttributes.BeforeFieldInit, null);
            hwModel.SetParent(typeof(VectorInterfaceConfiguration));
            // Family (4) OR FamANDAssem (2) gives 6, the Public access value, so
            // Activator.CreateInstance can call this parameterless constructor.
            hwModel.DefineDefaultConstructor(MethodAttributes.SpecialName | MethodAttributes.RTSpecialName | MethodAttributes.Family | MethodAttributes.FamANDAssem);
            return hwModel.CreateType();
        }

        private static void AddVNs()
        {
            var apiService = new PluginAPIService();
            foreach (var hwType in apiService.GetSupportedHWType())
            {
                // Indexer assignment lets a repeated name replace the earlier entry instead of
                // throwing.
                Dict[hwType] = CreateHWType(hwType);
            }
        }

        public static VectorInterfaceConfiguration CreateInstance(string typeName)
        {
            return Activator.CreateInstance(Dict[typeName]) as VectorInterfaceConfiguration;
        }
    }
}
