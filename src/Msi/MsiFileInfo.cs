namespace Siemens.Automation.Setup.Core.Msi
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents important properties of an windows installer file.
    /// </summary>
    public class MsiFileInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MsiFileInfo" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Constructor has to initialize many fields")]
        public MsiFileInfo(string path)
        {
            // The enum member names are the exact property names queried, so renaming a member
            // changes which property is read. For example, RELEASE and Release are two distinct
            // properties.
            string[] propertyNames = Enum.GetNames(typeof(FileInfoProperties));
            // The properties are read once here. Later getters use this dictionary and do not open
            // the package again.
            this.m_Properties = MsiFunctions.GetMsiProperties(path, propertyNames);
            // Init must run after m_Properties is filled, because it reads the version and type
            // from it.
            this.Init();
        }

        public MsiFileInfo(Schema.MsiDS ds)
        {
            string[] propertyNames = Enum.GetNames(typeof(FileInfoProperties));
            this.m_Properties = MsiFunctions.GetMsiProperties(ds, propertyNames);
            this.Init();
        }
        #endregion

        /// <summary>
        /// Represents the unit type related on windows installer file.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Same on all TIA file types.")]
        public UnitType Type
        {
            get { return this.m_Type; }
        }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        public string ProductName
        {
            get
            {
                return this.GetProperty(FileInfoProperties.ProductName, string.Empty);
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public CVersion Version
        {
            get { return this.m_Version; }
        }

        /// <summary>
        /// Gets the product code.
        /// </summary>
        public MsiGuid ProductCode
        {
            get
            {
                // Lazily created and cached. If the property is absent the result stays null and
                // the lookup is retried on every access.
                if (this.m_ProductCode == null)
                {
                    string productCodeStr = this.GetProperty(FileInfoProperties.ProductCode, null);
                    if (productCodeStr != null)
                    {
                        this.m_ProductCode = new MsiGuid(productCodeStr);
                    }
                }

                return this.m_ProductCode;
            }
        }

        /// <summary>
        /// Gets the upgrade code.
        /// </summary>
        public MsiGuid UpgradeCode
        {
            get
            {
                if (this.m_UpgradeCode == null)
                {
                    string upgradeCodeStr = this.GetProperty(FileInfoProperties.UpgradeCode, null);
                    if (upgradeCodeStr != null)
                    {
                        this.m_UpgradeCode = new MsiGuid(upgradeCodeStr);
                    }
                }

                return this.m_UpgradeCode;
            }
        }

        /// <summary>
        /// The kinds of installer file that Init tells apart.
        /// </summary>
        public enum UnitType
        {
            Foreign,
            ClassicComponent,
            ClassicProduct,
            Plus
        }

        #region private fields

        private Dictionary<string, string> m_Properties;
        private MsiGuid m_ProductCode;
        private MsiGuid m_UpgradeCode;
        private CVersion m_Version;
        /// <summary>
        /// The default is Foreign, kept when the uppercase RELEASE property is not a valid version.
        /// </summary>
        private UnitType m_Type = UnitType.Foreign;

        /// <summary>
        /// Enumerates all properties read out of the windows installer file.
        /// </summary>
        /// <remarks>These values are used in <see cref="MsiFileInfo.Init" /> to fill in the member fields. So they have to
        /// be initialized during the constructor call.</remarks>
        private enum FileInfoProperties : int
        {
            RELEASE = 0,
            Release = 1,
            TechnVersion = 2,
            ProductVersion = 3,
            /// <summary>
            /// stores <see cref="MsiFileInfo.ProductCode" />.
            /// </summary>
            ProductCode = 4,
            /// <summary>
            /// stores <see cref="MsiFileInfo.UpgradeCode" />.
            /// </summary>
            UpgradeCode = 5,
            TECHN_VERSION = 6,
            /// <summary>
            /// stores <see cref="MsiFileInfo.ProductName" />.
            /// </summary>
            ProductName = 7,
            /// <summary>
            /// stores name "ADS_SETUPTYPE".
            /// </summary>
            ADS_SETUPTYPE = 8
        }

        #endregion

        /// <summary>
        /// Initializes this instance by calling all atomic members public members initializing functions, so that
        /// all fields are set once the constructor has finished.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Constructor has to initialize many fields")]
        private void Init()
        {
            // This reads RELEASE (uppercase). The mixed-case Release property is queried but not
            // used in Init.
            string releaseStr = this.GetProperty(FileInfoProperties.RELEASE);
            string technVersion = this.GetProperty(FileInfoProperties.TechnVersion);
            string productVersion = this.GetProperty(FileInfoProperties.ProductVersion);

            // Valid RELEASE with TechnVersion makes the type Plus. Valid RELEASE with only
            // TECHN_VERSION makes it ClassicProduct, or ClassicComponent when ADS_SETUPTYPE is
            // "CompSetup". Valid RELEASE with neither makes it ClassicComponent. An invalid
            // RELEASE makes it Foreign, with the version taken from ProductVersion.
            if (CVersion.IsValidVersionString(releaseStr))
            {
                if (string.IsNullOrEmpty(technVersion))
                {
                    /* prior to TIA 10.0 product with subcomponents used TECH_VERSION instead of TechnVersion for the subcomponents technical version */
                    this.m_Type = UnitType.ClassicComponent;

                    // This fallback is consulted only when TechnVersion is empty. If both are
                    // present, TechnVersion wins.
                    technVersion = this.GetProperty(FileInfoProperties.TECHN_VERSION);
                    if (!string.IsNullOrEmpty(technVersion))
                    {
                        string setupType = this.GetProperty(FileInfoProperties.ADS_SETUPTYPE);
                        // Any setup type other than "CompSetup", compared case-insensitively,
                        // including an empty one, marks the unit as a product and not a component.
                        if (string.IsNullOrEmpty(setupType) || 0 != StringComparer.OrdinalIgnoreCase.Compare(setupType, "CompSetup"))
                        {
                            this.m_Type = UnitType.ClassicProduct;
                        }

                        this.m_Version = new CVersion(releaseStr, technVersion);
                    }
                    /* product without subcomponents used only the release number in technical version field */
                    else
                    {
                        this.m_Version = new CVersion(releaseStr);
                    }
                }
                else
                {
                    /* TIA 10.0 product style */
                    this.m_Type = UnitType.Plus;
                    this.m_Version = new CVersion(releaseStr, technVersion);
                }
            }
            else
            {
                /* used to handle products which had only the ProductVersion found inside the msi file */
                this.m_Version = new CVersion(productVersion);
            }
        }

        /// <summary>
        /// Gets the value of the given property.
        /// </summary>
        /// <param name="prop">
        /// The query property.
        /// </param>
        /// <returns>
        /// The property value. And empty string if there is no such a value
        /// </returns>
        private string GetProperty(FileInfoProperties prop)
        {
            // Missing and null properties both come back as an empty string, never null.
            return this.GetProperty(prop, string.Empty);
        }

        /// <summary>
        /// Gets the value of the given property.
        /// </summary>
        /// <param name="prop">
        /// The query property.
        /// </param>
        /// <param name="defaultValue">
        /// The default return value.
        /// </param>
        /// <returns>
        /// The property value.
        /// </returns>
        private string GetProperty(FileInfoProperties prop, string defaultValue)
        {
            string retValue = defaultValue;
            // A key that is present but null also falls back to the default, so only non-null
            // stored values are returned.
            if (this.m_Properties.ContainsKey(prop.ToString()))
            {
                retValue = this.m_Properties[prop.ToString()];
                if (retValue == null)
                {
                    retValue = defaultValue;
                }
            }

            return retValue;
        }
    }
}
