using System;
using System.IO;
using System.Xml.Serialization;
using Siemens.Automation.Setup.Core.Msi.Interop;

namespace Siemens.Automation.Setup.Core.Msi
{
	/// <summary>
	/// Represents information about an Msp patch What-have-you.
	/// </summary>
	public class MsiPatchInfo : MessageSender
	{
		string m_MspFilePath;
		MsiPatch m_MspXmlData;

		public MsiPatch MspXmlData
		{
			get { return m_MspXmlData; }
		}

		public string MspFilePath
		{
			get { return m_MspFilePath; }
		}

		private MsiPatchInfo()
		{
		}

		/// <summary>
		/// Loads patch information about the given patch.
		/// </summary>
		/// <param name="mspFile">MSP filename to load.</param>
		public static OperationResult<MsiPatchInfo> GetInfo(string mspFile)
		{
			// A result object is always returned. If extraction fails, MspXmlData stays null and
			// ErrorMessage carries the reason.
			MsiPatchInfo inf = new MsiPatchInfo();
			inf.m_MspFilePath = mspFile;

			OperationResult<MsiPatch> res = inf.ExtractPatchInfo(mspFile);
			if (!res.Failed)
			{
				inf.m_MspXmlData = res.Result;
			}

			return new OperationResult<MsiPatchInfo>(inf, res.ErrorMessage);
		}

		/// <summary>
		/// Extracts the XML data from the patch.
		/// </summary>
		/// <param name="mspFile">File location.</param>
		private OperationResult<MsiPatch> ExtractPatchInfo(string mspFile)
		{
			this.SetContext("ExtractPatchInfo()");
			MsiPatch resMSP = null;
			string s = null;
			uint len = 0;
			string errMsg = null;

			// Get the pBuffer Len that is required.
			this.RaiseLogMessage(LogMessageSeverity.Debug, "Getting ProductCode of MSI that the MSP belongs to: " + mspFile);
			// This first call passes no buffer and only asks for the length of the XML. Success
			// here means len now holds that length.
			MSIERROR res = MsiH.MsiExtractPatchXMLData(mspFile, 0, s, ref len);
			if (res == MSIERROR.ERROR_SUCCESS)
			{
				len += 1; // Null terminator
				s = new string(' ', (int)len); // Technically I don't have to back file with spaces, but I do it to be safe.
				res = MsiH.MsiExtractPatchXMLData(mspFile, 0, s, ref len);

				if (res == MSIERROR.ERROR_SUCCESS)
				{
					this.RaiseLogMessage(LogMessageSeverity.Debug, "XML Data read. Length: " + len);
					if (!string.IsNullOrEmpty(s))
					{
						// It does lamely end with any delimiters as such I strip them.
						s = s.TrimEnd(new[] { '\r', '\n', '\0' });
						var sr = new StringReader(s);
						try
						{
							XmlSerializer xSer = new XmlSerializer(typeof(MsiPatch));
							resMSP = (MsiPatch)xSer.Deserialize(sr);
						}
						catch (Exception ex)
						{
							// The complete XML text is logged with the error so the data that
							// failed to deserialize can be inspected.
							errMsg = string.Format("XmlSerializer has failed or XML Data could not be recognized as valid MsiPatch-XML: {0}; XMLData: {1}", ex.Message, s);
							this.RaiseLogMessage(LogMessageSeverity.Error, errMsg);
							if (ex.InnerException != null)
							{
								this.RaiseLogMessage(LogMessageSeverity.Error, ex.InnerException.Message);
								this.RaiseLogMessage(LogMessageSeverity.Error, ex.InnerException.GetType().FullName);
								this.RaiseLogMessage(LogMessageSeverity.Error, ex.InnerException.Source);
								this.RaiseLogMessage(LogMessageSeverity.Error, ex.InnerException.StackTrace);
							}
						}
						finally
						{
							sr.Close();
						}
					}
					else
					{
						errMsg = "Empty XML Data of the patch";
					}
				}
				else
				{
					errMsg = res.ToString();
				}
			}
			else
			{
				errMsg = res.ToString();
			}

			// The context set at the start is restored on every return path, including
			// deserialization and empty-data failures.
			this.RestoreContext();

			return new OperationResult<MsiPatch>(resMSP, errMsg);
		}
	}
}
