/*
 * Data class for XmlSerializer that matches the patch applicability document. Repeated
 * TargetProduct and SequenceData elements map to the arrays, and the PatchGUID and MinMsiVersion
 * attributes map to the properties, all in the patch applicability namespace. Each property only
 * stores and returns its backing field, with no validation.
 */
namespace Siemens.Automation.Setup.Core.Msi
{
	/// <summary>
	/// The root of a patch's applicability XML, as MsiExtractPatchXMLData gives it.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.microsoft.com/msi/patch_applicability.xsd", IsNullable = false)]
	public partial class MsiPatch
	{
		private MsiPatchTargetProduct[] targetProductField;

		private MsiPatchSequenceData[] sequenceDataField;

		private string patchGUIDField;

		/// <summary>
		/// Because this is an int, a missing MinMsiVersion attribute leaves 0, and a value that is
		/// not an integer makes XmlSerializer fail the whole document.
		/// </summary>
		private int minMsiVersionField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("TargetProduct")]
		public MsiPatchTargetProduct[] TargetProduct
		{
			get
			{
				return this.targetProductField;
			}
			set
			{
				this.targetProductField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SequenceData")]
		public MsiPatchSequenceData[] SequenceData
		{
			get
			{
				return this.sequenceDataField;
			}
			set
			{
				this.sequenceDataField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PatchGUID
		{
			get
			{
				return this.patchGUIDField;
			}
			set
			{
				this.patchGUIDField = value;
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
	}
}
