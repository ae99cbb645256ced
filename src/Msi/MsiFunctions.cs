using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Msi.Interop;
using Siemens.Automation.Setup.Core.Msi.Schema;

namespace Siemens.Automation.Setup.Core.Msi
{
	/// <summary>
	/// Straightforward windows installer functions.
	/// </summary>
	public class MsiFunctions
	{
		/// <summary>
		/// The function gets product information for products that are advertised or installed.
		///
		/// To get information about the features, components, and sources for a product,
		/// please refer to MsiEnumFeatures, MsiEnumComponents, and MsiSourceListEnumSources.
		/// </summary>
		/// <param name="productId">
		/// String that contains the product code for the MSI package from which you wish to retrieve
		/// information, or the GUID that identifies the advertised product.
		/// </param>
		/// <param name="prop">Identifies the product information requested.</param>
		/// <param name="propertyValue">Buffer that is filled with the requested product information.</param>
		/// <returns>The return value is ERROR_SUCCESS if the function succeeds or one of the errors.</returns>
		public static MSIERROR GetProductInfo(MsiGuid productId, INSTALLPROPERTY prop, out String propertyValue)
		{
			// An empty GUID is rejected the same way as null, so both raise ArgumentNullException.
			if ((productId == null) || (productId.GetGuid() == Guid.Empty))
			{
				throw new ArgumentNullException("productId");
			}

			// The buffer grows by 512 characters on top of the length the call reports back. The
			// first pass offers 512 characters, so a 700-character value is read on the second
			// pass with a buffer of 1212.
			uint len = 0;
			StringBuilder s = new StringBuilder();
			MSIERROR ret = MSIERROR.ERROR_MORE_DATA;

			while (ret == MSIERROR.ERROR_MORE_DATA)
			{
				len += 512;

				s = new StringBuilder((Int32)len);
				ret = MsiH.MsiGetProductInfo(productId.ToString(), prop.ToString(), s, ref len);
			}

			// Any other result also ends the loop, and the value is then whatever the last buffer
			// holds. Callers must check the returned code before trusting it.
			propertyValue = s.ToString();

			return ret;
		}

		/// <summary>
		/// Gets a property from the Property table in the installation package associated with a specific installation handle.
		/// The Property table contains information needed for user interface sequences, system searches,
		/// initial feature installation, operating system and language requirements, and general setting.
		/// </summary>
		/// <param name="packageHandle">MSI package handle.</param>
		/// <param name="propertyName">String that specifies the property to retrieve.</param>
		/// <returns>
		/// Returns property value or an empty string, if this operation is failed.
		/// </returns>
		public static string GetMsiProperty(IntPtr packageHandle, string propertyName)
		{
			string result = string.Empty;
			int valueLength = 256;
			StringBuilder value = new StringBuilder(valueLength);
			var retCode = MsiH.MsiGetProperty(packageHandle, propertyName, value, ref valueLength);
			// The first call reports the needed length without the terminating null. That is why
			// one character is added before the single retry.
			if (retCode == MSIERROR.ERROR_MORE_DATA)
			{
				// Increment length by one for null ending.
				valueLength++;
				value = new StringBuilder(valueLength);
				retCode = MsiH.MsiGetProperty(packageHandle, propertyName, value, ref valueLength);
			}
			// A failed read and an empty property both give an empty string, so the two cannot be
			// told apart.
			if (retCode == MSIERROR.ERROR_SUCCESS)
			{
				result = value.ToString();
			}
			return result;
		}

		/// <summary>
		/// Gets the given property names value from the Property table of the given msi database.
		/// </summary>
		/// <param name="ds">InstallEngine dataset containing relevant msi tables.</param>
		/// <param name="propertyNames">properties to retrieve.</param>
		/// <returns>Dictionary filled with propertyNames and corresponding value. Non-existing properties are not added to the Dictionary.</returns>
		public static Dictionary<string, string> GetMsiProperties(MsiDS ds, string[] propertyNames)
		{
			Dictionary<string, string> properties = new Dictionary<string, string>();

			if ((ds != null) && (propertyNames != null))
			{
				foreach (var item in propertyNames)
				{
					String value;
					// A name listed twice is read only once, because Add would throw on a repeated
					// key.
					if (!properties.ContainsKey(item) && ds.TryToGetProperty(item, out value))
					{
						properties.Add(item, value);
					}
				}
			}

			return properties;
		}

		/// <summary>
		/// Opens the package at path read only, reads it through MsiDS and returns the requested
		/// properties that exist. Errors while opening or reading are logged and not thrown.
		/// </summary>
		public static Dictionary<string, string> GetMsiProperties(string path, string[] propertyNames)
		{
			MessageSender ms = new MessageSender(path);
			ms.SetContext("MsiFunc::GetMsiProperties()");

			Dictionary<string, string> properties = new Dictionary<string, string>();
			Siemens.Automation.Setup.Core.Msi.Database db = null;
			try
			{
				// we open read only otherwise the installer lockes the file for its own access
				db = new Siemens.Automation.Setup.Core.Msi.Database(path, OpenDatabase.ReadOnly);

				// I start reading the file with our engine (and do not use the raw db interface of the msi because some records are too big...
				MsiDS ds = new MsiDS();
				// The Property and ADS_SIA_Properties tables are requested in addition to the
				// tables the engine reads by default.
				ds.ReadFromDatabase(db, non_critical: false, ms: ms, extraTablesToRead: new List<string> { "Property", "ADS_SIA_Properties" });

				properties = GetMsiProperties(ds, propertyNames);
			}
			catch (Exception ex)
			{
				// A failure is only logged. The caller then gets an empty dictionary, because
				// properties is replaced only after a complete read.
				ms.RaiseLogMessage(LogMessageSeverity.Info2, ex);
			}
			finally
			{
				if (db != null)
				{
					db.Close();
				}
				db = null;
			}

			return properties;
		}
	}
}
