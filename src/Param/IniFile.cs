/*
 * Reads and writes INI files on disk for the IniFileClass model. LoadFile resolves the path, picks
 * a text encoding with FindEncoding, and reads trimmed lines that are neither blank nor comments
 * through ReadLine and GetNextString, which also count physical lines in _currentLine for
 * messages. Each bracketed line opens an IniSection that receives the following lines until the
 * next header. WriteFile does the reverse, writing the lines from GetContent to a new UTF-16 file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Siemens.Automation.Setup.Core.Param
{
	public class IniFile : IniFileClass
	{
		#region Private fields

		/// <summary>
		/// Count of physical lines read so far, blank and comment lines included; reset to zero at
		/// the start of each load.
		/// </summary>
		private int _currentLine;

		#endregion

		#region Public methods
		
		public override bool WriteFile(string filePath)
		{
			bool success = false;
			SetContext("WriteFile()");
			
			// A null or empty path fails without logging and without touching m_path.
			if (String.IsNullOrEmpty(filePath))
			{
				RestoreContext();
				return false;
			}
			
			try
			{
				// The existing file is deleted first, and the StreamWriter with append false then
				// creates the file anew.
				if (File.Exists(filePath))
				{
					RaiseLogMessage(LogMessageSeverity.Debug, "Deleting existing INI-file: " + filePath);
					File.Delete(filePath);
				}
				
				RaiseLogMessage(LogMessageSeverity.Debug, "Writing the INI-file down: " + filePath);
				using (StreamWriter sr = new StreamWriter(filePath, false, Encoding.Unicode))
				{
					List<string> content = GetContent();
					foreach (string line in content)
					{
						sr.WriteLine(line);
					}
				}

				// m_path changes only after every line was written; any exception leaves the old
				// path, is logged at Info1 and returns false.
				m_path = filePath;
				success = true;
			}
			catch (Exception ex)
			{
				RaiseLogMessage(LogMessageSeverity.Info1, ex);
			}
			
			RestoreContext();
			return success;
		}
		
		/// <summary>
		/// Reads the first four bytes and compares them with byte-order marks, testing the three-
		/// and four-byte patterns before the two-byte ones; a file with no recognized mark falls
		/// back to GetEncoding(1252). Bytes past the end of a shorter file stay zero.
		/// </summary>
		public static System.Text.Encoding FindEncoding(string fileFullPath)
		{
			byte[] fileByteOrderMark = new byte[4];
			using (FileStream fileStream = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read))
			{
				fileStream.Read(fileByteOrderMark, 0, 4);
			}
			
			if ((fileByteOrderMark[0] == 0x2b && fileByteOrderMark[1] == 0x2f && fileByteOrderMark[2] == 0x76))
				return System.Text.Encoding.UTF7;
			else if (fileByteOrderMark[0] == 0xef && fileByteOrderMark[1] == 0xbb && fileByteOrderMark[2] == 0xbf)
				return System.Text.Encoding.UTF8;
			else if (fileByteOrderMark[0] == 0 && fileByteOrderMark[1] == 0 && fileByteOrderMark[2] == 0xfe && fileByteOrderMark[3] == 0xff)
				return System.Text.Encoding.UTF32;
			else if (fileByteOrderMark[0] == 0xfe && fileByteOrderMark[1] == 0xff)
				return System.Text.Encoding.BigEndianUnicode;
			else if (fileByteOrderMark[0] == 0xff && fileByteOrderMark[1] == 0xfe)
				return System.Text.Encoding.Unicode;
			else
				return System.Text.Encoding.GetEncoding(1252);
		}
		
		public override bool LoadFile(string path)
		{
			SetContext("LoadFile()");
			bool success = true;
			StreamReader reader = null;
			try
			{
				// m_path is assigned before the existence check, so a missing file still leaves
				// the resolved full path in m_path.
				m_path = System.IO.Path.GetFullPath(path);
				
				if (!System.IO.File.Exists(m_path))
				{
					RaiseLogMessage(LogMessageSeverity.Error, "INI-file '" + m_path + "' cannot be found");
					RestoreContext();
					return false;
				}
				
				m_name = System.IO.Path.GetFileName(m_path);
				RaiseLogMessage(LogMessageSeverity.Debug, "Name: " + m_name + "; Path: " + m_path, "Ini file found");
				
				// m_Sections is not cleared here, so loading into an object that already holds
				// sections keeps them, and a header matching one of them is treated as a
				// duplicate.
				_currentLine = 0;
				IniSectionClass section = null;
				// The reader is closed on the normal path and in the catch block below.
				reader = new StreamReader(m_path, FindEncoding(m_path));

				string line = ReadLine(reader, null);
				while (line != null)
				{
					// ReadLine already trimmed the line, so the header name is the text between
					// the brackets: "[Setup]" gives "Setup", which IniSection stores upper-cased.
					// An empty name from "[]" throws in the IniSection constructor and ends the
					// load through the catch block.
					if (IniFileClass.IsSectionLine(line))
					{
						section = new IniSection(this, line.Substring(1, line.Length - 2));
						
						if (m_Sections.ContainsKey(section.Name))
						{
							RaiseLogMessage(LogMessageSeverity.Info1,
							                "Section is already present in the INI-File: " + section.Name,
							                "Consistence error");
							// Setting section to null sends the lines of the duplicate block to
							// the outside-section branch, where they are logged and dropped, so
							// the first block wins.
							section = null;
						}
						else
						{
							m_Sections.Add(section.Name, section);
						}
					}
					else if (section != null)
					{
						section.AddIniFileLine(line);
					}
					else
					{
						RaiseLogMessage(LogMessageSeverity.Info1,
						                "Line outside section: " + _currentLine + " - " + line,
						                "Line ignored");
					}
					
					line = ReadLine(reader, null);
				}
				
				if (reader != null)
				{
					reader.Close();
				}
			}
			catch (Exception ex)
			{
				// On any read or parse error the load fails and m_path and m_name are cleared, but
				// sections added before the error stay in m_Sections.
				RaiseLogMessage(LogMessageSeverity.Error, ex.ToString(), "Ini-File reading error");
				if (reader != null)
				{
					reader.Close();
				}
				success = false;
				m_path = null;
				m_name = null;
			}
			RestoreContext();
			return success;
		}

		#endregion

		#region Private methods
		
		private string ReadLine(IEnumerator enumerator, string prefix)
		{
			string result = null;
			if (this.GetNextString(enumerator, out result))
			{
				result = result.Trim();
				if (string.IsNullOrEmpty(result) || IniFileClass.IsCommentedOut(result, false))
				{
					result = this.ReadLine(enumerator, prefix);
				}
			}
			
			if (!String.IsNullOrEmpty(prefix))
			{
				if (String.IsNullOrEmpty(result))
				{
					throw new SetupException(String.Format("Multiline without continuation! Line number {0}; Text: {1}", _currentLine, prefix));
				}
				
				if (IniFileClass.IsSectionLine(result))
				{
					throw new SetupException(String.Format("Multiline without continuation - new section begins! Line number {0}; Text: {1}", _currentLine, prefix));
				}
				
				result = (prefix + result);
			}
			
			return result;
		}

		/// <summary>
		/// Returns the next trimmed line that is neither blank nor commented out, or null at end of
		/// file, with one recursive call per skipped line. LoadFile always passes a null prefix.
		/// </summary>
		private string ReadLine(StreamReader streamReader, string prefix)
		{
			string result = null;
			if (this.GetNextString(streamReader, out result))
			{
				result = result.Trim();
				if (string.IsNullOrEmpty(result) || IniFileClass.IsCommentedOut(result, false))
				{
					result = this.ReadLine(streamReader, prefix);
				}
			}
			
			if (!String.IsNullOrEmpty(prefix))
			{
				if (String.IsNullOrEmpty(result))
				{
					throw new SetupException(String.Format("Multiline without continuation! Line number {0}; Text: {1}", _currentLine, prefix));
				}
				
				if (IniFileClass.IsSectionLine(result))
				{
					throw new SetupException(String.Format("Multiline without continuation - new section begins! Line number {0}; Text: {1}", _currentLine, prefix));
				}
				
				result = (prefix + result);
			}
			
			return result;
		}
		
		private bool GetNextString(IEnumerator enumerator, out string outString)
		{
			outString = null;
			if (enumerator.MoveNext())
			{
				_currentLine++;
				outString = (string)enumerator.Current;
			}
			return outString != null;
		}

		private bool GetNextString(StreamReader streamReader, out string outString)
		{
			// StreamReader.ReadLine returns null only at end of stream, so the counter advances
			// once per physical line.
			outString = streamReader.ReadLine();
			if (outString != null)
			{
				_currentLine++;
			}
			return outString != null;
		}

		#endregion
	}
}
