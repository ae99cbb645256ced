using System;
using System.Xml.Serialization;
using System.Xml;
using Siemens.Automation.Setup.Core.Msi;
using System.Xml.Schema;

namespace Siemens.Automation.Setup.Core.Msi
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd")]
	public partial class MsiPatchTargetProduct
	{
		private ValidateGUID targetProductCodeField;

		private string updatedProductCodeField;

		private ValidateVersion targetVersionField;

		private string updatedVersionField;

		private string updatedLanguagesField;

		private ValidateGUID upgradeCodeField;

		private string updatedUpgradeCodeField;

		private int minMsiVersionField;

		private bool minMsiVersionFieldSpecified;

		/// <remarks/>
		public ValidateGUID TargetProductCode
		{
			get
			{
				return this.targetProductCodeField;
			}
			set
			{
				this.targetProductCodeField = value;
			}
		}

		/// <remarks/>
		public string UpdatedProductCode
		{
			get
			{
				return this.updatedProductCodeField;
			}
			set
			{
				this.updatedProductCodeField = value;
			}
		}

		/// <remarks/>
		public ValidateVersion TargetVersion
		{
			get
			{
				return this.targetVersionField;
			}
			set
			{
				this.targetVersionField = value;
			}
		}

		/// <remarks/>
		public string UpdatedVersion
		{
			get
			{
				return this.updatedVersionField;
			}
			set
			{
				this.updatedVersionField = value;
			}
		}

		/// <remarks/>
		public string UpdatedLanguages
		{
			get
			{
				return this.updatedLanguagesField;
			}
			set
			{
				this.updatedLanguagesField = value;
			}
		}

		/// <remarks/>
		public ValidateGUID UpgradeCode
		{
			get
			{
				return this.upgradeCodeField;
			}
			set
			{
				this.upgradeCodeField = value;
			}
		}

		/// <remarks/>
		public string UpdatedUpgradeCode
		{
			get
			{
				return this.updatedUpgradeCodeField;
			}
			set
			{
				this.updatedUpgradeCodeField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int MinMsiVersion
		{
			get
			{
				return this.minMsiVersionField;
			}
			set
			{
				this.minMsiVersionField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinMsiVersionSpecified
		{
			get
			{
				return this.minMsiVersionFieldSpecified;
			}
			set
			{
				this.minMsiVersionFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd")]
	public partial class ValidateGUID
	{
		private bool validateField;

		private bool validateFieldSpecified;

		private string valueField;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Validate
		{
			get
			{
				return this.validateField;
			}
			set
			{
				this.validateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValidateSpecified
		{
			get
			{
				return this.validateFieldSpecified;
			}
			set
			{
				this.validateFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd")]
	public partial class ValidateVersion
	{
		private ValidateVersionComparisonType comparisonTypeField;

		private bool comparisonTypeFieldSpecified;

		private ValidateVersionComparisonFilter comparisonFilterField;

		private bool comparisonFilterFieldSpecified;

		private bool validateField;

		private bool validateFieldSpecified;

		private string valueField;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ValidateVersionComparisonType ComparisonType
		{
			get
			{
				return this.comparisonTypeField;
			}
			set
			{
				this.comparisonTypeField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ComparisonTypeSpecified
		{
			get
			{
				return this.comparisonTypeFieldSpecified;
			}
			set
			{
				this.comparisonTypeFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ValidateVersionComparisonFilter ComparisonFilter
		{
			get
			{
				return this.comparisonFilterField;
			}
			set
			{
				this.comparisonFilterField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ComparisonFilterSpecified
		{
			get
			{
				return this.comparisonFilterFieldSpecified;
			}
			set
			{
				this.comparisonFilterFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Validate
		{
			get
			{
				return this.validateField;
			}
			set
			{
				this.validateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValidateSpecified
		{
			get
			{
				return this.validateFieldSpecified;
			}
			set
			{
				this.validateFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd")]
	public partial class MsiPatchSequenceData
	{
		private string patchFamilyField;

		private string productCodeField;

		private string sequenceField;

		private int attributesField;

		private bool attributesFieldSpecified;

		/// <remarks/>
		public string PatchFamily
		{
			get
			{
				return this.patchFamilyField;
			}
			set
			{
				this.patchFamilyField = value;
			}
		}

		/// <remarks/>
		public string ProductCode
		{
			get
			{
				return this.productCodeField;
			}
			set
			{
				this.productCodeField = value;
			}
		}

		/// <remarks/>
		public string Sequence
		{
			get
			{
				return this.sequenceField;
			}
			set
			{
				this.sequenceField = value;
			}
		}

		/// <remarks/>
		public int Attributes
		{
			get
			{
				return this.attributesField;
			}
			set
			{
				this.attributesField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AttributesSpecified
		{
			get
			{
				return this.attributesFieldSpecified;
			}
			set
			{
				this.attributesFieldSpecified = value;
			}
		}
	}
}
