/*
 * Holds the in-memory model of an INI file: a case-insensitive map from section name to
 * IIniSection, plus the file path and name. Subclasses supply LoadFile and WriteFile. The
 * remaining members read values as strings or convert them with General.ConvertString, write
 * key=value lines into sections (creating sections as needed), and render all sections back to
 * lines with GetContent. The static IsSectionLine and IsCommentedOut helpers classify raw lines
 * for the parser.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Param
{
	public abstract class IniFileClass : MessageSender, IIniFile, ISendLogMessages
	{
		
		/// <summary>
		/// Dictionary of the sections of the ini-file, keyed case-insensitively by section name.
		/// </summary>
		protected Dictionary<string, IIniSection> m_Sections = new Dictionary<string, IIniSection>(StringComparer.OrdinalIgnoreCase);
		
		/// <summary>
		/// Assigned by IniFile.LoadFile and WriteFile and by the Path setter; m_name is assigned
		/// only by IniFile.LoadFile.
		/// </summary>
		protected string m_path;
		protected string m_name;
		
		public IniFileClass()
			: base()
		{
		}
		
		/// <summary>
		/// file name of the ini-file
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		
		/// <summary>
		/// Contains all the section names of the ini-file as string collection
		/// </summary>
		public Dictionary<string, IIniSection>.KeyCollection  SectionNames
		{
			get
			{
				return m_Sections.Keys;
			}
		}
		
		public Dictionary<string, IIniSection>.ValueCollection Sections
		{
			get
			{
				return m_Sections.Values;
			}
		}
		
		public IIniSection this[string key]
		{
			get
			{
				// Throws KeyNotFoundException for an unknown name, so call ContainsSection first;
				// the lookup ignores case.
				return m_Sections[key];
			}
		}
		
		#region Properties
		
		public  string  Path
		{
			get { return m_path; }
			set { m_path = value; }
		}

		#endregion

		
		#region Ini-File system operation methods
		
		
		
		public abstract bool LoadFile(string path);

		public abstract bool WriteFile(string path);
		
		
		public static bool IsSectionLine(string line)
		{
			return IsSectionLine(line, true);
		}
		
		/// <summary>
		/// With notTrimmed true the line is trimmed first, so " [A] " counts; with false, "[A] "
		/// does not, because it must end in "]". A null line is never a section line.
		/// </summary>
		public static bool IsSectionLine(string line, bool notTrimmed)
		{
			bool isSectionLine = false;
			if (line != null)
			{
				if (notTrimmed) line = line.Trim();
				
				isSectionLine = line.StartsWith("[", StringComparison.Ordinal) &&
				                line.EndsWith("]", StringComparison.Ordinal);
			}
			return isSectionLine;
		}

		public static bool IsCommentedOut(string iniFileLine)
		{
			return IsCommentedOut(iniFileLine, true);
		}
		
		/// <summary>
		/// A line is a comment only if it starts with ";" or "//", and a null or empty line is not.
		/// With notTrimmed false, as the parser calls it on already trimmed lines, leading spaces
		/// would hide the marker.
		/// </summary>
		public static bool IsCommentedOut(string iniFileLine, bool notTrimmed)
		{
			string[] commentSignals= new string[] { ";", "//" };
			bool  commentLine= false;

			if (!String.IsNullOrEmpty(iniFileLine))
			{
				if (notTrimmed) iniFileLine= iniFileLine.Trim();

				foreach (string cmtSignID in commentSignals)
				{
					if (iniFileLine.StartsWith(cmtSignID, StringComparison.Ordinal))
					{
						return true;
					}
				}
			}
			return  commentLine;
		}
		
		#endregion


		#region Read value methods

		
		public virtual int ReadInteger(string section, string key, int defaultValue)
		{
			return ReadSectionValue<int> (section, key, defaultValue);
		}
		
		/// <summary>
		/// Only a missing section or key falls back to defaultValue; a key with an empty value
		/// returns the empty string.
		/// </summary>
		public virtual  string ReadString(string section, string key, string defaultValue)
		{
			string result = ReadValue(section, key);
			if (result == null)
			{
				result = defaultValue;
			}
			return result;
		}
		
		/// <summary>
		/// Reads a value from the given ini-section with the given key. 
		/// </summary>
		/// <param name="section">reads the value of this section
		/// </param>
		/// <param name="key">reads the value of this key
		/// </param>
		/// <returns>
		/// Read value or: [ 1 ] null if the section respectively the key/value pair doesn't exist
		///                or
		///                [ 2 ] empty string if key exists, but not assigned a value
		/// </returns>
		public virtual string ReadValue(string section, string key)
		{
			SetContext("ReadValue()");

			string value= null;
			// Section lookup ignores case through m_Sections; key lookup depends on the section's
			// TryGetValue.
			if (m_Sections.ContainsKey(section))
			{
				m_Sections[section].TryGetValue(key, out value);
			}
			
			RestoreContext();
			return value;
		}

		public List<string> GetContent()
		{
			List<string> content = new List<string>();
			
			// Sections come out in the order m_Sections enumerates them, each as a bracketed
			// header from the section's Name, then its stored lines, then one empty line.
			foreach (IIniSection section in this.Sections)
			{
				content.Add("[" + section.Name + "]");
				
				foreach (string line in section.Lines)
				{
					content.Add(line);
				}
				
				content.Add(string.Empty);
			}
			
			return content;
		}
		
		#endregion
		
		#region Set value methods

		public void WriteValue(object enumMember, string value)
		{
			Type      enumType    = enumMember.GetType();
			// The section name is the enum type name upper-cased and the key is the member name;
			// ReadSectionValue uses the type name as is, which still matches because section
			// lookup ignores case.
			string    sectionName = enumType.Name.ToUpperInvariant();
			string    valueName   = enumMember.ToString();
			
			this.WriteValue(sectionName, valueName, value);
		}
		
		public void WriteValue(SectionValueDefinition sectionValue, string value)
		{
			if (sectionValue == null) return;
			
			this.WriteValue(sectionValue.SectionName, sectionValue.FriendlyName, value);
		}
		
		public void WriteValue(string sectionName, string valueName, string value)
		{
			// An existing section must be an IniSection, or the cast throws.
			IniSection section = null;
			
			if (ContainsSection(sectionName))
			{
				section = (IniSection)this[sectionName];
			}
			else
			{
				// The dictionary key is sectionName as given, while the new section stores its own
				// name upper-cased.
				section = new IniSection(this, sectionName);
				m_Sections.Add(sectionName, section);
			}
			
			// Every write passes overwriteKeys true, so an existing key is replaced and the
			// section's lines are rebuilt from its pairs. An empty valueName writes value as the
			// whole line, which is then split at its first '='.
			if (string.IsNullOrEmpty(valueName))
			{
				section.AddIniFileLine(value, false, true);
			}
			else
			{
				section.AddIniFileLine(valueName + "=" + value, false, true);
			}
		}
		
		#endregion Set value methods
		
		#region Typed read value methods

		public T ReadSectionValue<T> (SectionValueDefinition sectionValue, T defaultValue)
		{
			if (sectionValue == null)
				return defaultValue;
			
			return ReadSectionValue<T> (sectionValue.SectionName, sectionValue.FriendlyName, defaultValue);
		}
		
		/// <summary>
		/// Uses the same naming as WriteValue(object, string): the section comes from the enum type
		/// name and the key from the member name.
		/// </summary>
		public T ReadSectionValue<T> (object enumValue, T defaultValue)
		{
			SetContext("ReadSectionValue()");

			T convertedValue = defaultValue;
			Type   enumType       = enumValue.GetType();
			string sectionName    = enumType.Name; 
			string keyName        = enumValue.ToString();
			string strValue       = ReadValue(sectionName, keyName);
			string msgExtension = null;
			
			// A non-empty message from the conversion is only logged at Debug; the converted
			// result is returned either way.
			convertedValue = General.ConvertString<T> (strValue, defaultValue, out msgExtension);
			
			if (!string.IsNullOrEmpty(msgExtension))
			{
				RaiseLogMessage(LogMessageSeverity.Debug, msgExtension, "Converting Problem");
			}
			
			RestoreContext();
			return convertedValue;
		}

		public T ReadSectionValue<T> (string section, string key, T defaultValue)
		{
			SetContext("ReadSectionValue()");

			T convertedValue = defaultValue;
			string     strValue       = ReadValue(section, key);
			string msgExtension = null;
			
			convertedValue = General.ConvertString<T> (strValue, defaultValue, out msgExtension);
			
			if (!string.IsNullOrEmpty(msgExtension)) 
			{
				RaiseLogMessage(LogMessageSeverity.Debug, msgExtension, "Converting Problem");
			}
			
			RestoreContext();
			
			return convertedValue;
		}
		
		#endregion Typed read value methods
		
		
		public List<string> ReadSection(string sectionName)
		{
			List<string>  readLines = new List<string>();
			if (ContainsSection(sectionName))
			{
				IIniSection section = this[sectionName];
				// Lines are rebuilt from parsed pairs, not copied from the file: a key with an
				// empty value comes back alone, otherwise as "key=value" with trimmed parts. A
				// missing section gives an empty list.
				foreach (string key in section.Keys)
				{
					string val = section.GetValue<string>(key, null);
					if (String.IsNullOrEmpty(val))
					{
						readLines.Add(key);
					}
					else
					{
						readLines.Add(key + "=" + val);
					}
				}
			}
			return readLines;
		}
		
		public List<string> ReadSection(SectionValueDefinition sectionDef)
		{
			// Unlike the string overload, a null definition returns null rather than an empty
			// list.
			List<string>  readLines = null;
			if (sectionDef != null)
			{
				readLines = ReadSection(sectionDef.SectionName);
			}
			return readLines;
		}
		
		public List<string> ReadSection(object enumValue)
		{
			string  sectionName = enumValue.GetType().Name;
			return ReadSection(sectionName);
		}
		
		#region Validation methods
		
		public  virtual bool GetYesNoValue(string section, string key)
		{
			bool output = false;
			string textVal = ReadValue(section, key);
			if (!String.IsNullOrEmpty(textVal))
			{
				// Only "Yes" in any letter case counts as true; "true", "1" or a missing value all
				// give false.
				output = String.Compare(textVal, "Yes", StringComparison.OrdinalIgnoreCase) == 0;
			}
			return output;
		}

		
		public virtual bool ContainsSection(string section)
		{
			bool contains = false;
			// Guarding against null keeps Dictionary.ContainsKey from throwing; empty names also
			// return false.
			if (!String.IsNullOrEmpty(section))
			{
				contains = m_Sections.ContainsKey(section);
			}
			return contains;
		}

		#endregion
	}
		
}
