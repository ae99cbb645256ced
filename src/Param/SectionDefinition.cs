namespace Siemens.Automation.Setup.Core.Param
{
    using System;

    /// <summary>
    /// This class defines an available section in a configuration file
    /// </summary>
    public abstract class SectionDefinition : EnumClass
    {
        #region Fields

        /// <summary>
        /// These are set once in the constructor and exposed read-only, so a definition is
        /// immutable after its static initialisation.
        /// </summary>
        private string m_ObsoleteMessage;
        private bool m_IsOptional;
        private bool m_IsList;
        private Type m_SectionValueDefinitionType;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new non-optional instance of <see cref="SectionDefinition" />
        /// </summary>
        protected SectionDefinition(int value, Type section, string sectionName)
            : this(value, section, sectionName, false, false, null)
        {
        }

        /// <summary>
        /// Creates a new  instance of <see cref="SectionDefinition" />
        /// </summary>
        protected SectionDefinition(int value, Type section, string sectionName, bool isOptional)
            : this(value, section, sectionName, isOptional, false, null)
        {
        }

        /// <summary>
        /// Creates a new  instance of <see cref="SectionDefinition" />
        /// </summary>
        protected SectionDefinition(int value, Type section, string sectionName, bool isOptional, bool isList)
            : this(value, section, sectionName, isOptional, isList, null)
        {
        }

        /// <summary>
        /// Creates a new  instance of <see cref="SectionDefinition" />
        /// </summary>
        protected SectionDefinition(int value, Type section, string sectionName, bool isOptional, bool isList, string obsoleteMessage)
            : base(value, sectionName)
        {
            // The section name itself is stored by EnumClass as its name. Only the extra metadata
            // is kept here.
            this.m_IsOptional = isOptional;
            this.m_IsList = isList;
            this.m_ObsoleteMessage = obsoleteMessage;
            this.m_SectionValueDefinitionType = section;
        }

        #endregion

        #region Properties

        /// <summary>
        /// returns the type of the <see cref="EnumClass" /> that describes all available values in this section
        /// </summary>
        public Type SectionValueDefinitionType
        {
            // Points at the SectionValueDefinition subclass whose static fields are the keys
            // allowed in this section.
            get { return this.m_SectionValueDefinitionType; }
        }

        /// <summary>
        /// returns <value>true</value> if more then one section of this type is allowed, otherwise <value>false</value>
        /// </summary>
        public bool IsList
        {
            get { return this.m_IsList; }
        }

        /// <summary>
        /// returns <value>true</value> if this section is optional, otherwise <value>false</value>
        /// </summary>
        public bool IsOptional
        {
            get { return this.m_IsOptional; }
        }

        /// <summary>
        /// returns the message if this section is obsolete
        /// </summary>
        public string ObsoleteMessage
        {
            // A null value means the section is not obsolete.
            get { return this.m_ObsoleteMessage; }
        }

        #endregion
    }
}
