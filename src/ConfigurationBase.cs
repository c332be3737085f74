/*
 * Base for top-level configurations, each of which must finish loading against the root and be
 * comparable.
 */
using System;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
	public abstract class ConfigurationBase : IDataModelInternal, IComparable
	{
        public abstract void PostLoadComplete(HardwareConfiguration root);

        public abstract int CompareTo(object obj);
    }
}
