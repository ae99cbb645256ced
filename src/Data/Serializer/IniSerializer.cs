using System;
using System.Reflection;
using Siemens.Automation.Setup.Core.Data.Annotations;
using Siemens.Automation.Setup.Core.Param;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Data.Serializer
{
    /// <summary>
    /// Reads an INI file into a data object. A derived serializer decides in InitializeProperties
    /// how the sections map onto the object, and fills each part with InitializeSection.
    /// </summary>
    public abstract class IniSerializer
    {
        /// <summary>
        /// False when the file cannot be loaded or nothing was read from it.
        /// </summary>
        public bool Deserialize(string path, object data)
        {
            IniFile ini = new IniFile();
            if (!ini.LoadFile(path))
            {
                return false;
            }
            return InitializeProperties(ini, data);
        }

        protected abstract bool InitializeProperties(IniFile ini, object data);

        /// <summary>
        /// Fills the [DataKey] properties of data from the section's keys, named by the attribute
        /// or else by the property. A key the section lacks leaves its property as it was.
        /// </summary>
        protected void InitializeSection(IIniSection section, object data)
        {
            foreach (PropertyInfo property in data.GetType().GetProperties())
            {
                DataKeyAttribute dataKey = (DataKeyAttribute)Attribute.GetCustomAttribute(property, typeof(DataKeyAttribute));
                string text;
                if (dataKey == null || !property.CanWrite ||
                    !section.TryGetValue(dataKey.Name ?? property.Name, out text))
                {
                    continue;
                }
                string message;
                property.SetValue(data, General.ConvertString(property.PropertyType, text, property.GetValue(data, null), out message), null);
            }
        }
    }
}
