/*
 * Loads an INI file through the base IniFile parser and then checks it against a declared layout:
 * an optional version key, an optional minimal version, and a set of section definitions read with
 * EnumClass.GetValues from the type given to the constructor. LoadFile runs these checks in that
 * order, and each later check runs only while the earlier ones have left the result true.
 * ValidateSection handles one section definition and its key definitions. IsDynamicSection lets a
 * subclass exempt sections from the unknown-section report. Failures are logged as errors and make
 * LoadFile return false, while obsolete or unknown entries are only logged.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Tools;
namespace Siemens.Automation.Setup.Core.Param
{
	public class ConfigFile : IniFile
	{
		#region Values set in c'tor
		
		/// <summary>
		/// Type whose values EnumClass.GetValues lists as SectionDefinition objects; null turns off
		/// section validation in LoadFile.
		/// </summary>
		private Type   m_SectionsDefinition;
		/// <summary>
		/// Stays null when the constructor got a null, empty or invalid version string, and a null
		/// value turns off the minimal-version check.
		/// </summary>
		private CVersion   m_MinimalVersion;
		
		#endregion
		
		#region Values read from the file
		
		/// <summary>
		/// Assigned by LoadFile only when a version key definition exists: CVersion.Zero first,
		/// then the parsed value if the file holds a valid version string.
		/// </summary>
		private CVersion   m_CurrentVersion;

		#endregion
		
		//-------------------------------------
		
		#region Values set by c'tor
		
		private SectionValueDefinition  m_VersionKeyDefinition;
		
		#endregion
		
		//-------------------------------------
		
		#region Properties
		
		public  CVersion  CurrentVersion
		{
			get { return m_CurrentVersion; }
		}
		
		public  CVersion  MinimalVersion
		{
			get { return m_MinimalVersion; }
		}
		
		public  Type  SectionsDefinition
		{
			get { return m_SectionsDefinition; }
		}
		
		#endregion Properties
		
		//-------------------------------------
		
		#region C'Tors and LoadFile()
		
		public ConfigFile(Type sectionsDefinition)
			: this (sectionsDefinition, null, null)
		{
		}
		
		/// <summary>
		/// An empty or invalid minimalVersion is dropped without an exception, leaving
		/// MinimalVersion null. A null versionValue means LoadFile reads no version at all.
		/// </summary>
		public ConfigFile(Type sectionsDefinition,
		                  string minimalVersion,
		                  SectionValueDefinition versionValue)
		{
			m_SectionsDefinition = sectionsDefinition;
			
			if (!String.IsNullOrEmpty(minimalVersion) &&
			    CVersion.IsValidVersionString(minimalVersion))
			{
				m_MinimalVersion = new CVersion(minimalVersion);
			}
			
			m_VersionKeyDefinition = versionValue;
		}
		
		public  override bool LoadFile(string path)
		{
			SetContext("LoadFile()");
			
			// The base parse result gates every check below; if it is false, only the header and
			// footer messages are logged and false is returned.
			bool fileOK = base.LoadFile(path);
			
			RaiseLogMessage(LogMessageSeverity.Header, "START validating config file");
			
			if (fileOK && m_VersionKeyDefinition != null)
			{
				// Reset before reading, so a missing or invalid value leaves Zero rather than a
				// value from an earlier load.
				m_CurrentVersion = CVersion.Zero;
				RaiseLogMessage(LogMessageSeverity.Debug,
				                String.Format( "Reading config file version from: [{0}] -> {1}",
				                               m_VersionKeyDefinition.SectionName,
				                               m_VersionKeyDefinition.FriendlyName));
				
				// A null default means a missing key gives null, which fails the check below just
				// like an unparsable string.
				string verStr = ReadSectionValue<string> (m_VersionKeyDefinition, null);
				
				RaiseLogMessage(LogMessageSeverity.Debug,
				                String.Format( "Config file version read from file: '{0}'", verStr));
				
				if (!String.IsNullOrEmpty(verStr) && CVersion.IsValidVersionString(verStr))
				{
					m_CurrentVersion = new CVersion(verStr);
					RaiseLogMessage(LogMessageSeverity.Debug,
					                String.Format("Current config file version recognized as: '{0}'", m_CurrentVersion));
				}
				else
				{
					RaiseLogMessage(LogMessageSeverity.Error,
					                "Mandantory config file version was not recognized as valid version string!");
					fileOK = false;
				}
			}
			
			if (fileOK && m_MinimalVersion != null)
			{
				// Starts as failure, so that only a known current version at or above the minimum
				// sets it back to true.
				fileOK = false;
				
				RaiseLogMessage(LogMessageSeverity.Debug,
				                String.Format("Comparing current config file version with the minimal required one: '{0}'", m_MinimalVersion));
				
				// Happens when a minimal version was given but no version key definition, since
				// then m_CurrentVersion is never assigned.
				if (m_CurrentVersion == null)
				{
					RaiseLogMessage(LogMessageSeverity.Error,
					                "Mandantory config file version was not recognized because of internal DEV error: -> section-key definition is NULL");
				}
				else
				{
					if (m_CurrentVersion >= m_MinimalVersion)
					{
						RaiseLogMessage(LogMessageSeverity.Debug, "Current config file version is OK");
						fileOK = true;
					}
					else
					{
						RaiseLogMessage(LogMessageSeverity.Error,
						                String.Format("Config file version is too old. Current version: '{0}'; Minimal required version: '{1}'",
						                              m_CurrentVersion,
						                              m_MinimalVersion));
					}
				}
			}
			
			if (fileOK && (m_SectionsDefinition != null))
			{
				List<string> knownSections = new List<string>();
				
				// Every definition is validated even after an earlier failure, so all missing
				// sections and keys are logged in one pass; values that are not SectionDefinition
				// only log a warning.
				object[] values = EnumClass.GetValues(m_SectionsDefinition);
				
				foreach (object valueObject in values)
				{
					SectionDefinition section = valueObject as SectionDefinition;
					if (section != null)
					{
						knownSections.Add(section.FriendlyName);
						if (!ValidateSection(section)) fileOK = false;
					}
					else RaiseLogMessage(LogMessageSeverity.Warning,
					                     String.Format("Unexpected section definition: '{0}'", valueObject));
				}
				
				// A file section counts as known only if it equals a definition's FriendlyName
				// exactly or IsDynamicSection claims it; unknown ones are reported at Info2 and
				// never fail the load.
				foreach (string fileSection in SectionNames)
				{
					if (!knownSections.Contains(fileSection) && !IsDynamicSection(fileSection))
					{
						RaiseLogMessage(LogMessageSeverity.Info2,
						                String.Format("Config file section [{0}] is present but unknown to the config file definition.",
						                              fileSection));
					}
				}
			}
			
			RaiseLogMessage(LogMessageSeverity.Footer, "END validating config file");
			
			RestoreContext();
			
			return fileOK;
		}
		
		#endregion C'Tors and LoadFile()
		
		//-------------------------------------
		
		#region Validation methods
		
		protected virtual bool IsDynamicSection(string sectionName)
		{
			// Base hook: no section is dynamic. A subclass can return true to keep a section out
			// of the unknown-section report.
			return false;
		}
		
		/// <summary>
		/// Returns false only for a missing mandatory section or a missing mandatory key; obsolete
		/// sections, list sections and unknown keys never change the result.
		/// </summary>
		private bool ValidateSection(SectionDefinition section)
		{
			bool retVal = true;
			bool skipSection = false;

			SetContext("ValidateSection()");

			// A missing mandatory section skips all later checks, so its keys are not reported one
			// by one.
			if (!section.IsOptional && !ContainsSection(section.FriendlyName))
			{
				RaiseLogMessage(LogMessageSeverity.Error,
				                "Mandatory section missing in the config file: " + section.FriendlyName);
				retVal = false;
				skipSection = true;
			}
			
			// An obsolete section that is present is logged and its keys are not checked; an
			// optional section that is missing reaches no check below.
			if (!skipSection && 
			    !String.IsNullOrEmpty(section.ObsoleteMessage) &&
			    ContainsSection(section.FriendlyName))
			{
				RaiseLogMessage(LogMessageSeverity.Info2,
				                String.Format("Obsolete section [{0}]. Comment: {1}",
				                              section.FriendlyName,
				                              section.ObsoleteMessage));
				skipSection = true;
			}
			
			// List sections skip the key checks. ContainsSection was checked here, so the indexer
			// below finds the section.
			if (!skipSection && !section.IsList && ContainsSection(section.FriendlyName))
			{
				List<string> knownKeys = new List<string>();
				
				IIniSection iniSection = this[section.FriendlyName];
				
				object[] values = EnumClass.GetValues(section.SectionValueDefinitionType);
				
				foreach (object valueObject in values)
				{
					SectionValueDefinition secValue = valueObject as SectionValueDefinition;
					if (secValue != null)
					{
						knownKeys.Add(secValue.FriendlyName);
						// For sections parsed by IniFile, ContainsKey ignores case, so a key
						// written as "size" satisfies a definition named "Size".
						if (!secValue.IsOptional && !iniSection.ContainsKey(secValue.FriendlyName))
						{
							RaiseLogMessage(LogMessageSeverity.Error,
							                String.Format("Mandatory key is missing in the config file: [{0}] -> {1}",
							                              section.FriendlyName,
							                              secValue.FriendlyName));
							retVal = false;
						}
						else
							if (!String.IsNullOrEmpty(secValue.ObsoleteMessage) &&
							    iniSection.ContainsKey(secValue.FriendlyName))
						{
							// Reached only when the key is optional or present; an obsolete key is
							// just logged and does not fail validation.
							RaiseLogMessage(LogMessageSeverity.Info2,
							                String.Format("Obsolete key: [{0}] -> '{1}'. Comment: {2}",
							                              section.FriendlyName,
							                              secValue.FriendlyName,
							                              secValue.ObsoleteMessage));
						}
					}
					else RaiseLogMessage(LogMessageSeverity.Warning,
					                     String.Format("Unexpected key definition: '{0}'", valueObject));
				}
				
				// Keys are matched to definition names with List.Contains, so only an exact match
				// counts as known; unknown keys are logged at Debug only.
				foreach (string fileKey in iniSection.Keys)
				{
					if (!knownKeys.Contains(fileKey))
					{
						RaiseLogMessage(LogMessageSeverity.Debug,
						                String.Format("Config file section key [{0}] -> '{1}' is present but unknown to the config file definition.",
						                              section.FriendlyName,
						                              fileKey));
					}
				}
			}

			// Pairs with the SetContext call at the start of this method; the method has no early
			// return, so this always runs.
			RestoreContext();
			
			return retVal;
		}
		
		#endregion Validation methods
	}
}
