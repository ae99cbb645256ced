/*
 * Models one INI section as an upper-cased name, the list of lines to write back, and a
 * case-insensitive map from trimmed key to trimmed value. AddIniFileLine splits each line at its
 * first '=' and then does one of two things: it appends the line, keeping the first value of a
 * duplicate key, or it replaces the key and rebuilds all lines from the map. GetValue, TryGetValue
 * and ContainsKey read from the map, so they see parsed pairs rather than raw lines.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Param
{
	public class IniSection : IniSectionClass
	{
		public IniSection(IIniFile ini, string name)
			: base(ini, name)
		{
			// Marks the section as initialized; IniSectionClass itself never calls Initialize.
			Initialize();
		}
	}
	
	public abstract class IniSectionClass : MessageSender, IIniSection
	{
		#region fields
		
		/// <summary>
		/// Keys compare case-insensitively, so "Size" and "SIZE" are the same key.
		/// </summary>
		protected Dictionary<string, string> _keyValuePairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		
		/// <summary>
		/// Specifies whether the section has been initialized or not.
		/// </summary>
		protected bool m_Initialized;
		
		/// <summary>
		/// The name of the section.
		/// </summary>
		protected string m_Name;
		
		protected IIniFile m_Ini;

		/// <summary>
		/// Contains all lines of the section.
		/// </summary>
		private List<string> m_Lines;		
		#endregion

		#region constructor


		/// <summary>
		/// A null file or a null or empty name throws ArgumentNullException; the name is stored
		/// upper-cased, so "Setup" becomes "SETUP".
		/// </summary>
		public IniSectionClass(IIniFile ini, string name) : base()
		{
			if (ini == null)
			{
				throw new ArgumentNullException("ini-file");
			}
			
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("section name");
			}

			m_Name = name.ToUpperInvariant();
			m_Ini = ini;
			m_Lines = new List<string>();
		}

		public virtual void AddIniFileLine(string fullLine)
		{
			AddIniFileLine(fullLine, false, false);
		}
		
		public virtual void AddIniFileLine(string fullLine, bool checkCommentedOut)
		{
			AddIniFileLine(fullLine, checkCommentedOut, false);
		}
		
		public virtual void AddIniFileLine(string fullLine, bool checkCommentedOut, bool overwriteKeys)
		{
			// Comment filtering happens only when requested; LoadFile already drops comment lines
			// before calling here.
			if (checkCommentedOut && IniFileClass.IsCommentedOut(fullLine, true))
			{
				return;
			}

			// Splits at the first '=' only: "a=b=c" gives key "a" and value "b=c", and a line
			// without '=' gives one part and an empty value.
			string[] parts = fullLine.Split(new char[] { '=' }, 2);
			
			string key     = parts[0];
			// A line starting with '=', or whose key is only spaces, has no key.
			if (string.IsNullOrEmpty(key.Trim()))
			{
				RaiseLogMessage(LogMessageSeverity.Warning, fullLine, "Key part is empty");
				return;
			}

			key = key.Trim();

			if (overwriteKeys)
			{
				// Overwrite mode, used by WriteValue, replaces the pair and regenerates m_Lines.
				FileLineOverwrite (key, parts);
			}
			else
			{
				FileLineWrite (key, parts, fullLine);
			}
		}
		
		private void FileLineWrite (string key, string[] parts, string fullLine)
		{
			// The raw line is kept even when its key is a duplicate, so writing back keeps every
			// original line while lookups see only the first value.
			m_Lines.Add(fullLine);
			
			this.UpdateKeyValuePairs (key, parts);
		}
		
		private  void  FileLineOverwrite (string key, string[] parts)
		{
			_keyValuePairs.Remove (key);
			
			this.UpdateKeyValuePairs (key, parts);
			
			// All lines are regenerated as key=value from the map in its enumeration order, so raw
			// text such as original spacing is lost.
			m_Lines.Clear();
			foreach (KeyValuePair<string, string> keyval in _keyValuePairs)
			{
				m_Lines.Add (keyval.Key + "=" + keyval.Value);
			}
		}
		
		private void UpdateKeyValuePairs (string key, string[] parts)
		{
			// A duplicate keeps the first value and the new one is only logged; in overwrite mode
			// the key was removed first, so this branch is not taken.
			if (_keyValuePairs.ContainsKey(key))
			{
				RaiseLogMessage(LogMessageSeverity.Info1, 
				              "Section: " + m_Name + "; Key: " + key, 
				              "Duplicated Key");
			}
			else
			{
				string value = string.Empty;
				if (parts.Length > 1)
				{
					value = parts[1];
				}
				
				// Example: the trimmed line "Size = 10" splits into "Size " and " 10", and is
				// stored as key "Size" with value "10".
				if (!string.IsNullOrEmpty(value))
				{
					value = value.Trim();
				}

				_keyValuePairs.Add(key, value);
			}
		}
		
		/// <summary>
		/// Marks the section as initialized.
		/// </summary>
		protected virtual bool Initialize()
		{
			m_Initialized = true;
			return m_Initialized;
		}

		#endregion
		
		#region Properties

		public List<string> Lines
		{
			get { return m_Lines; }
		}

		public string Name
		{
			get { return m_Name; }
		}
		
		public IIniFile IniFile
		{
			get { return m_Ini; }
		}
		
		#endregion Properties
		
		#region get section methods

		public virtual bool GetYesNoValue (string key)
		{
			bool output = false;
			string textVal = this.GetValue<string>(key, null);
			if (!String.IsNullOrEmpty(textVal))
			{
				output = String.Compare(textVal, "Yes", StringComparison.OrdinalIgnoreCase) == 0;
			}
			return output;
		}

		
		public virtual  T GetValue<T> (string key, T defaultValue)
		{
			T result = defaultValue;

			SetContext("GetValue()");

			string value;
			// A missing key returns defaultValue without conversion; a present key, even with an
			// empty value, goes through General.ConvertString.
			if (TryGetValue(key, out value))
			{
				string sMessage = null;
				result = General.ConvertString<T> (value, defaultValue, out sMessage);
				if (!String.IsNullOrEmpty(sMessage))
				{
					RaiseLogMessage(LogMessageSeverity.Debug, sMessage, "Converting Problem");
				}
			}
			
			RestoreContext();

			return result;
		}
		
		public virtual bool ContainsKey (string key)
		{
			return _keyValuePairs.ContainsKey(key);
		}

		public  virtual  bool  TryGetValue (string key, out string value)
		{
			return _keyValuePairs.TryGetValue(key, out value);
		}

		#endregion get section methods

		#region Value enumerating

		/// <summary>
		/// Keys and Values are live views of the map, so later additions show up in them.
		/// </summary>
		public virtual  Dictionary<string, string>.KeyCollection Keys
		{
			get
			{
				return _keyValuePairs.Keys;
			}
		}
		
		public virtual  Dictionary<string, string>.ValueCollection Values
		{
			get
			{
				return _keyValuePairs.Values;
			}
		}

		#endregion Value enumerating
	}
}
