namespace Siemens.Automation.Setup.Core.Param
{
    using System;

    /// <summary>
    /// This class defines an available value in a configuration file
    /// </summary>
    public abstract class SectionValueDefinition : EnumClass
    {
        #region Fields

        /// <summary>
        /// The field holds the owning section's name, while the key's own name is the EnumClass
        /// name passed to the base.
        /// </summary>
        private string m_SectionName;
        private Type m_ValueType;
        private bool m_IsOptional;
        private string m_ObsoleteMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the obsolete message
        /// </summary>
        public string ObsoleteMessage
        {
            // A null value means the key is not obsolete.
            get { return this.m_ObsoleteMessage; }
        }

        /// <summary>
        /// Returns the <see cref="bool" /> value that determines if a value is written optional or not
        /// </summary>
        public bool IsOptional
        {
            get { return this.m_IsOptional; }
        }

        /// <summary>
        /// Returns the <see cref="Type" /> object that defines the type of the value
        /// </summary>
        public Type ValueType
        {
            get { return this.m_ValueType; }
        }

        /// <summary>
        /// Returns the <see cref="string" /> value that determines the section this value belongs to.
        /// </summary>
        public string SectionName
        {
            get { return this.m_SectionName; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SectionValueDefinition" /> as optional, a <see cref="string" />
        /// type and without additional information
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sectionName">name of the section</param>
        /// <param name="valueName">name of the value</param>
        public SectionValueDefinition(int value, string sectionName, string valueName)
            : this(value, sectionName, valueName, true, null, typeof(string))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SectionValueDefinition" /> of type is <paramref name="isOptional" />,
        /// a <see cref="string" /> type and without additional information
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sectionName">name of the section</param>
        /// <param name="valueName">name of the value</param>
        /// <param name="isOptional"><value>true</value> if isn't required, otherwise <value>false</value></param>
        public SectionValueDefinition(int value, string sectionName, string valueName, bool isOptional)
            : this(value, sectionName, valueName, isOptional, null, typeof(string))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SectionValueDefinition" /> as optional, a type is
        /// <paramref name="valueType" /> and without additional information
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sectionName">name of the section</param>
        /// <param name="valueName">name of the value</param>
        /// <param name="valueType">type of the value</param>
        public SectionValueDefinition(int value, string sectionName, string valueName, Type valueType)
            : this(value, sectionName, valueName, true, null, valueType)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SectionValueDefinition" /> of type is <paramref name="isOptional" />,
        /// a <see cref="string" /> type and <paramref name="obsoleteMessage" /> if it's obsolete
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sectionName">name of the section</param>
        /// <param name="valueName">name of the value</param>
        /// <param name="isOptional"><value>true</value> if isn't required, otherwise <value>false</value></param>
        /// <param name="obsoleteMessage">obsolete message to show, set this to <value>null</value> otherwise</param>
        public SectionValueDefinition(int value, string sectionName, string valueName, bool isOptional, string obsoleteMessage)
            : this(value, sectionName, valueName, isOptional, obsoleteMessage, typeof(string))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SectionValueDefinition" /> of type is <paramref name="isOptional" />, a type is
        /// <paramref name="valueType" /> and <paramref name="obsoleteMessage" /> if it's obsolete
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sectionName">name of the section</param>
        /// <param name="valueName">name of the value</param>
        /// <param name="isOptional"><value>true</value> if isn't required, otherwise <value>false</value></param>
        /// <param name="obsoleteMessage">obsolete message to show</param>
        /// <param name="valueType">type of the value</param>
        public SectionValueDefinition(int value, string sectionName, string valueName, bool isOptional, string obsoleteMessage, Type valueType)
            : base(value, valueName)
        {
            // The key name goes to EnumClass through base(value, valueName). Only the section and
            // metadata are kept here.
            this.m_SectionName = sectionName;
            this.m_ValueType = valueType;
            this.m_IsOptional = isOptional;
            this.m_ObsoleteMessage = obsoleteMessage;
        }

        #endregion
    }
}
